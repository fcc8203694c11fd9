/*
 * Keeps the list of sheet templates, built from default templates added in code, system templates
 * from a global data store and user templates from a local one. The two stores are static, so
 * SetDatabases must run before a manager loads. Initialize supplies the sheet plugins needed to
 * turn stored blobs back into templates. Adding, updating and removing write through to the local
 * store, and a store failure reloads the whole list from the stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorvitor.ApplicationModel;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities.Extensions;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.UI.Core
{
    public class TemplateManager : ITemplateManager
    {
        private List<ISheetTemplate> _templates;
        private ICollection<ISheetTemplate> _defaultTemplates;
        /// <summary>
        /// Shared by every instance; while _localData is null, loading yields only the defaults.
        /// </summary>
        private static IData _localData;
        private static IData _globalData;
        private ISheetPlugin[] _plugins;
        private bool _loaded;
        private static ILog _logger = LogManager.GetLogger(typeof(TemplateManager));
        #region ctor
        public TemplateManager()
        {
            _templates = new List<ISheetTemplate>();
            _defaultTemplates = new List<ISheetTemplate>();
        }
        #endregion

        public static void SetDatabases(IData localData, IData globalData)
        {
            _localData = localData;
            _globalData = globalData;
        }
        public void Initialize(ISheetPlugin[] plugins)
        {
            _plugins = plugins;
            Load();
        }

        public void AddDefaultTemplate(ISheetTemplate template)
        {
            _defaultTemplates.Add(template);
        }

        public void AddTemplate(ISheetTemplate template)
        {
            try
            {
                // System templates come from the global store and are not written locally; a
                // template whose description has no blob is kept only in memory.
                if (!template.IsSystem)
                {
                    var newDesc = new TemplateDescription(template);
                    if (newDesc.Blob != null)
                    {
                        // Deleting before writing replaces any stored copy of the same template.
                        _localData.Delete(newDesc);
                        _localData.Write(newDesc);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to add sheet template", ex);
                // Reloading resets the list to what the stores hold, and the template is not added
                // because the exception is rethrown.
                Load();
                throw;
            }
            _templates.Add(template);
        }

        /// <summary>
        /// Only rewrites the stored copy; the in-memory list keeps the same template object.
        /// </summary>
        public void Update(ISheetTemplate template)
        {
            try
            {
                if (!template.IsSystem)
                {
                    var newDesc = new TemplateDescription(template);
                    if (newDesc.Blob != null)
                    {
                        _localData.Delete(newDesc);
                        _localData.Write(newDesc);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error updating sheet template", ex);
                Load();
                throw;
            }

        }

        /// <summary>
        /// Unlike add and update, errors here are logged but not rethrown, and the template leaves
        /// the list even if the store delete failed.
        /// </summary>
        public void Remove(ISheetTemplate template)
        {

            try
            {
                var newDesc = new TemplateDescription(template);
                if (newDesc.Blob != null)
                {
                    _localData.Delete(newDesc);
                }
            }
            catch (Exception ex)
            {
                Load();
                _logger.Error("Error removing a sheet template", ex);
            }
            _templates.Remove(template);
        }

        public ISheetTemplate FindTemplate(Guid id)
        {
            foreach (var t in SheetTemplates)
            {
                if (t.ID == id)
                {
                    return t;
                }
            }
            return null;
        }

        public ISheetTemplate FindTemplate(string name)
        {
            foreach (var t in SheetTemplates)
            {
                // Case-insensitive match on the name; the first template in list order wins.
                if (String.Compare(t.Name, name, true) == 0)
                {
                    return t;
                }
            }
            return null;
        }

        public ISheetTemplate[] SheetTemplates
        {
            get
            {
                // _loaded becomes true only after a load that had a local store, so until then
                // every read reloads.
                if (!_loaded)
                {

                    Load();
                }
                return _templates.ToArray();
            }
        }

        private void Load()
        {
            // Defaults come first, then global templates, then local ones; a later template whose
            // ID is already present replaces the earlier one.
            _templates = _defaultTemplates.ToList();
            if (_templates == null)
            {
                _templates = new List<ISheetTemplate>();
            }
            if (_localData == null)
            {
                return;
            }
            if (_globalData != null)
            {
                var templateDescriptionsA = _globalData.All<TemplateDescription>().ConvertTo<TemplateDescription>();
                ConvertAndAddTemplates(templateDescriptionsA, true);
            }
            var templateDescriptions = _localData.All<TemplateDescription>().ConvertTo<TemplateDescription>();
            ConvertAndAddTemplates(templateDescriptions, false);

            _loaded = true;
        }

        private void ConvertAndAddTemplates(IEnumerable<TemplateDescription> templateDescriptions, bool isSystem)
        {
            foreach (var td in templateDescriptions)
            {
                try
                {
                    // Templates that cannot be deserialized, or that fail Validate, are skipped
                    // but left in the store.
                    var template = TemplateDescription.ToTemplate(_plugins, td.Blob, td.Name);
                    //we cannot deserialize this so we're leaving it around
                    if (template == null)
                    {
                        continue;
                    }
                    if (!template.Validate())
                    {
                        continue;
                    }
                    template.IsSystem = isSystem;
                    _templates.RemoveAll(t => t.ID == template.ID);
                    if (isSystem || Constants.Settings.AdminMode)
                    {
                        if (string.IsNullOrEmpty(template.Name))
                        {
                            // An unnamed system template, or any template in admin mode, takes its
                            // name from a resource keyed by "Name" plus its ID with the dashes
                            // removed, if that resource has content.
                            var name = BraneRix.UI.Core.SheetTemplates.ResourceManager.GetString("Name" + template.ID.ToString().Replace("-", ""));
                            if (name.HasContent())
                            {
                                template.Name = name;
                            }
                        }
                    }
                    if (!Constants.Settings.AdminMode && !isSystem)
                    {
                        if (_templates.Any(x => x.ID.CompareTo(template.ID) == 0))
                        {
                            template.ID = Guid.NewGuid();
                            template.Name += string.Format(" ({0})", Lorvitor.CommonStrings.Strings.User);
                        }
                    }
                    _templates.Add(template);
                }
                catch (Exception ex)
                {
                    // A bad entry is logged with its name and Guid and does not stop the rest from
                    // loading.
                    _logger.Error("Error loading sheet template " + td.Name + "(" + td.Guid + ")", ex);
                }
            }
        }
    }
}
