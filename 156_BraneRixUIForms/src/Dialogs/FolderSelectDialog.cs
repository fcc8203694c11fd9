// Written for this build (the class is in no part): the folder picker that 035, 048, 130 and 156 open
// with Title, InitialDirectory, ShowDialog(owner handle) and FileName (the chosen folder), over the
// framework's FolderBrowserDialog.
using System;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Dialogs
{
    public class FolderSelectDialog
    {
        public string Title { get; set; }

        public string InitialDirectory { get; set; }

        /// <summary>The chosen folder; empty until a folder was chosen.</summary>
        public string FileName { get; private set; } = string.Empty;

        /// <summary>True when the user chose a folder (OK); the owner handle may be IntPtr.Zero.</summary>
        public bool ShowDialog(IntPtr owner)
        {
            using (var dialog = new FolderBrowserDialog { Description = Title ?? string.Empty, SelectedPath = InitialDirectory ?? string.Empty })
            {
                var result = owner == IntPtr.Zero ? dialog.ShowDialog() : dialog.ShowDialog(new OwnerWindow(owner));
                if (result != DialogResult.OK)
                {
                    return false;
                }

                FileName = dialog.SelectedPath;
                return true;
            }
        }

        private sealed class OwnerWindow : IWin32Window
        {
            public OwnerWindow(IntPtr handle) { Handle = handle; }

            public IntPtr Handle { get; }
        }
    }
}
