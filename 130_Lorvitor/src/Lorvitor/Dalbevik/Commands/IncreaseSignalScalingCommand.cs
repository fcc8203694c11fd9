/*
 * Menu command that, when the active signal sheet has an active signal, asks the canvas for that
 * signal's view and calls DecreasePenDeflation on it. The wrapped menu item holds its enabled,
 * visible and text state.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class IncreaseSignalScalingCommand : Command
    {
        private readonly ToolStripMenuItem _item;

        public IncreaseSignalScalingCommand(ToolStripMenuItem item)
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
            // Execute completes synchronously, so the awaited step runs within the click handler.
            await Execute(Manager.Workspace);
        }

        protected override Task Execute(IWorkspace workspace)
        {
            // The null-conditional makes the whole step a no-op without a signal sheet or an
            // active signal.
            if (workspace.ActiveSignalSheet?.ActiveSignal != null)
            {
                var canvas = workspace.ActiveSignalSheet.SignalCanvas.GetView(workspace.ActiveSignalSheet.ActiveSignal);
                canvas.DecreasePenDeflation();
            }
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var ss = workspace.ActiveSignalSheet;
            // Mirrors the check in Execute, so the item is enabled exactly when Execute would act.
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
