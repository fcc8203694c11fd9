/*
 * Toggles the active signal sheet's layout lock from a menu item or from a second toolbar item,
 * and keeps that toolbar item's checked state and image in step with the sheet. Both items go
 * through the same Execute path. After a toggle, Manager.UpdateCommands is called, and UpdateUI
 * sets Checked from the sheet's LockLayout value. The Checked and Enabled overrides read and write
 * only the toolbar item.
 */
using System;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.UI.Core;
using BraneRix.ScoringEngine;

namespace BraneRix.Viewer
{
    /// <summary>
    /// Defines a command that toggles the Signal Sheet property LockLayout.
    /// </summary>
    public class LockSheetLayoutCommand : SignalSheetPropertiesCommand
    {
        private ToolStripMenuItem _toolbarButton;

        /// <summary>
        /// Initializes a new instance of the command class.
        /// </summary>
        public LockSheetLayoutCommand(ToolStripMenuItem menuItem, ToolStripMenuItem button) :
            base(menuItem)
        {
            _toolbarButton = button;
            // Close removes this handler again; without that, the toolbar item would keep a
            // reference to this command after it is closed.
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

        /// <summary>
        /// Invokes the command.
        /// </summary>
        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            // Reads the active sheet from Manager.Workspace, not from the workspace parameter. A
            // null sheet makes the click a no-op, and no command refresh follows.
            ISignalSheet signalsheet = Manager.Workspace.ActiveSignalSheet;
            if (signalsheet != null)
            {
                signalsheet.LockLayout = !signalsheet.LockLayout;
                Manager.UpdateCommands();
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }

        private void OnAutoArrangeTracesChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Updates the command UI.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace)
        {
            if (!workspace.IsLoaded)
            {
                Enabled = false;
                return;
            }

            ISignalSheet signalsheet = Manager.Workspace.ActiveSignalSheet;
            if (signalsheet == null)
            {
                Enabled = false;
                return;
            }

            // Setting Checked also swaps the toolbar image: true shows the locked-layout image,
            // false the unlocked one.
            Checked = signalsheet.LockLayout;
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
                if (value == true)
                {
                    _toolbarButton.Image = Viewer.Properties.Resources.LockedLayout;
                }
                else
                {
                    _toolbarButton.Image = Viewer.Properties.Resources.Unlocked;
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
