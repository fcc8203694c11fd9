/*
 * Saves the current workspace when the command runs, and keeps its menu entry and a toolbar button
 * enabled only while a workspace is loaded. The menu item is passed to the base MenuCommand; the
 * button is held here so UpdateUI can switch it together with the command.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using ViewerConstants = BraneRix.UI.Core.UIConstants;
using CommandManager = BraneRix.UI.Core.CommandManager;
using Command = BraneRix.UI.Core.Command;

namespace BraneRix.Viewer
{
    // Command to handle saving of a workspace
    public class AutoSaveWorkspaceCommand : MenuCommand
    {
        /// <summary>
        /// Toolbar button whose Enabled state is set alongside the command's own in UpdateUI.
        /// </summary>
        ToolStripButton _button;

        public AutoSaveWorkspaceCommand(ToolStripMenuItem menuItem, ToolStripButton button) : base(menuItem)
        {
            _button = button;
        }

        protected override void Execute(IWorkspace workspace)
        {
            workspace.Save();
        }

        /// <summary>
        /// The button and the command's Enabled both follow IsLoaded. The base UpdateUI runs last,
        /// after both values are set.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace)
        {
            if (workspace.IsLoaded)
            {
                _button.Enabled = true;
                Enabled = true;
            }
            else
            {
                _button.Enabled = false;
                Enabled = false;
            }
            base.UpdateUI(workspace);
        }

        void OnDirtyChanged(object sender, EventArgs args)
        {
            UpdateUI();
        }
    }
}
