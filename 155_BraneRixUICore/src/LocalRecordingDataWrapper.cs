/*
 * Reads and saves a local recording's details through one IData store. Each Get method builds a
 * new object and loads it from the store. Each Save method writes only when the wrapper is not
 * read-only, and only for the concrete types it knows. Lists and single-row tables are replaced as
 * a whole by deleting all rows and then writing the new ones. Workspace layouts live either in the
 * store or in its Temporary area and are read and written on Task.Run. The scoring writer and the
 * workspace properties are created on first use and reused.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BraneRix.DataEngine;
using BraneRix.DataEngine.Sqlite;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Recording details of a local recording, read from and saved to its own database
    /// (Application.CreateLocalRecordingDataWrapper). A read-only wrapper saves nothing. The
    /// wrapper owns the data and disposes it.
    /// </summary>
    public class LocalRecordingDataWrapper : IRecordingDataWrapper
    {
        private readonly IData _data;
        /// <summary>
        /// Blocks saves to the main store and lock clearing. It does not block temporary layout
        /// saves, temporary layout deletion or temporary scoring clearing.
        /// </summary>
        private readonly bool _isReadOnly;
        private SqliteScoringWriter _scoringWriter;
        private WorkspaceProperties _workspaceProperties;

        public LocalRecordingDataWrapper(IData data, bool isReadOnly)
        {
            _data = data;
            _isReadOnly = isReadOnly;
        }

        public IData Data => _data;

        /// <summary>
        /// The info must not be null because its sub-objects are read directly. Each part applies
        /// its own read-only check.
        /// </summary>
        public void SaveAllProperties(IRecordingInfo info)
        {
            SaveRecordingInfo(info);
            SaveSubjectInfo(info.SubjectInfo);
            SaveDeviceInfo(info.DeviceInfo);
            SaveTechnicianInfo(info.TechnicianInfo);
        }

        public void SaveRecordingInfo(IRecordingInfo info)
        {
            // Only a RecordingInfo instance is saved; any other IRecordingInfo implementation is
            // passed over without error.
            if (!_isReadOnly) (info as RecordingInfo)?.Save(_data);
        }

        public IRecordingInfo GetRecordingInfo(IRecordingStorage storage)
        {
            // Every call builds and loads a fresh object, so changes to one returned instance are
            // not seen by another until they are saved and read again.
            var info = new RecordingInfo(storage);
            info.Load(_data);
            return info;
        }

        public void SaveSubjectInfo(ISubjectInfo subjectInfo)
        {
            if (!_isReadOnly) (subjectInfo as SubjectInfo)?.SaveProperties(_data);
        }

        public ISubjectInfo GetSubjectInfo()
        {
            var info = new SubjectInfo();
            info.LoadProperties(_data);
            return info;
        }

        public void SaveDeviceInfo(IDeviceInfo deviceInfo)
        {
            if (!_isReadOnly) (deviceInfo as DeviceInfo)?.Save(_data);
        }

        public IDeviceInfo GetDeviceInfo()
        {
            var info = new DeviceInfo();
            info.Load(_data);
            return info;
        }

        public void SaveTechnicianInfo(ITechnicianInfo technicianInfo)
        {
            if (!_isReadOnly) (technicianInfo as TechnicianInfo)?.Save(_data);
        }

        public ITechnicianInfo GetTechnicianInfo()
        {
            var info = new TechnicianInfo();
            info.Load(_data);
            return info;
        }

        /// <summary>A recording has one type: saving replaces the stored one.</summary>
        public void SaveRecordingType(RecordingType type)
        {
            // A null type is ignored. Deleting before writing keeps at most one row, which is why
            // GetRecordingType takes the first one.
            if (_isReadOnly || type == null) return;
            _data.DeleteAll<RecordingType>();
            _data.Write(type);
        }

        public RecordingType GetRecordingType()
        {
            // Null when the table does not exist or has no rows.
            return _data.TableExists<RecordingType>()
                ? _data.All<RecordingType>().ConvertTo<RecordingType>().FirstOrDefault()
                : null;
        }

        public void SaveDevicesInformation(IEnumerable<DeviceInformation> deviceInfos)
        {
            if (_isReadOnly) return;
            // The list replaces what was stored, so an empty sequence clears the table.
            _data.DeleteAll<DeviceInformation>();
            foreach (var info in deviceInfos) _data.Write(info);
        }

        public IEnumerable<DeviceInformation> GetDeviceInfos()
        {
            // ToList reads all rows now rather than when the caller enumerates.
            return _data.All<DeviceInformation>().ConvertTo<DeviceInformation>().ToList();
        }

        public void SaveSingleBodySourcePeriodInfo(IEnumerable<SingleBodySourcePeriodInfo> singleBodySourcePeriodInfos)
        {
            if (_isReadOnly) return;
            _data.DeleteAll<SingleBodySourcePeriodInfo>();
            foreach (var info in singleBodySourcePeriodInfos) _data.Write(info);
        }

        public IEnumerable<SingleBodySourcePeriodInfo> GetSingleBodySourcePeriodInfos()
        {
            return _data.All<SingleBodySourcePeriodInfo>().ConvertTo<SingleBodySourcePeriodInfo>().ToList();
        }

        // The saved layout lives in the recording's database, the temporary one in its Temporary area.
        public bool ContainsSavedWorkspace()
        {
            return _data.TableExists<WorkspaceBlob>() && _data.Count<WorkspaceBlob>() > 0;
        }

        public bool TempContainsSavedWorkspace()
        {
            return _data.Temporary.TableExists<WorkspaceBlob>() && _data.Temporary.Count<WorkspaceBlob>() > 0;
        }

        public Task SaveWorkspaceLayoutBlob(byte[] bytes, bool saveToTemp)
        {
            // A read-only wrapper still saves to the temporary area. For example, read-only with
            // saveToTemp false returns a completed task and writes nothing.
            if (_isReadOnly && !saveToTemp) return Task.CompletedTask;
            // The target area is chosen before the background task starts.
            var data = saveToTemp ? _data.Temporary : _data;
            return Task.Run(() =>
            {
                // Delete then write keeps one layout blob per area.
                data.DeleteAll<WorkspaceBlob>();
                data.Write(new WorkspaceBlob(bytes));
            });
        }

        public Task<byte[]> GetWorkspaceLayoutBytes()
        {
            return Task.Run(() => ReadLayout(_data));
        }

        public Task<byte[]> GetTempWorkspaceLayoutBytes()
        {
            return Task.Run(() => ReadLayout(_data.Temporary));
        }

        /// <summary>
        /// Returns the first blob's bytes, or null when the table is missing or empty.
        /// </summary>
        private static byte[] ReadLayout(IData data)
        {
            return data.TableExists<WorkspaceBlob>()
                ? data.All<WorkspaceBlob>().ConvertTo<WorkspaceBlob>().FirstOrDefault()?.Data
                : null;
        }

        public Task DeleteTempWorkspaceLayout()
        {
            return Task.Run(() =>
            {
                // The table check makes deletion a no-op when no temporary layout was ever saved.
                if (_data.Temporary.TableExists<WorkspaceBlob>()) _data.Temporary.DeleteAll<WorkspaceBlob>();
            });
        }

        public Task ClearTemporaryScoring()
        {
            return Task.Run(() => ScoringWriter.ClearTemporary());
        }

        /// <summary>
        /// Created on first use and then reused, so ClearTemporaryScoring and callers share the
        /// same writer.
        /// </summary>
        public IScoringWriter ScoringWriter => _scoringWriter ?? (_scoringWriter = new SqliteScoringWriter(_data));

        /// <summary>The recording's saved scorings, as ScoringWriter stores them.</summary>
        public IScoringReader ScoringReader => new SqliteScoringReader(_data);

        public IWorkspaceProperties WorkspaceProperties => _workspaceProperties ?? (_workspaceProperties = new WorkspaceProperties(_data));

        public void BackupDatabase(string destination)
        {
            _data.BackupDatabase(destination);
        }

        public RecordingLock GetActiveLock()
        {
            return _data.GetActiveLock();
        }

        public void ClearLocks()
        {
            // A read-only wrapper leaves locks in place, although GetActiveLock still reads them.
            if (!_isReadOnly) _data.ClearLocks();
        }

        // A local recording keeps its sticky notes as markers of its scorings (saved through the
        // ScoringWriter); only server recordings store them one at a time.
        public IEnumerable<StickyNote> GetStickyNotes()
        {
            return new List<StickyNote>();
        }

        public void SetStickyNote(StickyNote note)
        {
        }

        public void RemoveStickyNote(StickyNote note)
        {
        }

        public void Dispose()
        {
            // Only the data is disposed; the cached scoring writer and workspace properties hold
            // that same data and must not be used afterwards.
            _data?.Dispose();
        }
    }
}
