#region Namespace references

using System.Windows.Forms;


#endregion

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Dialog Interface
    /// </summary>
    public interface IDialogs
    {
        /// <summary>
        /// Show a predefined dialog
        /// </summary>
        DialogResult Show(DialogID id);

        /// <summary>
        /// Show a predefined dialog
        /// </summary>
        DialogResult Show(DialogID id, object data);
    }
}
