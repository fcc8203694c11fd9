/*
 * Arranges the views on the active signal sheet's canvas, from either its menu item or a toolbar
 * button. UpdateUI enables the command and shows the button only when a canvas with at least one
 * view exists and the sheet is neither bordered nor auto-arranging. The Enabled override keeps the
 * button's enabled state in step with the base state.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class ArrangeSignalsCommand : SignalSheetPropertiesCommand
    {
        ToolStripButton _button;
        public ArrangeSignalsCommand(ToolStripMenuItem menuItem, ToolStripButton button) : base(menuItem)
        {
            _button = button;
            _button.Click += new EventHandler(OnButtonClick);
        }
        private void OnButtonClick(object sender, EventArgs e)
        {
            Invoke();
        }

        public override void Close()
        {
            base.Close();
            _button.Click -= OnButtonClick;            
        }

        protected override void Execute(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;
            if (sheet != null)
            {
                // The arrangement runs inside an action-manager transaction named with the
                // ArrangeSignals string, grouping the canvas changes under it; EndTransaction must
                // follow ArrangeSignals.
                sheet.Workspace.ActionManager.BeginTransaction(Resources.Strings.ArrangeSignals, string.Empty);
                sheet.SignalCanvas.ArrangeSignals();
                sheet.Workspace.ActionManager.EndTransaction();
            }
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;

            if (sheet == null || sheet.SignalCanvas == null || sheet.SignalCanvas.Views.Length == 0)
            {
                this.Enabled = false;
                // In these states the button is hidden, not just disabled.
                _button.Visible = false;
            }
            else if (sheet.IsBordered || sheet.AutoArrangeSignals)
            {
                this.Enabled = false;
                _button.Visible = false;
            }
            else
            {
                this.Enabled = true;
                _button.Visible = true;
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
                _button.Enabled = value;
            }
        }
    }
}
