using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// The kind of a shell item
    /// </summary>
    public enum ShellItemType
    {
        /// <summary>
        /// a file system folder
        /// </summary>
        FileSystemFolder,
        /// <summary>
        /// a file
        /// </summary>
        File,
        /// <summary>
        /// a special folder (control panel, recyle bin, etc)
        /// </summary>
        SpecialFolder
    }
}
