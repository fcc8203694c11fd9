using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using log4net;

namespace BraneRix.UI.Core
{/// <summary>
    /// Contains state information about a workspace so that it may
    /// be saved and restored later.  This is the modern implementation
    /// which uses serialized <see cref="SheetModel"/> objects.
    /// </summary>
    [Serializable()]
    public class WorkspaceModel
    {
        #region Fields

        /// <summary>
        /// A static instance of the logger
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof(WorkspaceModel));


        private string[] _analysisProtocols;
        private RecordingPeriod[] _periods;
        private List<SheetModel> _sheets;
        private int _fileVersion;
        private string _activeSheetName;
        private TimeSpan _epochSize;
        private RecordingPeriod _activePeriod;
        private DateTime _synchTime;

        private Guid _workspacePerspectiveId;
        private Dictionary<int, string> _overviewSpectrogramSignalLabels;
        private Dictionary<int, string> _overviewSpectrogramColorMapLabels;

        #endregion


        #region ctor(s)
        /// <summary>
        /// Creates a new instance of the workspace model, which is used in conjunction with the static 
        ///     trace viewer instance to save/restore user preferences.
        /// </summary>
        public WorkspaceModel()
        {
            _synchTime = new DateTime();
            _activeSheetName = string.Empty;
            _fileVersion = 1;
            _sheets = new List<SheetModel>();
        }

        public WorkspaceModel(IWorkspace source)
            : this()
        {
            _workspacePerspectiveId = source.WorkspacePerspectiveId;
            if (source.ActiveSheet != null)
            {
                _activeSheetName = source.ActiveSheet.Name;
            }
            _synchTime = source.SyncTime;

            foreach (var sheet in source.Sheets.ToList().OrderBy(x => x.ViewIndex))
            {
                //we only work with certain sheets
                if (sheet.Plugin.Category == SheetCategory.Data ||
                    sheet.Plugin.Category == SheetCategory.WorkspaceGlobal ||
                    sheet.Plugin.Category == SheetCategory.CustomSheet)
                {
                    var model = sheet.GetModel();
                    if (model != null) _sheets.Add(model);
                }
            }
            _epochSize = source.EpochSize;
            _periods = source.Periods.FixedPeriods ?? new RecordingPeriod[0];
            _activePeriod = source.Periods.Active.Clone();
            _overviewSpectrogramSignalLabels = source.GetExtraProperty<Dictionary<int, string>>("overview_spectrogram_signal_labels");
            _overviewSpectrogramColorMapLabels = source.GetExtraProperty<Dictionary<int, string>>("overview_spectrogram_colormap_labels");

        }
        #endregion

        #region Methods
        /// <summary>
        /// Attempts to restore contents of the workspace model to the workspace specified
        /// </summary>
        /// <param name="workspace">The workspace to be updated</param>
        public void Restore(IWorkspace workspace)
        {
            workspace.SetWorkspacePerspective(_workspacePerspectiveId, false);

            List<RecordingPeriod> validPeriods = new List<RecordingPeriod>();
            if (_periods != null && _periods.Length > 0)
            {
                validPeriods.AddRange(_periods.Where(per => per.Duration > TimeSpan.Zero));
                workspace.Periods.FixedPeriods = validPeriods.ToArray();
            }
            if (_activePeriod != null && !_activePeriod.IsEmpty) //also restore selection period
            {
                workspace.Periods.SetActivePeriod(_activePeriod);
            }
            if (_synchTime != new DateTime()) //will not work if it is default(DateTime)
            {
                workspace.SetSyncTime(null, _synchTime);
            }

            workspace.ActionManager.SuspendRecording();

            foreach (var sm in Sheets)
            {
                var sheet = workspace.Sheets[sm.SheetGuid];
                //just in case the SheetGuid is somehow unset
                if (sheet != null && sheet.Name != sm.Name)
                    sheet = workspace.Sheets[sm.Name];
                if (sheet != null)
                {
                    try
                    {
                        // the whole sheet (not its layout only), with its saved name
                        sm.RestoreSheet(sheet, true, false, true);
                    }
                    catch
                    {
                        //if this failed probably something major changed in the InternalState of the ContentControl
                        //in this sheet. In this case we gracefully exit.
                        //there is no warnings, since in the case we didnt initialize by user.
                        workspace.Sheets.Close(sheet);
                    }
                }
            }

            if (_analysisProtocols != null)
            {
                //deferred loading
                workspace.ExtraProperties.Add("legacy_analysis_protocols_xml", _analysisProtocols);
            }

            if (EpochSize.TotalSeconds >= 2 && EpochSize.TotalSeconds <= 60)
                workspace.EpochSize = EpochSize;
            
            if (_overviewSpectrogramSignalLabels != null && _overviewSpectrogramSignalLabels.Any())
                workspace.ExtraProperties["overview_spectrogram_signal_labels"] = new Dictionary<int, string>(_overviewSpectrogramSignalLabels);
            if (_overviewSpectrogramColorMapLabels != null && _overviewSpectrogramColorMapLabels.Any())
                workspace.ExtraProperties["overview_spectrogram_colormap_labels"] = new Dictionary<int, string>(_overviewSpectrogramColorMapLabels);
            
            workspace.ActionManager.ResumeRecording();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets the collection of sheets to be cached
        /// </summary>
        public List<SheetModel> Sheets
        {
            get
            {
                return _sheets;
            }
            set
            {
                _sheets = value;
            }
        }

        public List<SheetLinkModel> SheetLinks { get; set; }

        public int Version
        {
            get
            {
                return _fileVersion;
            }
            set
            {
                _fileVersion = value;
            }
        }
        /// <summary>
        /// Gets or sets the name of the active sheet, if any.
        /// </summary>
        public string ActiveSheetName
        {
            get
            {
                return _activeSheetName;
            }
            set
            {
                _activeSheetName = value;
            }
        }

        /// <summary>
        /// Gets or sets the current epoch size (shared across all sheets)
        /// </summary>
        public TimeSpan EpochSize
        {
            get
            {
                return _epochSize;
            }
            set
            {
                _epochSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the user-specified analysis protocols
        /// </summary>
        public string[] AnalysisProtocols
        {
            get { return _analysisProtocols; }
            set { _analysisProtocols = value; }
        }

        #endregion
        #region Static Methods


        /// <summary>
        /// Determines if the storage contains previously saved workspace data.
        /// </summary>
        /// <param name="storage">The storage to be checked.</param>
        /// <returns><see langword="true"/> if the workspace contains stored data, and
        /// <see langword="false"/> otherwise.</returns>
        public static bool ContainsSavedData(IData storage)
        {
            return storage.Count<WorkspaceBlob>() > 0;
        }

        /// <summary>
        /// Removes all saved workspace data from the specified storage.
        /// </summary>
        /// <param name="storage">The storage to be cleared.</param>
        public static void RemoveSavedData(IData storage)
        {
            storage.DeleteAll<WorkspaceBlob>();
        }

        #region Serialization logic

        /// <summary>
        /// Serializes this workspace to a byte array using binary serialization (formatter.Serialize).
        /// </summary>
        public byte[] GetBinarySerializedData()
        {
            MemoryStream ms = new MemoryStream();
            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                     new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter()
                     {
                         AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple,
                     };
                bf.Serialize(ms, this);
                return ms.ToArray();
            }
            finally
            {
                ms.Flush();
                ms.Close();
            }
        }

        /// <summary>
        /// Given an <see cref="IData"/> containing data, deserializes an instance of 
        /// <see cref="WorkspaceModel"/> that contains the data.
        /// </summary>
        /// <param name="data"><see cref="IData"/> containing serialized data,
        /// or an empty <see cref="IData"/>.</param>
        /// <returns><see cref="WorkspaceModel"/>.</returns>
        public static WorkspaceModel Load(IData data, string filePath, ISheetPlugin[] sheets)
        {
            var wsModel = data.All<WorkspaceBlob>().ConvertTo<WorkspaceBlob>().FirstOrDefault();
            return Load(wsModel?.Data, filePath, sheets);
        }

        /// <summary>
        /// Creates a new instance of workspace model from a binary formatted source, or a file
        /// </summary>
        /// <param name="binaryData">The serialized workspace, if any</param>
        /// <param name="filePath">The file used when no binary data is given</param>
        /// <param name="sheetPlugins">The sheet plugins whose assemblies may hold serialized types</param>
        /// <returns>The loaded workspace model, or null if none could be loaded</returns>
        public static WorkspaceModel Load(byte[] binaryData, string filePath, ISheetPlugin[] sheetPlugins)
        {
            System.IO.Stream stream = null;
            WorkspaceModel retVal = null;
            try
            {
                if (binaryData != null && binaryData.Length > 0)
                {
                    stream = new MemoryStream(binaryData);
                }
                else if (filePath != null && System.IO.File.Exists(filePath))
                {
                    stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                }

                if (stream != null)
                {
                    var formatter =  new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter()
                    {
                        AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple
                    };

                    var binder = new SerializationFallbackBinder();

                    //all known sheets
                    binder.AddAssembly(System.Reflection.Assembly.GetExecutingAssembly());
                    binder.AddAssembly(typeof(PropertyBag).Assembly); //Lorvitor.ComponentModel
                    binder.AddAssembly(typeof(SheetModel).Assembly); //Lorvitor.ApplicationModel

                    foreach (var plugin in sheetPlugins)
                    {
                        try
                        {
                            if (plugin.SheetType != null)
                                binder.AddAssembly(plugin.SheetType.Assembly);
                        }
                        catch
                        {
                            //don't allow the whole business to fail because
                            //of a bad plugin
                        }
                    }

                    formatter.Binder = binder;
                    
                    retVal = formatter.UnsafeDeserialize(stream, null) as WorkspaceModel;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error when loading workspace model", ex);
                //fail, return null
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets or sets a date time to be stored when workspace is saved
        /// </summary>
        public DateTime SynchTime
        {
            get
            {
                return _synchTime;
            }
            set
            {
                _synchTime = value;
            }
        }

        public Guid WorkspacePerspectiveId
        {
            get { return _workspacePerspectiveId; }
            set { _workspacePerspectiveId = value; }
        }

        #endregion
        #endregion
    }
}
