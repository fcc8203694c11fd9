/*
 * Toggles automatic arrangement of signals on the active signal sheet, from its menu item or a
 * second menu item passed as the toolbar button. The command's Checked and Enabled state is read
 * from and written to that second item. UpdateUI sets this state from the sheet: checked when
 * auto-arrange is on, and enabled only while a recording is loaded and the sheet is not bordered.
 */
using System;
using System.Windows.Forms;
using BraneRix.Viewer.Properties;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.Viewer.Resources;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer
{
    public class AutoArrangeSignalsCommand : SignalSheetPropertiesCommand
    {        
        ToolStripMenuItem _toolbarButton;

        public AutoArrangeSignalsCommand(ToolStripMenuItem menuItem, ToolStripMenuItem button): base(menuItem)
        {         
            _toolbarButton = button;
            _toolbarButton.Click += new EventHandler(_toolbarButton_Click);
        }

        private void _toolbarButton_Click(object sender, EventArgs e)
        {
            Invoke();
        }

        public override void Close()
        {
            base.Close();
            _toolbarButton.Click -= new EventHandler(_toolbarButton_Click);
        }
      
        protected override void Execute(IWorkspace workspace)
        {            
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            if (sheet == null)
            {
                return;
            }

            // Flipping the flag and then calling UpdateUI refreshes the check mark at once instead
            // of waiting for the next UI update.
            sheet.AutoArrangeSignals = !sheet.AutoArrangeSignals;
            UpdateUI();
        }

        private void OnAutoArrangeTracesChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            if (!workspace.IsLoaded || sheet == null)
            {
                // Checked is left as it was when the command is disabled.
                Enabled = false;
            }
            else
            {
                Checked = sheet.AutoArrangeSignals;               
                Enabled = !sheet.IsBordered;
            }
        }

        /// <summary>
        /// Both overrides act only on _toolbarButton and never call the base properties.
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
