/*
 * Command bound to a menu item and a toolbar button that fits every signal of the active signal
 * sheet onto its canvas. The button's Click runs Invoke, is attached in the constructor and
 * detached in Close, and the overridden Enabled keeps the button in step with the menu item.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class FitAllSignalsCommand : SignalSheetPropertiesCommand
    {
        private ToolStripButton _button;

        public FitAllSignalsCommand(ToolStripMenuItem menuItem, ToolStripButton button)
            : base(menuItem)
        {
            _button = button;
            _button.Click += OnButtonClick;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            this.Invoke();
        }

        public override void Close()
        {
            base.Close();
            _button.Click -= OnButtonClick;
        }

        protected override void Execute(IWorkspace workspace)
        {
            workspace.ActiveSignalSheet.SignalCanvas.FitAllSignals();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;

            // With no active signal sheet, or one whose Signals array has length 0, both the menu
            // item and the button are disabled.
            if ((sheet == null) || (sheet.Signals.Length == 0))
            {
                this.Enabled = false;
            }
            else
            {
                this.Enabled = true;
            }
        }

        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                // Mirroring the value keeps the toolbar button enabled exactly when the menu item
                // is.
                _button.Enabled = value;
            }
        }
    }
}
