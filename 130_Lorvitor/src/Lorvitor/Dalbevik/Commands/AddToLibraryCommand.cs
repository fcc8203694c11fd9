/*
 * Adds a recordings folder to the library's main group. The folder comes either from a path
 * supplied when the command is built or from a folder picker shown when it runs. The menu-bound
 * constructor leaves the path null, so running that command always asks the user. The path
 * constructor passes no menu item and is run from outside through Run.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

using BraneRix.UI.Forms.Dialogs;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

using Lorvitor.ComponentModel;

namespace Lorvitor.Dalbevik.Commands
{
    public class AddToLibraryCommand : MenuCommand
    {
        /// <summary>
        /// Fixed at construction: null means ask the user each time, non-null skips the dialog.
        /// </summary>
        private String _recordingPath;

        public AddToLibraryCommand(ToolStripMenuItem item) : base(item)
        {
        }

        /// <summary>
        /// Use this constructor when you want to call Execute from outside.
        /// </summary>
        public AddToLibraryCommand(string recordingPath) : base(null)
        {
            _recordingPath = recordingPath;
        }


        protected override void UpdateUI(IWorkspace workspace)
        {
            // Disabled in the LorvitorCentral cloud mode, and shown only while no workspace is
            // loaded.
            Enabled = Lorvitor.ComponentModel.Constants.Settings.CloudMode != Lorvitor.ComponentModel.Mode.CloudMode.LorvitorCentral;
            Visible = !workspace.IsLoaded;
        }

        /// <summary>
        /// Gives outside callers access to Execute. Execute finishes before returning a completed
        /// task, so the work is done when Run returns.
        /// </summary>
        public void Run(IWorkspace workspace)
        {
            Execute(workspace);
        }

        override protected System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            System.Windows.Forms.IWin32Window window = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

            string recordingPath = _recordingPath;

            if (recordingPath == null)
            {
                using (FolderSelectDialog dlg = new FolderSelectDialog())
                {
                    dlg.Title = Strings.RecordingLocation;
                    dlg.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                    // The workspace's window is used as the dialog owner when the service provides
                    // one; otherwise no owner handle is passed.
                    if (dlg.ShowDialog(window != null ? window.Handle : IntPtr.Zero))
                    {
                        recordingPath = dlg.FileName;
                    }
                    else
                    {
                        // Cancelling the dialog ends the command without touching the library.
                        return Task.CompletedTask;
                    }
                }
            }

            // The single chosen folder is passed as a one-element array and filed under the
            // library manager's main group.
            workspace.Application.RecordingIndexer.LibraryManager.AddReferenceToRecordingsFromLocations(new string[] {recordingPath}, workspace.Application.RecordingIndexer.LibraryManager.MainGroup);

            return Task.CompletedTask;

        }

    }
}
