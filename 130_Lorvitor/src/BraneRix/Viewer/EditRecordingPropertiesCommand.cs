/*
 * Opens the recording information sheet from a menu item or a toolbar button, adding it to the
 * workspace through a sheet plugin looked up by name. The Enabled override writes both the button
 * and the menu item, so the two enable and disable together. UpdateUI enables them only while a
 * recording is loaded.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.Viewer.Resources;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class EditRecordingPropertiesCommand : MenuCommand
    {
        ToolStripButton _button;

        #region Construction
        public EditRecordingPropertiesCommand(ToolStripMenuItem menuItem, ToolStripButton editButton)
            : base(menuItem)
        {
            _button = editButton;
            // Padding runs left, top, right, bottom: 15 pixels on either side, 1 above and 2
            // below.
            _button.Margin = new Padding(15, 1, 15, 2);
            _button.Click += new EventHandler(OnButtonClick);            
        }
        #endregion

        #region Close
        public override void Close()
        {
            base.Close();
            _button.Click -= new EventHandler(OnButtonClick);
        }
        #endregion
    
        private void OnButtonClick(object sender, EventArgs e)
        {
            Invoke();
        }

        #region UpdateUI
        protected override void UpdateUI(IWorkspace workspace)
        {

            if (!workspace.IsLoaded)
            {
                Enabled = false;
                return;
            }
            if ((workspace != null && workspace.ActiveSheet != null && workspace.ActiveSheet.CanEditSubject) || workspace.IsLoaded)
            {
                _button.Enabled = true;
            }
            else
            {
                _button.Enabled = false;
            }

            // Because the Enabled setter also writes _button.Enabled, this final assignment
            // decides the button's state, whatever the branch above chose.
            if( workspace != null && workspace.IsLoaded)
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;

            }
            
        }
        #endregion


        #region Enabled
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                _button.Enabled = value;
                base.Enabled = value;
                
            }
        }
        #endregion

        #region Execute
        protected override void Execute(IWorkspace workspace)
        {
            if (workspace.IsLoaded)
            {
                // We handle the command if the recording is loaded
                ISheetPlugin plugin = workspace.Application.SheetPlugins.FindSheet("BraneRix.TXRecordingInfoheetSheet");

                // If no plugin is registered under that name, nothing is added and only the UI is
                // refreshed.
                if (plugin != null)
                {
                    workspace.AddNewSheet(plugin, true);
                }              
                // Refreshes through Manager.Workspace rather than the workspace parameter.
                UpdateUI(Manager.Workspace);
            }


        }
        #endregion
        
    }
}
