/*
 * Caches workspace perspectives read from a settings provider, and saves, deletes and restores
 * them. GetPerspectives asks the provider only when the cache is empty, and each save or delete
 * clears the cache so the next read reloads it. Initialize must supply the sheet plugins before
 * sheets are restored, since LoadSheetModelsForWorkspace uses them. A restore creates each sheet
 * from its stored model, adds it to the workspace, then points sheet links from base-sheet IDs to
 * the new sheets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.ApplicationModel
{
	public class WorkspaceLayoutManager
	{
	    #region Fields

        private static ILog _logger = LogManager.GetLogger(typeof(WorkspaceLayoutManager));
	    private ISheetPlugins _plugins;
	    private readonly IWorkspaceLayoutSettingsProvider _settingsProvider;
        /// <summary>
        /// An empty list means not loaded or invalidated. An empty provider result therefore looks
        /// the same and is fetched again on each read.
        /// </summary>
        private List<WorkspacePerspective> _perspectives = new List<WorkspacePerspective>();
        private readonly object _syncObj = new object();


        #endregion Fields

        #region Constructors

        public WorkspaceLayoutManager(IWorkspaceLayoutSettingsProvider settingsProvider)
        {
            _settingsProvider = settingsProvider;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Replaces the plugin set and drops any cached perspectives.
        /// </summary>
        public void Initialize(ISheetPlugins plugins)
        {
            _plugins = plugins;
            _perspectives = new List<WorkspacePerspective>();
        }

        /// <summary>
        /// Get the WorkspaceLayouts, sorted by label
        /// </summary>
        public WorkspacePerspective[] GetPerspectives()
        {
            //local cache only loaded once per viewing session (don't want local changes to be reloaded).
            if (!_perspectives.Any())
            {
                lock (_syncObj)
                {
                    _perspectives = _settingsProvider.GetPerspectives();
                }
            }

            // Returns a new array sorted by label; reordering it leaves the cache order unchanged.
            return _perspectives.OrderBy(x => x.Label).ToArray();
        }

        public void Save(Guid workspaceId, ISheets sheets)
        {
            // Monitor is reentrant, so the nested Get and Save calls made while holding it do not
            // block this thread.
            System.Threading.Monitor.Enter(_syncObj);
            try
            { 
                // Looks up the existing label; an unknown ID throws, and the exception is logged
                // and rethrown.
                var persp = Get(workspaceId);
                if(persp != null)
                {
                    Save(workspaceId, persp.Label, sheets);
                }
                else
                {
                    throw new Exception(string.Format("Could not find workspace layout with Id {0}",workspaceId));
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Error saving workspace perspective", ex);
                throw;
            }
            finally
            {
                // The cache is cleared whether or not the save succeeded.
                _perspectives.Clear();
                System.Threading.Monitor.Exit(_syncObj);
            }

        }

        public void Save(Guid workspaceId, string label, ISheets sheets)
        {
            System.Threading.Monitor.Enter(_syncObj);
            try
            { 
                // The sheets are serialized into one blob. The provider also receives each signal
                // sheet's base sheet ID and name, plus the model's sheet links.
                var model = new WorkspaceSheetsModel(sheets);
                
                var blob = model.Save();
                _settingsProvider.SavePerspective(workspaceId, label, 
                    sheets.OfType<ISignalSheet>().Select(a => new Tuple<Guid, String>(a.BasedOnSheet, a.Name)),
                    blob, model.SheetLinks);
            }
            catch (Exception ex)
            {
                _logger.Error("Error saving workspace perspective", ex);
                throw;
            }
            finally
            {
                _perspectives.Clear();
                System.Threading.Monitor.Exit(_syncObj);
            }

            
        }

        public void Save(WorkspacePerspective perspective, byte[] sheetsBlob)
        {
            System.Threading.Monitor.Enter(_syncObj);
            try
            {
                // Stores a ready-made blob with an empty sheet list and no links.
                _settingsProvider.SavePerspective(perspective.ID, perspective.Label, new List<Tuple<Guid, String>>(), sheetsBlob, null);
            }
            catch (Exception ex)
            {
                _logger.Error("Error saving workspace perspective to local db", ex);
                throw;
            }
            finally
            {
                _perspectives.Clear();
                System.Threading.Monitor.Exit(_syncObj);
            }
        }

        public void Delete(Guid id)
        {
            lock (_syncObj)
            {
                _settingsProvider.DeletePerspective(id);
                _perspectives.Clear();
            }
        }

        public WorkspacePerspective Get(Guid id)
        {
            // CompareTo returns 0 exactly when the GUIDs are equal; an unknown ID gives null.
            return GetPerspectives().FirstOrDefault(x => x.ID.CompareTo(id) == 0);
        }

        public Boolean Contains(Guid id)
        {
            return GetPerspectives().Any(x => x.ID.CompareTo(id) == 0);
        }

        public void AddLayoutSheetsToWorkspace(Guid id, ISheetPlugin[] plugins, IWorkspace workspace, Boolean restoreNames)
        {
            lock (_syncObj)
            {
                var entry = Get(id);
                var intialSheets = new List<ISignalSheet>();
                foreach (var sheetModel in LoadSheetModelsForWorkspace(entry))
                {
                    // Created before the try so that a failed add or restore can close the sheet
                    // again.
                    var sheet = sheetModel.CreateSheet(workspace, true);
                    try
                    {
                        // SheetGuid is actually a guid to a signal BASE sheet.
                        sheetModel.SetBaseTemplateID(sheetModel.SheetGuid);
                        workspace.Sheets.Add(sheet, false);
                        sheetModel.RestoreSheet(sheet, true, false, restoreNames);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("Error adding sheet", ex);
                        // The sheet is closed, yet the link check below still runs on it.
                        workspace.Sheets.Close(sheet);
                    }
                    if (sheet is ISignalSheet ss && ss.SheetLink != null)
                        intialSheets.Add(ss);
                }

                // A link stored against a base sheet ID is pointed at the new sheet built from
                // that base. For example, a link to base X becomes a link to the new sheet whose
                // BasedOnSheet is X. Only sheets that carry a link are searched as targets, and
                // unmatched links stay unchanged.
                foreach (var sheet in intialSheets)
                {
                    var target = intialSheets.FirstOrDefault(ss => ss.BasedOnSheet.ToString() == sheet.SheetLink.SheetId);
                    if (target != null)
                    {
                        sheet.SheetLink.SheetId = target.SheetGuid.ToString();
                    }
                }
            }
        }

        private List<SheetModel> LoadSheetModelsForWorkspace(WorkspacePerspective ws)
        {
            var list = new List<SheetModel>();

            // A provider result that is not a byte array yields an empty list.
            var sheetModel = _settingsProvider.GetSheetModels(ws) as byte[];
            if (sheetModel != null)
            {
                // Needs the plugins set by Initialize to rebuild the sheet models.
                var model = new WorkspaceSheetsModel(sheetModel, _plugins.Sheets);
                list.AddRange(model.Sheets);
            }
            return list;
        }

        #endregion Methods
    }
}
