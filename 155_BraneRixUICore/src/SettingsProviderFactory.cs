using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.SettingsProviders;
using Lorvitor.LocalSettingsProviders;
using Lorvitor.LocalSettingsProviders.Models;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Hands the application's managers their settings providers (Application, DeviceManager). Settings
    /// live in the user database (local) over the shared one (global, null in admin mode); with a cloud
    /// connection, recording types, device profiles and analysis protocols come from the cloud store.
    /// Written from its callers with the providers they ask for. Workspace layouts are kept here over the same
    /// databases, since WorkspaceLayoutManager saves and deletes them.
    /// </summary>
    public class SettingsProviderFactory
    {
        private readonly IData _localData;
        private readonly IData _globalData;
        private readonly ICloudSettingsProvider _cloud;

        public SettingsProviderFactory(IData localData, IData globalData, ICloudSettingsProvider cloudSettingsProvider)
        {
            _localData = localData;
            _globalData = globalData;
            _cloud = cloudSettingsProvider;
        }

        public IAnalysisProtocolSettingsProvider AnalysisProtocolSettingsProvider =>
            _cloud != null ? new Lorvitor.ComponentModel.Cloud.AnalysisProtocolCloudSettingsProvider(_cloud)
                           : (IAnalysisProtocolSettingsProvider)new AnalysisProtocolLocalSettingsProvider(_localData, _globalData);

        public IRecordingTypeSettingsProvider RecordingTypeSettingsProvider =>
            _cloud != null ? new Lorvitor.ComponentModel.Cloud.RecordingTypeCloudProvider(_cloud)
                           : (IRecordingTypeSettingsProvider)new RecordingTypeDataProvider(_localData, _globalData);

        public IDeviceProfileProvider DeviceProfileProvider =>
            _cloud != null ? new Lorvitor.ComponentModel.Cloud.DeviceProfileCloudProvider(_cloud)
                           : (IDeviceProfileProvider)new DeviceProfileLocalSettingsProvider(_localData, _globalData);

        public IFilterPreferencesSettingsProvider FilterPreferencesSettingsProvider => new FilterPreferencesLocalSettingsProvider(_localData, _globalData);

        public IBioCalSettingsProvider BioCalSettingsProvider => new BioCalLocalSettingsProvider(_localData, _globalData);

        public IMappingsProvider MappingsProvider => new MappingsLocalSettingsProvider(_localData, _globalData);

        /// <summary>Rooms and devices are shared by all users: the shared database, or the only one in admin mode.</summary>
        public IRoomAndDeviceSettingsProvider RoomAndDeviceProvider => new RoomAndDeviceLocalSettingsProvider(_globalData ?? _localData);

        /// <summary>Video recording profiles: the .prx files of the video profile folder.</summary>
        public IMediaProfileProvider MediaProfileProvider => new MediaProfileLocalSettingsProvider(PathInfo.VideoProfilePath);

        /// <summary>Report templates: files in the user's and the shared report folders (Application sets them per language).</summary>
        public IReportTemplateSettingsProvider ReportTemplateSettingsProvider => new ReportFolderSettingsProvider(PathInfo.UserReportsPath, PathInfo.AllUsersReportsPath);

        public ISnippetSettingsProvider SnippetTemplateSettingsProvider => new SnippetFolderSettingsProvider(PathInfo.UserReportsSnippetsPath, PathInfo.AllUsersReportsSnippetPath);

        public ISensorSettingsProvider SensorSettingsProvider => new SensorDataProvider(_localData, _globalData);

        public IParameterSettingsProvider ParameterSettingsProvider => new ParameterDataProvider(_localData, _globalData);

        public IWorkspaceLayoutSettingsProvider WorkspaceLayoutSettingsProvider => new WorkspaceLayoutDataProvider(_localData, _globalData);

        /// <summary>Shared rows first, then the user's own that no shared row of the same key hides; shared ones are read-only for the user.</summary>
        private static List<T> Merge<T>(IEnumerable<T> global, IEnumerable<T> local, Func<T, object> key)
        {
            var list = global.ToList();
            list.AddRange(local.Where(l => !list.Any(g => Equals(key(g), key(l)))));
            return list;
        }

        private class RecordingTypeDataProvider : IRecordingTypeSettingsProvider
        {
            private readonly IData _local, _global;
            public RecordingTypeDataProvider(IData local, IData global) { _local = local; _global = global; }

            public IEnumerable<RecordingType> GetRecordingTypes()
            {
                var global = RecordingTypeLocalSettingsProvider.GetRecordingTypesFromExternal(_global);
                foreach (var type in global) type.Global = true;
                return Merge(global, RecordingTypeLocalSettingsProvider.GetRecordingTypesFromExternal(_local), t => t.Id);
            }

            public void SaveRecordingType(RecordingType recordingType)
            {
                RecordingTypeLocalSettingsProvider.DeleteRecordingTypeFromExternal(_local, recordingType.Id);
                RecordingTypeLocalSettingsProvider.SaveRecordingTypesToExternal(_local, new[] { recordingType });
            }

            public void DeleteRecordingType(Guid recordingTypeId) => RecordingTypeLocalSettingsProvider.DeleteRecordingTypeFromExternal(_local, recordingTypeId);
        }

        private class SensorDataProvider : ISensorSettingsProvider
        {
            private readonly IData _local, _global;
            public SensorDataProvider(IData local, IData global) { _local = local; _global = global; }

            public IList<ISensor> Load() => Merge(SensorsLocalSettingsProvider.GetSensorsFromExternal(_global),
                                                  SensorsLocalSettingsProvider.GetSensorsFromExternal(_local), s => s.Name);

            public void Save(IList<ISensor> toAdd, IList<ISensor> toRemove)
            {
                foreach (var sensor in toRemove.OfType<Sensor>()) _local.Delete(sensor);
                SensorsLocalSettingsProvider.SaveSensorsToExternal(_local, toAdd);
            }
        }

        private class ParameterDataProvider : IParameterSettingsProvider
        {
            private readonly IData _local, _global;
            public ParameterDataProvider(IData local, IData global) { _local = local; _global = global; }

            public IList<ParameterDescription> GetParameters()
            {
                var global = ParameterLocalSettingsProvider.GetParametersFromExternal(_global);
                foreach (var parameter in global) parameter.IsReadOnly = true;
                return Merge(global, ParameterLocalSettingsProvider.GetParametersFromExternal(_local), p => p.Name);
            }

            /// <summary>The saved parameter replaces the one it updates (if any) in the user database.</summary>
            public ParameterDescription Save(ParameterDescription parameter, ParameterDescription toUpdate)
            {
                if (toUpdate != null) Delete(toUpdate);
                ParameterLocalSettingsProvider.SaveParametersToExternal(_local, new[] { parameter });
                return parameter;
            }

            public void Delete(ParameterDescription parameter) => _local.Delete(new ParameterDescriptionDb(parameter));
        }
    
        /// <summary>
        /// Shared layouts first, then the user's own; saving and deleting touch the user database only. The sheet
        /// infos and links are not kept: WorkspacePerspectiveDb has no fields for them (the blob holds the sheets).
        /// </summary>
        private class WorkspaceLayoutDataProvider : IWorkspaceLayoutSettingsProvider
        {
            private readonly IData _local, _global;
            public WorkspaceLayoutDataProvider(IData local, IData global) { _local = local; _global = global; }

            private static IEnumerable<WorkspacePerspectiveDb> Read(IData data) =>
                data == null ? Enumerable.Empty<WorkspacePerspectiveDb>() : data.All<WorkspacePerspectiveDb>().ConvertTo<WorkspacePerspectiveDb>();

            public List<WorkspacePerspective> GetPerspectives() =>
                Merge(Read(_global), Read(_local), p => p.ID).Cast<WorkspacePerspective>().ToList();

            public void SavePerspective(Guid workspaceGuid, string label, IEnumerable<Tuple<Guid, string>> sheetInfos, byte[] sheetsBlob,
                                        IEnumerable<ISheetLink> links)
            {
                DeletePerspective(workspaceGuid);
                _local.Write(new[] { new WorkspacePerspectiveDb(workspaceGuid, label, sheetsBlob) });
            }

            public void DeletePerspective(Guid id) => _local.Delete<WorkspacePerspectiveDb>("Guid = @guid", id.ToString());

            public object GetSheetModels(WorkspacePerspective perspective) => (perspective as WorkspacePerspectiveDb)?.SheetsBlob;
        }
    }
}
