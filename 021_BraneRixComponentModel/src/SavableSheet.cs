using System;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Provides a default implementation of a savable sheet.
    /// </summary>
    public abstract class SavableSheet : AppSheet, ISavableSheet
    {

        /// <summary>
        /// Construcs an instance of a SavableSheet.
        /// </summary>
        public SavableSheet() { }

        /// <summary>
        /// Construcs an instance of a SavableSheet.
        /// </summary>
        /// <param name="workspace">The workspace that this sheet should belong to.</param>
        /// <param name="name">The name of the sheet.</param>
        public SavableSheet(IWorkspace workspace, string name) : base(workspace, name) { }

        /// <summary>
        /// Occurs when the dirty flag changed.
        /// </summary>
        public event EventHandler DirtyChanged;

        /// <summary>
        /// Gets the display name of the sheet.
        /// </summary>
        /// <value>Returns the name of the sheet with an asterisk ("*") if the sheet is dirty; otherwise just the name.</value>
        public override string DisplayName
        {
            get
            {
                // The asterisk marks unsaved changes in tab and title text.
                return (_isDirty) ? (Name + "*") : Name;
            }
        }

        /// <summary>
        /// Ask the user if he wants to save the sheet.
        /// </summary>
        /// <returns>Returns an enum indicating what the user selected.</returns>
        public virtual ShouldSave AskUserIfHeWantsToSaveSheet()
        {
            // Asking the user is left to the owning workspace.
            return Workspace.AskUserIfHeWantsToSaveSheet(this);
        }

        private bool _isDirty = false;

        /// <summary>
        /// Gets a valuem indicating if the sheet has been modified.
        /// </summary>
        /// <value>Returns <see langword="true"/> if the sheet is dirty; otherwise <see langword="false"/>.</value>
        public bool IsDirty
        {
            get { return _isDirty; }
        }

        /// <summary>
        /// Marks the current sheet as modified.
        /// </summary>
        public void MarkDirty()
        {
            // Events fire only on the clean-to-dirty change, so repeated MarkDirty calls raise
            // nothing.
            if (_isDirty == false)
            {
                _isDirty = true;
                if (DirtyChanged != null)
                {
                    DirtyChanged(this, EventArgs.Empty);
                }
                // DirtyChanged fires before the name change, and both happen after the flag is
                // set, so listeners see the new DisplayName.
                RaiseNameChanged();
            }
        }

        /// <summary>
        /// Clears the dirty flag of the current sheet.
        /// </summary>
        protected void ClearDirtyFlag()
        {
            if (_isDirty)
            {
                // Events fire only on the dirty-to-clean change, mirroring MarkDirty.
                _isDirty = false;
                if (DirtyChanged != null)
                {
                    DirtyChanged(this, EventArgs.Empty);
                }
                RaiseNameChanged();
            }
        }


        /// <summary>
        /// Sets the group category of the sheet.
        /// </summary>
        public virtual void SetGroupCategory(int category)
        {
            
        }


        /// <summary>
        /// Occurs when the sheet has been saved.
        /// </summary>
        public event EventHandler SheetSaved;

        /// <summary>
        /// Signals the sheet to save it self.
        /// </summary>
        public void Save()
        {
            // A clean sheet is not saved and raises no SheetSaved.
            if (IsDirty)
            {
                // OnSave runs before the flag is cleared, so if it throws, the sheet stays dirty
                // and SheetSaved is not raised.
                OnSave();
                ClearDirtyFlag();
                if (SheetSaved != null)
                {
                    SheetSaved(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Signals the sheet to save itself along with asking about name/location.
        /// </summary>
        public void SaveAs()
        {
            // SaveAs always runs and raises SheetSaved, whether or not the sheet is dirty. The
            // dirty flag is not cleared here; any clearing is left to OnSaveAs.
            OnSaveAs();
            if (SheetSaved != null)
            {
                SheetSaved(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Override this method and put code here to make the sheet save it self.
        /// </summary>
        protected virtual void OnSave()
        {
            // By default, saving is handed to IPersist.Save when the sheet implements it;
            // otherwise nothing is saved.
            if (this is IPersist)
            {
                IPersist p = (IPersist)this;
                p.Save();
            }
        }

        /// <summary>
        /// Does nothing by default.
        /// </summary>
        protected virtual void OnSaveAs()
        {
            
        }

        /// <summary>
        /// If this property is set to true, the save device will prompt the user to save this sheet, 
        /// even if the sheet indicates that it has no modifications since last save.
        /// </summary>
        public virtual bool ShouldAlwaysSave
        {
            // False by default, so only dirty sheets are offered for saving.
            get { return false; }
        }

        /// <summary>
        /// Returns whether the sheet should be possible to save or not.
        /// </summary>
        public virtual bool IsSaveable
        {
            get { return true; }
        }
    }
}
