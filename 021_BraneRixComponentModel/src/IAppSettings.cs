using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Get and set global settings through this interface.
    /// The settings are stored in an automatically generated
    /// file named BraneRix.config, located in the users local
    /// application data directory.
    /// </summary>
    public interface IAppSettings
    {
        /// <summary>
        /// BeginUpdate and EndUpdate bracket batches of changes.
        /// </summary>
        event EventHandler SettingsChanged;

        /// <summary>
        /// Each getter returns defaultValue when the property is not stored.
        /// </summary>
        int GetIntValue(string propertyName, int defaultValue);
        double GetDoubleValue(string propertyName, double defaultValue);
        bool GetBoolValue(string propertyName, bool defaultValue);
        string GetStringValue(string propertyName, string defaultValue);

        void SetIntValue(string propertyName, int value);
        void SetDoubleValue(string propertyName, double value);
        void SetBoolValue(string propertyName, bool value);
        void SetStringValue(string propertyName, string value);

        /// <summary>
        /// Accepts any object for a property.
        /// </summary>
        void SetValue(string propertyName, object value);

        void RemoveValue(string name);

        /// <summary>
        /// SaveSettings writes to the config file and RestoreSettings reloads it.
        /// </summary>
        void SaveSettings();
        void RestoreSettings();

        void BeginUpdate();
        void EndUpdate();

        string UserName { get; set; }
        string UserEmail { get; set; }
        string UserInitials { get; set; }
        string CompanyName { get; set; }
        string CompanyAddress { get; set; }

        DateTime LastLibraryScanTime { get; set; }
        string ScannedFolderNames { get; set; }
        string DownloadFolder { get; set; }

        string CompanyWebSite { get; set; }
        string CompanyEmail { get; set; }
        string CompanyLogo { get; set; }

        // Used by the Overview sheet
        bool DrawNoteMarkers { get; set; }
        /// <summary>
        /// Mains frequency in hertz used for filtering.
        /// </summary>
        int PowerLineFrequency { get; set; }

        bool HideLibraryContent { get; set; }
        bool UpdateLibrarySearchOnReturn { get; set; }
        int ActiveLibraryColumn { get; set; }
        bool LibrarySortAscending { get; set; }

        StudyTypeAndDefaults[] StudyTypes { get; set; }
        DataLocation[] DataLocations { get; set; }
        DataDescription[] Powerbands { get; set; }

        FilterPreference[] FilterPresets { get; set; }

        /// <summary>
        /// If true, then only actual imported signals, supelemtned with unwrtitten
        /// audio, synch and video streams wil be considered when calculating a recording's 
        /// period. The default behavior is to look at all types of signals, including 
        /// the reserved range of signals.
        /// </summary>
        bool RecordingPeriodIsDefinedBySignalsOnly { get; set; }
        bool ApplyAliasingAutomatically { get; set; }

        /// <summary>
        /// Plugins named here are left out when loading.
        /// </summary>
        string PluginExcludes { get; set; }

        /// <summary>
        /// Thresholds at which pulse and saturation values raise warnings.
        /// </summary>
        int PulseLowWarnValue { get; set; }
        int PulseHighWarnValue { get; set; }
        int SaturationLowWarnValue { get; set; }

        int DefaultRecordingPlaybackOption { get; set; }
    }
}
