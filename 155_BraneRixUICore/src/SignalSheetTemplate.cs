/*
 * Describes a serializable sheet template that holds a SheetModel, from which new sheets are
 * created or existing sheets are restored. Applying the template tags the target sheet with the
 * template's ID as the sheet it is based on, and then lets the model restore that sheet. A
 * template counts as valid only when it has a model that names a plugin ID.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.UI.Core
{
    [Serializable]
    public class SignalSheetTemplate : ISheetTemplate
    {
        private SheetModel _sheetModel;
        public SignalSheetTemplate()
        {
            // Every new template gets its own ID, which Apply writes onto sheets as BasedOnSheet.
            _id = Guid.NewGuid();
        }
        /// <summary>
        /// Sheets that are not ITemplateSheet are left untouched; without a model, only
        /// BasedOnSheet is set.
        /// </summary>
        public virtual void Apply(ISheet inSheet)
        {
            var sheet = inSheet as ITemplateSheet;
            if (sheet != null)
            {
                sheet.BasedOnSheet = _id;
                if (_sheetModel != null)
                {
                    _sheetModel.RestoreSheet(inSheet, true, false, false);
                }
            }
        }

        public virtual void ApplyOnlyLayout(ISheet inSheet)
        {
            var sheet = inSheet as ITemplateSheet;
            if (sheet != null)
            {
                sheet.BasedOnSheet = _id;
                if (_sheetModel != null)
                {
                    // Differs from Apply only in the third flag passed to RestoreSheet.
                    _sheetModel.RestoreSheet(inSheet, true, true, false);
                }
            }
        }

        public SheetModel SheetModel
        {
            get
            {
                return _sheetModel;
            }
            set
            {
                _sheetModel = value;
            }
        }
        public override string ToString()
        {
            // Returns null when no name was set.
            return Name;
        }

        public virtual bool IsOverviewSheet
        {
            get { return _isOverviewSheet; }
            set { _isOverviewSheet = value; }
        }

        public virtual bool IsGridSheet
        {
            get { return _isGridSheet; }
            set { _isGridSheet = value; }
        }

        public virtual Guid ID
        {
            // A loader can assign a new ID here, which changes what Apply writes as BasedOnSheet.
            get { return _id; }
            set { _id = value; }
        }

        public bool Validate()
        {
            if (_sheetModel == null)
            {
                return false;
            }
            if (String.IsNullOrEmpty(_sheetModel.PluginID))
            {
                return false;
            }
            return true;
        }

        #region ISheetTemplate


        /// <summary>
        /// Without a model, a blank sheet comes from the "BraneRix.SignalSheet" plugin, or null
        /// when that plugin is not loaded.
        /// </summary>
        public virtual ISheet CreateSheet(IWorkspace workspace)
        {
            var assembly = workspace.Application.SheetPlugins.FindSheet("BraneRix.SignalSheet");
            if (_sheetModel == null)
            {
                return assembly != null ? assembly.CreateSheet(workspace) : null;
            }
            else
                return _sheetModel.CreateSheet(workspace, true);
        }

        /// <summary>
        /// Not serialized, so it reads false after deserialization until it is set again, as the
        /// template loader does for global templates.
        /// </summary>
        [NonSerialized] private bool _isSystem;
        public virtual bool IsSystem
        {
            get
            {
                return _isSystem;
            }
            set
            {
                _isSystem = value;
            }
        }

        private string _name;
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // The value is reduced to a valid file name before it is stored, so Name may
                // differ from what was assigned.
                value = FileSystemUtils.GetValidFileName(value, "");
                if (_name != value)
                {
                    _name = value;
                }
            }
        }

        private Image _thumbnail;
        public virtual Image Thumbnail
        {
            get
            {
                return _thumbnail;
            }
            set
            {
                _thumbnail = value;
            }
        }

        public virtual Keys ShortcutKeys
        {
            // Templates never supply a keyboard shortcut.
            get { return Keys.None; }
        }
        #endregion

        private Guid _id;
        private bool _isOverviewSheet;
        private bool _isGridSheet;
    }
}
