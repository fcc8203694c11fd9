/*
 * Re-lays out the signals on the active signal sheet, from either a menu item or a toolbar button
 * that invokes the same command. The arrangement runs inside an action-manager transaction. The
 * command is disabled and the button hidden whenever there is nothing to arrange, or the sheet
 * already arranges itself because it is bordered or auto-arranging.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;

using Lorvitor.Dalbevik.Resources;
using Lorvitor.Dalbevik.Docking;
using Lorvitor.Dalbevik.Dialogs;

namespace Lorvitor.Dalbevik.Commands
{
    public class ArrangeSignalsCommand : SignalSheetPropertiesCommand
    {
        private ToolStripButton _button;

        public ArrangeSignalsCommand(ToolStripMenuItem menuItem, ToolStripButton button) : base(menuItem)
        {
            _button = button;
            _button.Click += _button_Click;
        }

        /// <summary>
        /// The async void handler is needed to await Invoke from a WinForms event.
        /// </summary>
        private async void _button_Click(object sender, EventArgs e)
        {
            await Invoke();
        }

        public override void Close()
        {
            // Base cleanup runs first; then the button's click subscription is removed.
            base.Close();
            _button.Click -= new EventHandler(_button_Click);
        }

        protected override Task Execute(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;
            if (sheet != null)
            {
                // Wrapping the call in a transaction records the arrangement as one action in the
                // workspace's action manager.
                sheet.Workspace.ActionManager.BeginTransaction(Strings.ArrangeSignals, String.Empty);
                sheet.SignalCanvas.ArrangeSignals();
                sheet.Workspace.ActionManager.EndTransaction();
            }
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;
            // Nothing to arrange: there is no active sheet, no canvas, or a canvas with no views.
            if (sheet == null || sheet.SignalCanvas == null || sheet.SignalCanvas.Views.Length == 0)
            {
                Enabled = false;
                _button.Visible = false;
            }
            else
            {
                // Bordered or auto-arranging sheets are already re-arranged by those modes, so
                // manual arranging is offered only when both are off.
                if (sheet.IsBordered || sheet.AutoArrangeSignals)
                {
                    Enabled = false;
                    _button.Visible = false;
                }
                else
                {
                    Enabled = true;
                    _button.Visible = true;
                }
            }
        }

        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            // Keeps the toolbar button's enabled state equal to the command's.
            set
            {
                base.Enabled = value;
                _button.Enabled = value;
            }
        }
    }
}
