using System;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.Dalbevik.Commands;
using Lorvitor.Dalbevik.Dialogs;
using WorkspaceWindow = Lorvitor.Dalbevik.WorkspaceWindow;

namespace BraneRix.Viewer
{
    public class ShowKeyboardmapperCommand : MenuCommand
    {
        WorkspaceWindow _workspaceWindow;

        /// <summary>
        /// Initializes a new instance of the ShowKeyboardmapperCommand class.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="w"></param>
        public ShowKeyboardmapperCommand(ToolStripMenuItem item, WorkspaceWindow w)
            : base(item)
        {
            _workspaceWindow = w;
            // The menu text is run through FixTranslationText before the ellipsis check, so the
            // check sees the final text.
            item.Text = Utilities.FixTranslationText(item.Text, string.Empty);
            // Both the single ellipsis character and three dots count, so an ellipsis is never
            // added twice.
            if (item.Text.EndsWith("…") == false && item.Text.EndsWith("...") == false)
            {
                item.Text += "..."; //An ellipsis after menu text indicates to the user that a dialog pops up.
            }
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = true;
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            // The mapper is disposed when the dialog closes, and it is shown modally.
            using (KeyboardMapper m = new KeyboardMapper())
            {
                m.Initialize(_workspaceWindow);
                m.ShowDialog();
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
