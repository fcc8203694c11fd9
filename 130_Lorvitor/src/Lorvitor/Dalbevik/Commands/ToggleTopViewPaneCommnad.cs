/*
 * Provides a toolbar button that opens or closes the top dock of the active signal sheet's canvas
 * and is checked while that dock is open. ActiveDocumentChanged moves the ToolDockStatusChanged
 * subscription between the sheets' canvases, and each dock change re-runs UpdateUI. The button is
 * shown only with an active signal sheet and enabled once the workspace and sheet are loaded.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class ToggleTopViewPaneCommnad : Command
    {
        private readonly ToolStripButton _button;

        public ToggleTopViewPaneCommnad(ToolStripButton button)
        {
            _button = button;
            // The button gets a 15-pixel left margin.
            _button.Margin = new Padding(15, 1, 0, 2);
            _button.Click += OnButtonClick;
        }

        private async void OnButtonClick(object sender, EventArgs e)
        {
            await Invoke();
        }

        public override void Close()
        {
            _button.Click -= OnButtonClick;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            // Does nothing without an active signal sheet or its canvas.
            if (workspace.ActiveSignalSheet == null || workspace.ActiveSignalSheet.SignalCanvas == null) return Task.CompletedTask;
            // The dock state is toggled by inverting it, then the UI is refreshed so the check
            // mark matches without waiting for the dock event.
            workspace.ActiveSignalSheet.SignalCanvas.TopDockOpen =
                !workspace.ActiveSignalSheet.SignalCanvas.TopDockOpen;
            UpdateUI(Manager.Workspace);
            return Task.CompletedTask;
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            var signalSheet = newDocument as ISignalSheet;
            // Only sheets that have a canvas are subscribed or unsubscribed.
            if (signalSheet is {SignalCanvas: { }})
            {
                signalSheet.SignalCanvas.ToolDockStatusChanged += OnToolDockStatusChanged;
            }

            var oldSignalSheet = oldDocument as ISignalSheet;
            if (oldSignalSheet is {SignalCanvas: { }})
            {
                oldSignalSheet.SignalCanvas.ToolDockStatusChanged -= OnToolDockStatusChanged;
            }

            UpdateUI();
        }

        void OnToolDockStatusChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            bool visible = workspace.ActiveSignalSheet != null;
            _button.Visible = visible;
            // Enabling does not require a canvas. Execute returns early when the canvas is
            // missing.
            Enabled = visible && workspace.IsLoaded && workspace.ActiveSignalSheet.IsLoaded;
            // A null canvas fails the property pattern, so the button stays unchecked.
            Checked = visible && workspace.ActiveSignalSheet.SignalCanvas is {TopDockOpen: true};
        }

        public override bool Checked
        {
            get => _button.Checked;

            set => _button.Checked = value;
        }


        public override bool Enabled
        {
            get => _button.Enabled;

            set => _button.Enabled = value;
        }

        public override bool Visible
        {
            get => _button.Visible;

            set => _button.Visible = false;
        }

        public override string Text
        {
            get => _button.Text;

            set => _button.Text = value;
        }
    }
}
