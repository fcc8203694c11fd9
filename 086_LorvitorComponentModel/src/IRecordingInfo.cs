using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel.Status;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Metadata of a recording: times, subject, technician, device, indices and status. Nullable
    /// times stay null until they are known.
    /// </summary>
    public interface IRecordingInfo
    {
        // indicate that whole recinfo object changed
        event EventHandler InfoChanged;
        
        /// <summary>
        /// Finds best displayed name.
        /// 1. Use RecID
        /// 2. Use folder name
        /// </summary>
        string DisplayName { get; }
        /// <summary>
        /// Read-only here; set together with the stop time through SetStartAndStopTimes.
        /// </summary>
        DateTime? RecordingStart { get; }
        DateTime? RecordingStop { get; set; }
        /// <summary>
        /// Null when the start or stop time is not known.
        /// </summary>
        TimeSpan? RecordingDuration { get; }
        DateTime? LastReadDate { get; set; }
        DateTime? DownloadDate { get; set; }
        string Type { get; set; }
        string StudyType { get; set; }
        bool UsingRecordingType { get; }
        int OpenCount { get; set; }
        string InterpretationNotes { get; set; }
        string RecID { get; set; }
        string RecordingTags { get; set; }
        ISubjectInfo SubjectInfo { get; set; }
        ITechnicianInfo TechnicianInfo { get; set; }
        IDeviceInfo DeviceInfo { get; set; }
        /// <summary>
        /// True while there are changes not yet saved.
        /// </summary>
        bool NeedsSaving { get; }
        void Save(IData data);
        void Load(IData data);
        /// <summary>
        /// Returns a separate copy of this info.
        /// </summary>
        IRecordingInfo Clone();
        /// <summary>
        /// Gets or sets the recording time zone id.
        /// </summary>
        /// <value>The recording time zone id.</value>
        string RecordingTimeZone { get; set; }

        /// <summary>
        /// If true, apply daylight savings to this recording time
        /// </summary>
        bool AdjustDaylightSavings { get; set; }
        IRecordingStorage Storage { get; }
        bool HasAudio { get; set; }
        bool HasVideo { get; set; }
        bool IsFolderBased { get; }
        RecordingStatus Status { get; set; }

        /// <summary>
        /// This is used to store the analysis results and MMASO present scan meta data, object is used to easy transition to use 1 or more derived classes 
        /// </summary>
        object Tag { get; set; }
        /// <summary>
        /// Sets both times in one call so start and stop are changed together.
        /// </summary>
        void SetStartAndStopTimes(DateTime startTime, DateTime stopTime);

        /// <summary>
        /// Guid of the room the recording belongs to.
        /// </summary>
        Guid RoomId { get; set; }

        RecordingType RecordingType { get; set; }
        IEnumerable<DeviceInformation> Devices { get; }
        /// <summary>
        /// Adds a device to Devices.
        /// </summary>
        void AddDevice(DeviceInformation deviceInformation);
        List<RecordingTemplate> RecordingTemplates { get; set; }
        List<string> MediaProfileNames { get; set; }
        /// <summary>
        /// Summary indices kept with the recording info.
        /// </summary>
        double AHI { get; set; }
        double AI { get; set; }
        double HI { get; set; }
        double ODI { get; set; }
        double LMI { get; set; }
        double PLMI { get; set; }
        double SignalQuality { get; set; }
        /// <summary>
        /// Null when the age cannot be found.
        /// </summary>
        int? SubjectAge { get; }
        bool IsLorvitorFileFormat { get; }

        /// <summary>
        /// Gets or sets the single body source period infos related to this recording. Used to overwrite which
        /// bodysource should be used for a channel in a period.
        /// </summary>
        /// <value>
        /// The single body source info.
        /// </value>
        List<SingleBodySourcePeriodInfo> SingleBodySourceInfo { get; set; }

        /// <summary>
        /// Gets a value indicating whether recording integrity was compromised. For instance if the downloaded recording
        /// was more than 8.6 TB or if device error caused the recording to not deliver data of one signal.
        /// </summary>
        bool RecordingIntegrityCompromised { get; set; }

        /// <summary>
        /// Gets the software version used to record the recording
        /// </summary>
        string SoftwareVersion { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is online
        /// </summary>
        bool IsOnline { get; }
    }
}
