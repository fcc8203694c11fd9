/*
 * Checks whether a key is a digit, letter, numpad, function or OEM key by testing its code against
 * four enumeration ranges.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Forms.Settings
{
    public static class SettingsUtilities
    {
        #region property grid help methods

        public static bool IsValidKeyCode(Keys keys)
        {
            return (keys >= Keys.D0 && keys <= Keys.Z)
                 || (keys >= Keys.NumPad0 && keys <= Keys.Divide)
                 || (keys >= Keys.F1 && keys <= Keys.F24)
                 || (keys >= Keys.Oem1 && keys <= Keys.Oem102);
        }
        #endregion
    }
}
