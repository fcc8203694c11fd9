/*
 * Command tied to both a menu item and a toolbar button that fits every signal of the active
 * signal sheet into its canvas. Button clicks are routed through Invoke. The overridden Enabled
 * setter copies the command's enabled state onto the button, so each Enabled assignment in
 * UpdateUI updates both controls. Close detaches the Click handler.
 */
using System;

using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class FitAllSignalsCommand : SignalSheetPropertiesCommand
    {
        private ToolStripButton _button;

        public FitAllSignalsCommand (ToolStripMenuItem menuItem, ToolStripButton button)
            : base (menuItem)
        {
            _button = button;
            _button.Margin = new Padding (15, 1, 0, 2);
            _button.Click += OnButtonClick;
        }

        void OnButtonClick (object sender, EventArgs e)
        {
            Invoke ();
        }

        public override void Close ()
        {
            base.Close ();
            _button.Click -= OnButtonClick;
        }

        protected override void Execute (IWorkspace workspace)
        {
            workspace.ActiveSignalSheet.SignalCanvas.FitAllSignals();
        }

        protected override void UpdateUI (IWorkspace workspace)
        {
            var sheet = workspace.ActiveSignalSheet;
            _button.Visible = (sheet != null);

            // Disabled when there is no signal sheet or the sheet holds zero signals; the button
            // is hidden only when there is no signal sheet.
            if (sheet == null || sheet.Signals.Length == 0)
            {
                Enabled = false;
            }
            else Enabled = true;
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
                _button.Enabled = value;
            }
        }
    }
}
