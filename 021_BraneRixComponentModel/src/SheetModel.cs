using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    [Serializable]
    public class SheetModel
    {
        private string _name;
        private string _sheetPluginID;
        private Guid _sheetGuid;

        public SheetModel() { }

        /// <summary>
        /// Keeps only name, plugin ID and GUID, so the sheet can be rebuilt later through its
        /// plugin.
        /// </summary>
        public SheetModel(ISheet sheet)
        {
            _name = sheet.Name;
            _sheetPluginID = sheet.Plugin.ID;
            _sheetGuid = sheet.SheetGuid;
        }

        public ISheet CreateSheet(IWorkspace workspace, bool fromTemplate)
        { 
            // Returns null when the plugin ID is no longer registered, so callers must handle a
            // missing sheet.
            ISheet sheet = CreateSheetInternal(workspace);
            // A sheet made from a template gets its own GUID, so several sheets from one template
            // never share an identity; a restored sheet keeps the saved one.
            if (sheet != null && !fromTemplate)
            {
                sheet.SheetGuid = _sheetGuid;
            }
            return sheet;
        }

        protected virtual ISheet CreateSheetInternal(IWorkspace workspace)
        {
            ISheetPlugin plugin = workspace.Application.SheetPlugins.FindSheet(_sheetPluginID);
            if(plugin != null)
            {
                return plugin.CreateSheet(workspace, Name, null);
            }

            return null;
        }


        public string PluginID { get { return _sheetPluginID; } }

        public virtual void SetBaseTemplateID(Guid guid)
        {

        }

        public virtual void RestoreSheet(ISheet sheet, bool fuzzyMatching, bool applyOnlyLayout, bool restoreNames)
        {
            // Overrides should call this so that a model saved without a GUID gets one before it
            // is matched against live sheets.
            if (_sheetGuid == Guid.Empty)
            {
                _sheetGuid = Guid.NewGuid();        // Format has not yet assigned a GUID - caveat for old versions of software that didn't use GUIDs for sheets
            }
        }

        public virtual string Name
        {
            get { return _name; }
        }

        /// <summary>
        ///This is a unique GUID given to the sheet created in the workspace and is what allows us to 
        ///track whether or not a particular sheet model that is saved in the Workspace/Tempalte 
        ///model (doesn't matter) can be removed from the Workspace/Template or whether a matching
        ///worksheet is still online (represents a disk or realtime sheet that can be modified)
        ///and doesn't need to be removed.
        /// </summary>
        public virtual Guid SheetGuid
        {
            get
            {
                return _sheetGuid;
            }

            set
            {
                _sheetGuid = value;
            } 
        }


        /// <summary>
        /// The base model matches no signal types; subclasses supply a real ratio.
        /// </summary>
        public virtual double MatchesRatio(IEnumerable<SignalType> types)
        {
            return 0.0;
        }
    }
}
