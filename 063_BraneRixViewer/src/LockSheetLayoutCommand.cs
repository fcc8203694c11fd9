/*
 * Toggles the LockLayout flag of the active signal sheet from the Sheet menu entry or from a
 * toolbar button. The flag is mirrored on the button as its checked state and as a locked or
 * unlocked image. The menu item goes to the base SignalSheetPropertiesCommand, and the button's
 * Click is routed to the base Invoke. Enabled and Checked are stored on the button rather than on
 * the menu item.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using log4net;
using CommandManager = BraneRix.UI.Core.CommandManager;
using Command = BraneRix.UI.Core.Command;
using ViewerConstants = BraneRix.UI.Core.UIConstants;
using ViewerProperties = BraneRix.Viewer.Properties.Resources;

namespace BraneRix.Viewer
{
    /// <summary>
    /// This class control the Lock Sheet Layout Command in the Sheet menu and toolbar.
    /// </summary>
    public class LockSheetLayoutCommand : SignalSheetPropertiesCommand
    {
        ToolStripButton _toolbarButton;

        public LockSheetLayoutCommand(ToolStripMenuItem menuItem, ToolStripButton button) : base(menuItem)
        {
            _toolbarButton = button;
            // The handler is detached in Close, after base.Close has run.
            _toolbarButton.Click += new EventHandler(_toolbarButton_Click);
        }

        void _toolbarButton_Click(object sender, EventArgs e)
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
            // Reads the sheet from Manager.Workspace, not from the parameter. UpdateUI is called
            // right after the toggle so the button image and check mark follow the new value at
            // once.
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            if (sheet != null)
            {
                sheet.LockLayout = !sheet.LockLayout;
                UpdateUI();
            }
        }

        void OnAutoArrangeTracesChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Either no loaded workspace or no active signal sheet disables the command and
            // returns early, leaving Checked at its last value.
            if (!workspace.IsLoaded)
            {
                Enabled = false;
                return;
            }

            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            if (sheet == null)
            {
                Enabled = false;
                return;
            }

            Checked = sheet.LockLayout;

            Enabled = true;
        }

        public override bool Checked
        {
            get
            {
                return _toolbarButton.Checked;
            }
            set
            {
                // The image is set before Checked: true shows the locked-layout image, false the
                // unlocked one.
                if (value)
                {
                    _toolbarButton.Image = ViewerProperties.LockedLayout;
                }
                else
                {
                    _toolbarButton.Image = ViewerProperties.Unlocked;
                }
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
