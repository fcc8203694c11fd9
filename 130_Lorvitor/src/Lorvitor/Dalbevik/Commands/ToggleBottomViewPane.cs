/*
 * Provides a toolbar button that opens or closes the bottom dock of the active signal sheet's
 * canvas and is checked while that dock is open. ActiveDocumentChanged moves the
 * ToolDockStatusChanged subscription from the old sheet's canvas to the new one, so the check mark
 * follows dock changes made elsewhere. UpdateUI shows the button and its separator only with an
 * active signal sheet. It enables the button only when the workspace and sheet are loaded and a
 * canvas exists.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class ToggleBottomViewPane : Command
    {
        private readonly ToolStripButton _button;
        private readonly ToolStripSeparator _seperator;

        public ToggleBottomViewPane(ToolStripButton button, ToolStripSeparator seperator)
        {
            _seperator = seperator;
            _button = button;
            // The button gets a 15-pixel right margin.
            _button.Margin = new Padding(0, 1, 15, 2);
            _button.Click += OnButtonClick;
        }

        /// <summary>
        /// Event handlers must return void, so this is async void and awaits Invoke.
        /// </summary>
        private async void OnButtonClick(object sender, EventArgs e)
        {
            await Invoke();
        }

        public override void Close()
        {
            _button.Click -= OnButtonClick;
        }

        /// <summary>
        /// Assumes an active signal sheet with a canvas; the button is enabled only while a loaded
        /// sheet with a canvas is active.
        /// </summary>
        protected override Task Execute(IWorkspace workspace)
        {
            // The dock state is toggled by inverting it, then the UI is refreshed so the check
            // mark shows the new state without waiting for the dock event.
            workspace.ActiveSignalSheet.SignalCanvas.BottomDockOpen =
                !workspace.ActiveSignalSheet.SignalCanvas.BottomDockOpen;

            UpdateUI(Manager.Workspace);
            return Task.CompletedTask;
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            var signalSheet = newDocument as ISignalSheet;
            // The pattern needs both a sheet and a canvas, so sheets without a canvas are not
            // subscribed.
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
            var signalSheet = workspace.ActiveSignalSheet;
            bool visible = signalSheet != null;
            _button.Visible = visible;
            // The separator follows the button's visibility.
            _seperator.Visible = _button.Visible;

            if (visible && workspace.IsLoaded && signalSheet.IsLoaded && signalSheet.SignalCanvas != null)
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;
            }

            // The button is checked only when it is visible and the canvas reports BottomDockOpen.
            // A null canvas leaves it unchecked.
            if (visible && signalSheet.SignalCanvas is {BottomDockOpen: true})
            {
                Checked = true;
            }
            else
            {
                Checked = false;
            }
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
