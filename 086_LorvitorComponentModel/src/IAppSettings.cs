using System;
using Lorvitor.ComponentModel.UI;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Provides way for user to modify and save user specific application settings.
    /// </summary>
    public interface IAppSettings : ICommonAppSettings
    {
        /// <summary>
        /// Occurs when settings are changed by user.
        /// </summary>
        event EventHandler SettingsChanged;

        /// <summary>
        /// Try and retrieve setting from store by name as a <see cref="double"/>?
        /// </summary>
        /// <param name="propertyName">string</param>
        /// <param name="defaultValue">Value to return if the setting doesn't exist in store.</param>
        /// <returns>The setting value as double.</returns>
        double GetDoubleValue(string propertyName, double defaultValue);

        /// <summary>
        /// Try and retrieve setting from store by name as a <see cref="bool"/>?
        /// </summary>
        /// <param name="propertyName">string</param>
        /// <param name="defaultValue">Value to return if the setting doesn't exist in store.</param>
        /// <returns>The setting value as bool.</returns>
        bool GetBoolValue(string propertyName, bool defaultValue);

        /// <summary>
        /// Try and retrieve setting from store by name as a <see cref="string"/>?
        /// </summary>
        /// <param name="propertyName">string</param>
        /// <param name="defaultValue">Value to return if the setting doesn't exist in store.</param>
        /// <returns>The setting value as string.</returns>
        string GetStringValue(string propertyName, string defaultValue);

        /// <summary>
        /// Try and retrieve setting from store by name as a <see cref="Enum"/>?
        /// </summary>
        /// <param name="propertyName">string</param>
        /// <param name="defaultValue">Value to return if the setting doesn't exist in store.</param>
        /// <returns>The setting value as enum.</returns>
        T GetEnumValue<T>(string propertyName, T defaultValue);


        /// <summary>
        /// Update application setting with the given int value.
        /// </summary>
        /// <param name="propertyName">Setting name.</param>
        /// <param name="value">Value of data.</param>
        /// <remarks>Will create a new entry if setting doesn't exist in store.</remarks>
        void SetIntValue(string propertyName, int value);

        /// <summary>
        /// Update application setting with the given double value.
        /// </summary>
        /// <param name="propertyName">Setting name. Pre-defined names available in <see cref="Lorvitor.ComponentModel.AppSettings"/>.</param>
        /// <param name="value">Value of data.</param>
        /// <remarks>Will create a new entry if setting doesn't exist in store.</remarks>
        void SetDoubleValue(string propertyName, double value);

        /// <summary>
        /// Update application setting with the given bool value.
        /// </summary>
        /// <param name="propertyName">Setting name. Pre-defined names available in <see cref="Lorvitor.ComponentModel.AppSettings"/>.</param>
        /// <param name="value">Value of data.</param>
        /// <remarks>Will create a new entry if setting doesn't exist in store.</remarks>
        void SetBoolValue(string propertyName, bool value);

        /// <summary>
        /// Update application setting with the given string value.
        /// </summary>
        /// <param name="propertyName">Setting name. Pre-defined names available in <see cref="Lorvitor.ComponentModel.AppSettings"/>.</param>
        /// <param name="value">Value of data.</param>
        /// <remarks>Will create a new entry if setting doesn't exist in store.</remarks>
        void SetStringValue(string propertyName, string value);

        /// <summary>
        /// Untyped setter for values that don't fit the typed Set methods.
        /// </summary>
        void SetValue(string propertyName, object value);

        /// <summary>
        /// Removes a setting by name.
        /// </summary>
        void RemoveValue(string name);

        /// <summary>
        /// Saves the settings to disk.
        /// </summary>
        void SaveSettings();

        /// <summary>
        /// Restores settings; the counterpart to SaveSettings.
        /// </summary>
        void RestoreSettings();

        /// <summary>
        /// Ends a batch of updates.
        /// </summary>
        void EndUpdate();

        /// <summary>
        /// Tells whether note markers are drawn.
        /// </summary>
        bool DrawNoteMarkers { get; set; }

        /// <summary>
        /// Mains frequency used for powerline filtering.
        /// </summary>
        int PowerLineFrequency { get; set; }

        /// <summary>
        /// Study types along with their default settings.
        /// </summary>
        StudyTypeAndDefaults[] StudyTypes { get; set; }

        /// <summary>
        /// Known file save locations.
        /// </summary>
        DataLocation[] DataLocations { get; set; }

        /// <summary>
        /// Power band definitions and filter presets.
        /// </summary>
        PowerbandDescription[] Powerbands { get; set; }

        FilterPreference[] FilterPresets { get; set; }

        /// <summary>
        /// If set to true the recording period will be defined by only looking at signals.
        /// For this to work the RecordingTemplate must define explicitly that all signals have the
        /// same time vector basis. This is done via the property RecordingChannelSequence.IncludeProperty.CommonTimeVector
        /// </summary>
        bool RecordingPeriodIsDefinedBySignalsOnly { get; set; }

        /// <summary>
        /// Tells whether signal aliasing is applied without asking the user.
        /// </summary>
        bool ApplyAliasingAutomatically { get; set; }

        /// <summary>
        /// Options for login, audit logging and body position source calculation.
        /// </summary>
        bool RequireUserAuthentication { get; set; }

        bool EnableAuditLogging { get; set; }

        bool CalculateAndDisplaySingleBodySource { get; set; }

        /// <summary>
        /// Options for location scanning, opening locked recordings and making a local copy of a
        /// recording.
        /// </summary>
        bool UseFolderHashForLocationScanning { get; set; }
        bool AllowedToOpenALockedRecording { get; set; }
        
        bool CopyRecordingLocally { get; set; }

        /// <summary>
        /// Plugins to exclude from loading.
        /// </summary>
        string PluginExcludes { get; set; }

        /// <summary>
        /// Limits for pulse and saturation warnings.
        /// </summary>
        int PulseLowWarnValue { get; set; }

        int PulseHighWarnValue { get; set; }

        int SaturationLowWarnValue { get; set; }
        /// <summary>
        /// Gives access to the parameter panels.
        /// </summary>
        IParameterPanelManager ParameterPanelManager { get; }
    }
}
