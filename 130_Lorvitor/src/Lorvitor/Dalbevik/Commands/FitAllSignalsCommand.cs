/*
 * Fit-all-signals command shared by a menu item and a toolbar button. The button's clicks go
 * through Invoke, and its enabled state follows the command's Enabled.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik.Commands
{
    public class FitAllSignalsCommand : SignalSheetPropertiesCommand
    {
        private readonly ToolStripButton _button;
        public FitAllSignalsCommand(ToolStripMenuItem menuItem, ToolStripButton button) : base(menuItem)
        {
            _button = button;
            _button.Margin = new System.Windows.Forms.Padding(15, 1, 0, 2);
            _button.Click += OnButtonClick;
        }

        private async void OnButtonClick(object sender, System.EventArgs e)
        {
            await Invoke();
        }

        public override void Close()
        {
            base.Close();
            _button.Click -= OnButtonClick;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            // Needs an active signal sheet; UpdateUI disables the command when there is none.
            workspace.ActiveSignalSheet.SignalCanvas.FitAllSignals();
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var ss = workspace.ActiveSignalSheet;
            // The button is shown for any active signal sheet but is enabled only when that sheet
            // has signals.
            _button.Visible = (ss != null);
            Enabled = ss != null && ss.Signals.Length != 0;
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                // Keeps the toolbar button's enabled state in step with the menu item.
                base.Enabled = value;
                _button.Enabled = value;
            }
        }
    }
}
