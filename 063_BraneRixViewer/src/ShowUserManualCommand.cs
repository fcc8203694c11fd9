/*
 * Shows the help topic for the active sheet, from either a menu item or an optional toolbar
 * button. It falls back to help ID 0 when no sheet is active or the sheet's HelpID is not
 * positive. The workspace is captured in the constructor and used instead of the one passed to
 * Execute.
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

namespace BraneRix.Viewer
{
    public class ShowUserManualCommand : MenuCommand
    {
        private ToolStripButton _button;
        private Control _parent;
        IWorkspace _workspace;

        public ShowUserManualCommand(IWorkspace workspace, Control parent, ToolStripMenuItem item, ToolStripButton button) : base(item)
        {
            // Enabled is set once here, and this class does not override UpdateUI.
            Enabled = true;
            _button = button;
            _workspace = workspace;
            _parent = parent;

            // The button may be null; Close repeats the same check before detaching the handler.
            if (_button != null)
            {
                _button.Click += new EventHandler(_button_Click);
            }
        }

        void _button_Click(object sender, EventArgs e)
        {
            ShowActiveHelp();

        }

        protected override void Execute(IWorkspace workspace)
        {
            ShowActiveHelp();
        }

        void ShowActiveHelp()
        {
            int helpID = 0;
            // A null workspace or no active sheet leaves helpID at 0.
            if (_workspace != null && _workspace.ActiveSheet != null)
            {
                helpID = _workspace.ActiveSheet.HelpID;
            }
            ShowHelp(helpID);
        }

        private void ShowHelp(int helpID)
        {
            // Any HelpID of zero or below is passed as 0. For example, -3 becomes 0, while 120
            // stays 120.
            if (helpID > 0)
            {
                AppUtilities.ShowHelp(helpID, _parent);
            }
            else
            {
                AppUtilities.ShowHelp(0, _parent);
            }
        }

        public override void Close()
        {
            base.Close();

            if (_button != null)
            {
                _button.Click -= new EventHandler(_button_Click);
            }
        }
    }
}
