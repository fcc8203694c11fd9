/*
 * Saves the active sheet when it implements ISavableSheet, from a menu item or an optional toolbar
 * button. The command follows the active sheet's DirtyChanged event, so every change in its dirty
 * state re-runs UpdateUI. UpdateUI enables saving only for a dirty savable sheet, and the Enabled
 * override copies that state to the button.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.Viewer.Properties;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer
{
    public class SaveSheetCommand : MenuCommand   
    {
        /// <summary>
        /// Toolbar button that runs this command and follows its enabled state.
        /// </summary>
        ToolStripButton _button;
        public SaveSheetCommand(ToolStripMenuItem menuItem, ToolStripButton button)
            : base(menuItem)
        {
            _button = button;
            if (_button != null)
            {
                // The button may be null. When present, it starts with the menu's current state
                // and its click is forwarded to the menu item, so both paths run through the menu
                // item's click.
                _button.Enabled = base.Enabled;
                _button.Click += delegate { menuItem.PerformClick(); };
            }
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            ISavableSheet sheet = workspace.ActiveSheet as ISavableSheet;
            if (sheet != null)
            {
                sheet.Save();
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISavableSheet sheet = workspace.ActiveSheet as ISavableSheet;
            if (sheet != null && sheet.IsDirty)
            {
                this.Enabled =  true;
            }
            else
                this.Enabled = false;

            base.UpdateUI(workspace);
            //Code from base class takes care of the rest.
        }


        #region ISheetCommand Members

        public override void ActiveDocumentChanged(ISheet inNewSheet, ISheet inOldSheet)
        {

            ISavableSheet newSheet = inNewSheet as ISavableSheet;
            ISavableSheet oldSheet = inOldSheet as ISavableSheet;

            if (newSheet != null)
            {
                // Handlers move with the active sheet: added to the new one and removed from the
                // old, so only the active sheet's dirty changes reach OnDirtyChanged.
                newSheet.DirtyChanged += new EventHandler(OnDirtyChanged);
            }
            if (oldSheet != null)
            {
                oldSheet.DirtyChanged -= new EventHandler(OnDirtyChanged);
            }

            // The base runs last, after the handlers have been swapped.
            base.ActiveDocumentChanged(inNewSheet, inOldSheet);
        }

        private void OnDirtyChanged(object sender, EventArgs args)
        {
            UpdateUI();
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
                base.Enabled = value;
                if (_button != null)
                {
                    _button.Enabled = value;
                }
            }
        }
        #endregion
    }
}
