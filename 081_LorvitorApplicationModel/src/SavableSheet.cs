using System;
using System.Windows.Forms;
using Lorvitor.SystemUI;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities.Extensions;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Sheet that is dirty-flagged <br/>
    /// object on which you can call Save() (ISaveable) <br/>
    /// IPersist <br/>
    /// </summary>
    public abstract class SavableSheet : AppSheet, ISavableSheet
    {
        public event EventHandler DirtyChanged;
        public event EventHandler SheetSaved;

        static readonly ILog _logger = LogManager.GetLogger(typeof(SavableSheet));

        protected SavableSheet()
        {
        }

        protected SavableSheet(IWorkspace workspace, string name)
            : base(workspace, name)
        {
        }

        public override string DisplayName
        {
            get
            {
                // A dirty sheet named "Report" shows as "Report*".
                if (_isDirty)
                {
                    return Name + "*";
                }

                return Name;
            }
        }

        public virtual ShouldSave AskUserIfHeWantsToSaveSheet()
        {
            return Workspace.AskUserIfHeWantsToSaveSheet(this);
        }

        private bool _isDirty;

        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }
        }

        public void MarkDirty()
        {
            // Events fire only on a real change; repeated calls while already dirty raise nothing.
            if (!_isDirty)
            {
                _isDirty = true;

                if (DirtyChanged != null)
                    DirtyChanged(this, EventArgs.Empty);

                // The display name depends on the dirty flag, so name listeners are notified as
                // well to redraw the title with its asterisk.
                RaiseNameChanged();
            }
        }

        public void ClearDirtyFlag()
        {
            if (_isDirty)
            {
                _isDirty = false;

                if (DirtyChanged != null)
                    DirtyChanged(this, EventArgs.Empty);

                RaiseNameChanged();
            }
        }

        public virtual void SetGroupCategory(int category)
        {
        }

        /// <summary>
        /// This will only save the sheet if something has changed.
        /// It is used by many cosnsumers to do the save on behalf of the user
        /// </summary>
        public void Save()
        {
            if (IsDirty)
            {
                // Any failure is logged and shown to the user here instead of being thrown, so
                // callers saving on the user's behalf never see an exception and SheetSaved is not
                // raised.
                try
                {
                    OnSave();
                    // The flag is cleared only after OnSave returns, so a failed save leaves the
                    // sheet dirty and the asterisk stays in the title.
                    ClearDirtyFlag();

                    if (SheetSaved != null)
                        SheetSaved(this, EventArgs.Empty);
                }
                catch(Exception e)
                {
                    _logger.Error("Error while saving sheet " + Name, e);
                    MessageBoxEx.Show(null, Strings.Error_while_saving_sheet + " " + Name.EndsWithColon() + Environment.NewLine + e.Message, "Lorvitor Medical", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// This will always force a save-as even if the sheet is not dirty.  this is 
        /// used by sheets that allow 'save-as'.
        /// </summary>
        public void SaveAs()
        {
            // Unlike Save, this runs even when the sheet is clean, does not clear the dirty flag
            // and does not catch exceptions, so a failure reaches the caller.
            OnSaveAs();

            if (SheetSaved != null)
                SheetSaved(this, EventArgs.Empty);
        }

        protected virtual void OnSave()
        {
            // Sheets that do not implement IPersist get no save here; subclasses override OnSave
            // to write their own data.
            IPersist persist = this as IPersist;

            if (persist != null)
            {
                persist.Save();
            }
        }

        /// <summary>
        /// The client may wish to provide some implementation
        /// Default implementation does nothing.
        /// </summary>
        protected virtual void OnSaveAs()
        {
        }

        public virtual bool ShouldAlwaysSave
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsSaveable
        {
            get
            {
                return true;
            }
        }
    }
}
