/*
 * Toggles whether the active signal sheet re-centers after scrolling. The menu item is enabled
 * only when that sheet has at least one signal, and its check mark then follows the sheet's
 * AutoCenterAfterScroll flag.
 */
using System;
using System.Windows.Forms;
using BraneRix.Viewer.Properties;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.Viewer.Resources;

namespace BraneRix.Viewer
{
    public class AutoCenterAfterScrollCommand : SignalSheetPropertiesCommand
    {
        public AutoCenterAfterScrollCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }
        /// <summary>
        /// Flips the flag itself and does not call base.Invoke.
        /// </summary>
        public override void Invoke()
        {
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            sheet.AutoCenterAfterScroll = !sheet.AutoCenterAfterScroll;
        }

        protected override void Execute(IWorkspace workspace)
        {
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            sheet.AutoCenterAfterScroll = !sheet.AutoCenterAfterScroll;    
        }

        private void OnAutoArrangeTracesChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;

            if (sheet == null || sheet.Signals.Length == 0)
            {
                // Checked is not reset here, so the last check state remains while the item is
                // disabled.
                Enabled = false;
                return;
            }
            
            Checked = sheet.AutoCenterAfterScroll;
            Enabled = true;

        }
    }
}
