/*
 * Command bound straight to a menu item; it shifts the active signal down through its signal view
 * on the active signal sheet. The constructor subscribes to the item's Click and Close
 * unsubscribes. A click calls Execute with the manager's current workspace. Enabled, Visible and
 * Text are stored on the menu item, while Checked always reads false and ignores writes. The item
 * is enabled only while a signal sheet with an active signal is shown.
 */
using System;
using Lorvitor.ApplicationModel;
using BraneRix.Viewer;
using System.Windows.Forms;
using BraneRix.UI.Core;

namespace BraneRix.Viewer
{
    public class ShiftSignalDownCommand : Command
    {
        /// <summary>
        /// The menu item that holds this command's enabled, visible and text state.
        /// </summary>
        private ToolStripMenuItem _item;

        public ShiftSignalDownCommand(ToolStripMenuItem item)
        {
            _item = item;
            _item.Click += new EventHandler(OnItemClick);
        }

        public override void Close()
        {
            _item.Click -= new EventHandler(OnItemClick);
        }

        private void OnItemClick(Object sender, EventArgs e)
        {
            Execute(Manager.Workspace);
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            // Both the sheet and its active signal must exist before the canvas is asked for that
            // signal's view; otherwise Execute returns at once.
            if (workspace.ActiveSignalSheet != null && workspace.ActiveSignalSheet.ActiveSignal != null)
            {
                ISignalView signalView = workspace.ActiveSignalSheet.SignalCanvas.GetView(workspace.ActiveSignalSheet.ActiveSignal);
                signalView.ShiftSignalDown();
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }
        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;
            if (sheet == null || sheet.ActiveSignal == null)
            {
                Enabled = false;
                return;
            }
            Enabled = true;
        }

        /// <summary>
        /// Always false, and setting it has no effect, so the item never shows a check mark.
        /// </summary>
        public override bool Checked
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public override bool Enabled
        {
            get
            {
                return _item.Enabled;
            }
            set
            {
                _item.Enabled = value;
            }
        }

        public override bool Visible
        {
            get
            {
                return _item.Visible;
            }
            set
            {
                _item.Visible = value;
            }
        }

        public override string Text
        {
            get
            {
                return _item.Text;
            }
            set
            {
                _item.Text = value;
            }
        }
    }
}
