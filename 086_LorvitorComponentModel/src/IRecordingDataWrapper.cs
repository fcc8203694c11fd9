using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for accessing recording information such as RecordingInfo, SubjectInfo, etc.
    /// </summary>
    public interface IRecordingDataWrapper : IDisposable
    {
        #region RecordingInfo

        /// <summary>
        /// Saves all properties of the RecordingInfo, including SubjectInfo, DeviceInfo and TechnicianInfo
        /// </summary>
        /// <param name="info">The RecordingInfo object to save the properties into</param>
        void SaveAllProperties(IRecordingInfo info);

        /// <summary>
        /// Saves the recording info.
        /// </summary>
        /// <param name="info">The recording info.</param>
        void SaveRecordingInfo(IRecordingInfo info);

        /// <summary>
        /// Gets the recording info.
        /// </summary>
        /// <param name="storage">Recording storage.</param>
        /// <returns>The recording info.</returns>
        IRecordingInfo GetRecordingInfo(IRecordingStorage storage);

        #endregion RecordingInfo

        #region SubjectInfo

        /// <summary>
        /// Saves the subject info.
        /// </summary>
        /// <param name="subjectInfo">The subject info.</param>
        void SaveSubjectInfo(ISubjectInfo subjectInfo);

        /// <summary>
        /// Gets the subject info.
        /// </summary>
        /// <returns>The subject info.</returns>
        ISubjectInfo GetSubjectInfo();

        #endregion SubjectInfo

        #region DeviceInfo

        /// <summary>
        /// Saves the device info.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        void SaveDeviceInfo(IDeviceInfo deviceInfo);

        /// <summary>
        /// Gets the device info.
        /// </summary>
        /// <returns>The device info.</returns>
        IDeviceInfo GetDeviceInfo();

        #endregion DeviceInfo

        #region Technician Info

        /// <summary>
        /// Saves the technician info.
        /// </summary>
        /// <param name="technicianInfo">The technician info.</param>
        void SaveTechnicianInfo(ITechnicianInfo technicianInfo);

        /// <summary>
        /// Gets the technician info.
        /// </summary>
        /// <returns>The technician info.</returns>
        ITechnicianInfo GetTechnicianInfo();

        #endregion Technician Info

        #region Recording Types

        /// <summary>
        /// Saves the recording type.
        /// </summary>
        /// <param name="type">The type.</param>
        void SaveRecordingType(RecordingType type);

        /// <summary>
        /// Gets the recording type.
        /// </summary>
        /// <returns></returns>
        RecordingType GetRecordingType();
        
        /// <summary>
        /// Save devices info to database that are connected to a recording
        /// </summary>
        /// <param name="deviceInfos">The device infos.</param>
        void SaveDevicesInformation(IEnumerable<DeviceInformation> deviceInfos);

        /// <summary>
        /// Get all the DeviceInformation related to this recording
        /// </summary>
        /// <returns>A list of DeviceInformations</returns>
        IEnumerable<DeviceInformation> GetDeviceInfos();

        /// <summary>
        /// Saves the single body source period info.
        /// </summary>
        /// <param name="singleBodySourcePeriodInfos">The single body source period infos.</param>
        void SaveSingleBodySourcePeriodInfo(IEnumerable<SingleBodySourcePeriodInfo> singleBodySourcePeriodInfos);

        /// <summary>
        /// Gets the single body source period infos.
        /// </summary>
        /// <returns></returns>
        IEnumerable<SingleBodySourcePeriodInfo> GetSingleBodySourcePeriodInfos();

        #endregion Recording Types

        #region Workspace

        /// <summary>
        /// True if a saved workspace layout is stored for this recording.
        /// </summary>
        bool ContainsSavedWorkspace();

        /// <summary>
        /// True if a temporary workspace layout is stored.
        /// </summary>
        bool TempContainsSavedWorkspace();

        /// <summary>
        /// Stores the layout bytes; saveToTemp chooses the temporary slot instead of the saved one.
        /// </summary>
        Task SaveWorkspaceLayoutBlob(byte[] bytes, bool saveToTemp);

        /// <summary>
        /// Reads the saved layout bytes.
        /// </summary>
        Task<byte[]> GetWorkspaceLayoutBytes();

        /// <summary>
        /// Reads the temporary layout bytes.
        /// </summary>
        Task<byte[]> GetTempWorkspaceLayoutBytes();

        /// <summary>
        /// Removes the temporary layout so only the saved one is left.
        /// </summary>
        Task DeleteTempWorkspaceLayout();

        /// <summary>
        /// Clears the temporary scorings.
        /// </summary>
        Task ClearTemporaryScoring();

        #endregion Workspace

        /// <summary>
        /// Returns a IScoringWriter to be used for saving scoring items in the recording.
        /// </summary>
        IScoringWriter ScoringWriter { get; }

        /// <summary>
        /// Returns a IWorkspaceProperties object containing information on the serialized WPF object.
        /// </summary>
        IWorkspaceProperties WorkspaceProperties { get; }

        /// <summary>
        /// Creates a backup of the recording database to the specified destination
        /// </summary>
        /// <param name="destination">Destination.</param>
        void BackupDatabase(string destination);

        /// <summary>
        /// Returns the lock that is active on this recording.
        /// </summary>
        RecordingLock GetActiveLock();

        /// <summary>
        /// Clears the active recording lock if present
        /// </summary>
        void ClearLocks();

        /// <summary>
        /// Sticky notes stored with the recording, read, set or removed one at a time.
        /// </summary>
        IEnumerable<StickyNote> GetStickyNotes();
        void SetStickyNote(StickyNote note);
        void RemoveStickyNote(StickyNote note);
    }
}
