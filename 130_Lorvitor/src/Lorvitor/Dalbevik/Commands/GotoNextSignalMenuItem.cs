/*
 * Menu command that moves the active signal sheet's canvas to the next signal. Its enabled,
 * visible and text state are read from and written to the wrapped menu item.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class GotoNextSignalMenuItem : Command
    {
        private ToolStripMenuItem _item;

        public GotoNextSignalMenuItem(ToolStripMenuItem item)
        {
            _item = item;
            _item.Click += OnItemClick;
        }

        public override void Close()
        {
            _item.Click -= OnItemClick;
        }

        private void OnItemClick(object sender, System.EventArgs e)
        {
            // Execute returns an already completed task, so it is not awaited here.
            Execute(Manager.Workspace);
        }

        protected override Task Execute(IWorkspace workspace)
        {
            // The null-conditional skips the step when no signal sheet is active.
            workspace.ActiveSignalSheet?.SignalCanvas.GotoNextSignal();
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var ss = workspace.ActiveSignalSheet;
            // Enabled only when a signal sheet is active and has an active signal.
            if (ss == null || ss.ActiveSignal == null)
            {
                Enabled = false;
                return;
            }
            Enabled = true;
        }

        public override bool Checked
        {
            // Never checked; assignments are ignored.
            get { return false; }
            set {}
        }

        public override bool Enabled
        {
            get { return _item.Enabled; }
            set { _item.Enabled = value; }
        }

        public override bool Visible
        {
            get { return _item.Visible; }
            set { _item.Visible = value; }
        }

        public override string Text
        {
            get { return _item.Text; }
            set { _item.Text = value; }
        }
    }
}
