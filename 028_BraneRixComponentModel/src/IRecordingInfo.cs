/*
 * Describes one recording: its times, type and study labels, subject, technician and device info,
 * aliases, offsets, time-zone settings, media flags, status and several numeric values.
 * InfoChanged is a plain event with no details. Save and Load move the data to and from an IData
 * source, and Clone returns another IRecordingInfo.
 */
using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines device, subject and mode anf file name information about an IRecording.
    /// </summary>
    public interface IRecordingInfo
    {
        event EventHandler InfoChanged;

        /// <summary>
        /// All three recording times are nullable, so each may hold no value; only RecordingStop
        /// has a setter.
        /// </summary>
        DateTime? RecordingStart { get; }

        DateTime? RecordingStop { get; set; }

        TimeSpan? RecordingDuration { get; }

        DateTime? LastReadDate { get; set; }
        
        string Type { get; set; }

        string StudyType { get; set; }
        
        /// <summary>
        /// OpenCount is a settable int, kept next to the nullable LastReadDate.
        /// </summary>
        int OpenCount { get; set; }

        string InterpretationNotes { get; set; }

        string RecID { get; set; }

        /// <summary>
        /// RecHash is a read-only long beside the settable RecID string.
        /// </summary>
        long RecHash { get; }
        
        string RecordingTags { get; set; }

        ISubjectInfo SubjectInfo { get; set; }

        ITechnicianInfo TechnicianInfo { get; set; }

        IDeviceInfo DeviceInfo { get; set; }

        /// <summary>
        /// NeedsSaving is read-only, so callers only query it.
        /// </summary>
        bool NeedsSaving { get; }

        Alias [] Aliases { get; set; }

        OffsetEntry [] Offsets { get; set; }

        void Save(IData data);

        void Load(IData data);
        
        IRecordingInfo Clone();
        
        /// <summary>
        /// The time zone is a plain string, and daylight-saving adjustment is a separate flag.
        /// </summary>
        string RecordingTimeZone { get; set; }

        bool AdjustDaylightSavings { get; set; }

        RecordingLocation Location { get; }

        bool HasAudio { get; set; }

        bool HasVideo { get; set; }

        /// <summary>
        /// IsFolderBased and Location have no setter, unlike most members here.
        /// </summary>
        bool IsFolderBased { get; }

        RecordingStatus Status  { get; set; }

        object Tag { get; set; }

        void UpdateStartAndStopTimes ();

        //Part of the Upright Position workaround for premature U1/U2 detection.
        //See comment on UPRIGHT_UNCERTAIN in CommonStrings.UserPositions.
        bool IncludeUprightPosition { get; set; }

        /// <summary>
        /// AHI, AI, HI, ODI, LMI, PLMI and SignalQuality are settable doubles.
        /// </summary>
        double AHI { get; set; }
        double AI { get; set; }
        double HI { get; set; }
        double ODI { get; set; }
        double LMI { get; set; }
        double PLMI { get; set; }
        double SignalQuality { get; set; }    

    }
}
