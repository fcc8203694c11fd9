/*
 * Toggles automatic signal arrangement on the active signal sheet. The toolbar item holds the
 * command's checked and enabled state, and the update step keeps that state in line with the
 * sheet. The command is enabled only for a loaded workspace with an active sheet that is not
 * bordered.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

using Lorvitor.Dalbevik.Resources;
using Lorvitor.Dalbevik.Docking;
using Lorvitor.Dalbevik.Dialogs;

namespace Lorvitor.Dalbevik.Commands
{
    public class AutoArrangeSignalsCommand : SignalSheetPropertiesCommand
    {
        private ToolStripMenuItem _toolbarButton;

        public AutoArrangeSignalsCommand(ToolStripMenuItem menuItem, ToolStripMenuItem button) : base(menuItem)
        {
            _toolbarButton = button;
            // The toolbar item runs the same command as the menu item given to the base class.
            _toolbarButton.Click += _toolbarButton_Click;
        }

        private async void _toolbarButton_Click(object sender, EventArgs e)
        {
            await Invoke();
        }

        public override void Close()
        {
            base.Close();
            _toolbarButton.Click -= new EventHandler(_toolbarButton_Click);
        }

        protected override Task Execute(IWorkspace workspace)
        {
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            if (sheet != null)
            {
                // The flip takes effect immediately. UpdateUI is called right away, so the check
                // mark shows the new value without waiting for the next refresh.
                sheet.AutoArrangeSignals = !sheet.AutoArrangeSignals;
                UpdateUI();
            }
            return Task.CompletedTask;
        }

        private void OnAutoArrangeTracesChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            // With no loaded workspace or no active sheet, only Enabled changes; the check mark
            // keeps its last value.
            if (!workspace.IsLoaded || sheet == null)
            {
                Enabled = false;
            }
            else
            {
                Checked = sheet.AutoArrangeSignals;
                // A bordered sheet keeps automatic arrangement locked, so the toggle is disabled
                // while it is bordered.
                Enabled = !sheet.IsBordered;
            }
        }

        /// <summary>
        /// Checked and Enabled both read and write the toolbar item, not the base menu item.
        /// </summary>
        public override bool Checked
        {
            get
            {
                return _toolbarButton.Checked;
            }
            set
            {
                _toolbarButton.Checked = value;
            }
        }

        public override bool Enabled
        {
            get
            {
                return _toolbarButton.Enabled;
            }
            set
            {
                _toolbarButton.Enabled = value;
            }
        }
    }
}
