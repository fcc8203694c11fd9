/*
 * Redoes the last undone action on the active sheet, from a menu item or a toolbar button. Each
 * change to the workspace's action list triggers UpdateUI. UpdateUI labels the menu with the
 * pending redo's description, enables the command when the sheet reports a redo is available, and
 * shows the button only while a signal sheet is active.
 */
using System;
using System.Windows.Forms;
using BraneRix.Viewer.Properties;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer
{
    public class RedoCommand : MenuCommand
    {
        ToolStripButton _redoButton;
        public RedoCommand(ToolStripMenuItem menuItem, ToolStripButton button, IWorkspace workspace)
            : base(menuItem)
        {
            _redoButton = button;
            // The button shows only its image, though Text still gives it a caption. It stays
            // hidden until UpdateUI finds an active signal sheet.
            _redoButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _redoButton.Text = BraneRix.CommonStrings.Strings.ActionRedo;
            _redoButton.Image = Properties.Resources.redo;
            _redoButton.Visible = false;
            _redoButton.Click += new EventHandler(OnButtonClick);
            
            workspace.ActionManager.ActionListChanged += new EventHandler(OnActionListChanged);
        }
        private void OnButtonClick(object sender, EventArgs e)
        {
            Invoke();
        }
        private void OnActionListChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }
        public override void Close()
        {
            base.Close();
            _redoButton.Click -= new EventHandler(OnButtonClick);
        }
        protected override void Execute(IWorkspace workspace)
        {
            IUndoRedoSheet sheet = workspace.ActiveSheet as IUndoRedoSheet;
            sheet.RedoAction();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            IUndoRedoSheet sheet = workspace.ActiveSheet as IUndoRedoSheet;
            
            // Requires an active sheet implementing IUndoRedoSheet and a loaded recording;
            // otherwise only Enabled is cleared and the button's visibility is left as it was.
            if (sheet != null && workspace.IsLoaded)
            {
                // The label is the Redo string, a space, then the action manager's description.
                // Enabling instead follows the sheet's own RedoAvailable.
                if (workspace.ActionManager.RedoAvailable)
                    Text = Resources.Strings.Redo + " " + workspace.ActionManager.RedoDescription;
                else
                    Text = Resources.Strings.Redo;
                

                if (sheet.RedoAvailable)
                {
                    Enabled = true;
                }
                else
                {
                    Enabled = false;
                }

                if (workspace.ActiveSignalSheet != null)
                {
                    ((ToolStripButton)_redoButton).Visible = true;
                }
                else
                {
                    ((ToolStripButton)_redoButton).Visible = false;
                }

            }
            else
            {
                Enabled = false;
            }
        }            
    }
}
