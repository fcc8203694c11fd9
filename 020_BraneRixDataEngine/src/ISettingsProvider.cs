/*
 * Internal contract for an object exposing settings properties it can read and replace.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    internal interface ISettingsProvider
    {
        #region Properties

        SettingsProperties Properties
        { get; set; }

        #endregion

    }
}
