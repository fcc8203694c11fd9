/*
 * Menu command that moves the active signal sheet's canvas to the previous signal, mapping its
 * enabled, visible and text state straight onto the wrapped menu item.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class GotoPreviousSignalMenuItem : Command
    {
        private ToolStripMenuItem _item;

        public GotoPreviousSignalMenuItem(ToolStripMenuItem item)
        {
            _item = item;
            _item.Click += OnItemClick;
        }

        public override void Close()
        {
            _item.Click -= OnItemClick;
        }

        private async void OnItemClick(object sender, System.EventArgs e)
        {
            // Execute completes synchronously, so the awaited step runs entirely within the click
            // handler.
            await Execute(Manager.Workspace);
        }

        protected override Task Execute(IWorkspace workspace)
        {
            // Does nothing when no signal sheet is active.
            workspace.ActiveSignalSheet?.SignalCanvas.GotoPreviousSignal();
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var ss = workspace.ActiveSignalSheet;
            // False when there is no signal sheet or the sheet has no active signal.
            Enabled = ss?.ActiveSignal != null;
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
