// FolderSelectDialog:
// asks the user for a folder. Only the members the callers use: Title, InitialDirectory, ShowDialog(owner
// handle) telling whether a folder was chosen, and FileName, the chosen folder. Shown with Windows Forms'
// FolderBrowserDialog.
using System;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Dialogs
{
    public class FolderSelectDialog : IDisposable
    {
        private readonly FolderBrowserDialog _dialog = new FolderBrowserDialog { ShowNewFolderButton = true };

        public string Title { get; set; } = string.Empty;

        public string InitialDirectory { get; set; }

        /// <summary>The chosen folder, after ShowDialog returned true.</summary>
        public string FileName { get; private set; } = string.Empty;

        /// <summary>Shows the dialog over the window with the given handle (none when zero); true when a folder was chosen.</summary>
        public bool ShowDialog(IntPtr owner)
        {
            _dialog.Description = Title;
            if (!string.IsNullOrEmpty(InitialDirectory))
                _dialog.SelectedPath = InitialDirectory;
            DialogResult result = owner == IntPtr.Zero ? _dialog.ShowDialog() : _dialog.ShowDialog(new OwnerWindow(owner));
            if (result != DialogResult.OK)
                return false;
            FileName = _dialog.SelectedPath;
            return true;
        }

        public void Dispose() => _dialog.Dispose();

        private sealed class OwnerWindow : IWin32Window
        {
            public OwnerWindow(IntPtr handle) { Handle = handle; }
            public IntPtr Handle { get; }
        }
    }
}
