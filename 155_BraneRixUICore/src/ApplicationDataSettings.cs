/*
 * Holds the application's user settings in one SettingsProperties store and exposes them through
 * typed getters and named properties. The constructor loads the store, falling back to an empty
 * one, and moves values over from an older ApplicationSettings record when the store has no
 * entries. Property setters and the Set methods change only the in-memory store, so SaveSettings
 * must be called to persist them, and EndUpdate only raises SettingsChanged. Filter presets and
 * study types are loaded together with the store. The parameter panel manager is created on first
 * use over whichever store is active at that time.
 */
using System;
using System.Collections.Generic;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core
{
	/// <summary>
	/// Stores the application's user settings e.g. user name, Company Name etc.
	/// </summary>
 internal class ApplicationDataSettings : IAppSettings, ICommonAppSettings
	{
		#region Fields

		/// <summary>
		/// RestoreSettings replaces this store wholesale, and every getter and setter reads this
		/// field, so values set before a restore are lost unless they were saved.
		/// </summary>
		SettingsProperties _activeSettings;
		readonly IData _localData;
		readonly IData _globalData;
		readonly IFilterPreferenceManager _filterPreferenceManager;

        /// <summary>
        /// Caches DrawNoteMarkers; null means the value has not yet been read from the store.
        /// RestoreSettings does not reset it.
        /// </summary>
        bool? _drawNoteMarkers;

		ParameterPanelManager _parameterPanelManager;
		#endregion
		#region Constructors
		public ApplicationDataSettings( IData localData, IData globalData, IFilterPreferenceManager filterPreferenceManager )
		{
			_localData = localData;
			_globalData = globalData;
			_filterPreferenceManager = filterPreferenceManager;

			// RestoreSettings must run first because the legacy check reads the names in the
			// loaded store.
			RestoreSettings();
			TestAndLoadLegacySettings();
		}

		void TestAndLoadLegacySettings()
		{
			// Migration runs only when the loaded store is empty, so a store that has entries is
			// left as it is.
			if( _activeSettings.GetNames().Length == 0 )
			{
				var legacyData = DataProperties.Load( _localData, "ApplicationSettings" );
				foreach( PropertyValue prop in legacyData.Values )
					_activeSettings.SetValue( prop.Key, (object)prop.Value );

				// Copied values are saved before the old record is deleted.
				if( _activeSettings.GetNames().Length > 0 )
					SaveSettings();
				// SaveSettings rethrows on failure, so this delete is reached only if the save
				// succeeded or nothing was copied. A failed save keeps the old record and makes
				// the constructor throw.
				DataProperties.Delete( _localData, "ApplicationSettings" );
			}
		}

		#endregion

		#region Public Members
		public int GetIntValue( string propertyName, int defaultValue )
		{
			return _activeSettings.GetIntValue( propertyName, defaultValue );
		}

		public double GetDoubleValue( string propertyName, double defaultValue )
		{
			return _activeSettings.GetDoubleValue( propertyName, defaultValue );
		}

		public bool GetBoolValue( string propertyName, bool defaultValue )
		{
			return _activeSettings.GetBoolValue( propertyName, defaultValue );
		}

		public string GetStringValue( string propertyName, string defaultValue )
		{
		    return _activeSettings.GetStringValue( propertyName, defaultValue );
		}

        public T GetEnumValue<T>(string propertyName, T defaultValue)
        {
            // A missing key reads as 0, so for an enum with a member valued 0 that member is
            // returned instead of defaultValue. Only a stored number outside the enum's members,
            // such as 7 for members 0 and 1, falls back to defaultValue.
            int i = _activeSettings.GetIntValue(propertyName, 0);
            if (!Enum.IsDefined(typeof(T), i))
                return defaultValue;

            // Parsing the number's text turns it back into the enum member, so "1" becomes the
            // member valued 1.
            return (T)Enum.Parse(typeof(T), i.ToString());
        }

        public void SetIntValue( string propertyName, int value )
		{
			_activeSettings.SetValue( propertyName, value );
		}

		public void SetDoubleValue( string propertyName, double value )
		{
			_activeSettings.SetValue( propertyName, value );
		}

		public void SetBoolValue( string propertyName, bool value )
		{
			_activeSettings.SetValue( propertyName, value );
		}

		public void SetStringValue( string propertyName, string value )
		{
			_activeSettings.SetValue( propertyName, value );
		}

        public void SetValue(string propertyName, object value)
        {
	        this._activeSettings.SetValue(propertyName, value);
        }

		public void RemoveValue( string name )
		{
			_activeSettings.Remove( name );
		}

		/// <summary>
		/// Nothing is written here; subscribers are told about changes that still need SaveSettings
		/// to persist.
		/// </summary>
		public void EndUpdate()
		{
			if( this.SettingsChanged != null )
				this.SettingsChanged( this, EventArgs.Empty );
		}

        public void SaveSettings()
		{
			// The save runs inside a transaction on the local store, and any exception cancels the
			// transaction and is rethrown to the caller. With no store loaded, the empty
			// transaction is still committed.
			_localData.BeginTransaction();
			try
			{
				if( _activeSettings != null )
					SettingsPropertiesManager.Save( _activeSettings );

				_localData.CommitTransaction();
			}
			catch( System.Exception )
			{
				_localData.CancelTransaction();

                throw;
			}
		}

		public void RestoreSettings()
		{
			try
			{
				_activeSettings = SettingsPropertiesManager.Load("Settings", Constants.Settings.UserName);
			}
			catch{   _activeSettings = new SettingsProperties("Settings", Constants.Settings.UserName); }
			_activeSettings.Name = "ApplicationSettings";
			_parameterPanelManager = null;

			try
			{
				// Both loads share one try, so if loading the filter presets throws, the study
				// types are not reloaded. Errors are swallowed and the previous values remain,
				// which are null on the first call.
				FilterPresets = _filterPreferenceManager.Load();
				StudyTypes = StudyTypeAndDefaults.Load();
			}
			catch{}
		}
        /// <summary>
        /// Gets or sets the user name to be applied to new recordings.
        /// </summary>
        public string UserName
        {
            // Each string property passes an empty string as the default for a missing key.
            get { return _activeSettings.GetStringValue("UserName", string.Empty); }
            set { _activeSettings.SetValue("UserName", value); }
        }

        public string
            UserEmail
        {
            get { return _activeSettings.GetStringValue("UserEmail", string.Empty); }
            set { _activeSettings.SetValue("UserEmail", value); }
        }

        /// <summary>
        /// Gets or sets the user initials to be applied to new recordings.
        /// </summary>
        public string UserInitials
        {
            get { return _activeSettings.GetStringValue("UserInitials", string.Empty); }
            set { _activeSettings.SetValue("UserInitials", value); }
        }
        /// <summary>
        /// Gets or sets the Company Name to be applied to new recordings.
        /// </summary>
        public string CompanyName
        {
            get { return _activeSettings.GetStringValue("CompanyName", string.Empty); }
            set { _activeSettings.SetValue("CompanyName", value); }
        }
        /// <summary>
        /// Gets or sets the Company Address to be applied to new recordings.
        /// </summary>
        public string CompanyAddress
        {
            get { return _activeSettings.GetStringValue("CompanyAddress", string.Empty); }
            set { _activeSettings.SetValue("CompanyAddress", value); }
        }

        public string CompanyWebSite
        {
            get { return _activeSettings.GetStringValue("CompanyWebSite", string.Empty); }
            set { _activeSettings.SetValue("CompanyWebSite", value); }
        }

        public string CompanyEmail
        {
            get { return _activeSettings.GetStringValue("CompanyEmail", string.Empty); }
            set { _activeSettings.SetValue("CompanyEmail", value); }
        }


        public string
        CompanyLogo
        {
            get { return _activeSettings.GetStringValue("CompanyLogo", string.Empty); }
            set { _activeSettings.SetValue("CompanyLogo", value); }
        }

        /// <summary>
        /// Gets or set the power line frequency used to remove artifacts (e.g. 50Hz or 60 hZ )
        /// </summary>
        public int PowerLineFrequency
        {
            // A missing frequency reads as 0.
            get { return _activeSettings.GetIntValue("PowerLineFrequency", 0); }
            set { _activeSettings.SetValue("PowerLineFrequency", value); }
        }
        /// <summary>
        /// Gets or sets the locations where data has been recorded.
        /// </summary>
        public DataLocation[] DataLocations
        {
            get
            {
                // The locations are stored as one string that DataLocation.Parse splits back into
                // items. An empty or missing value yields an empty array rather than null.
                string text = _activeSettings.GetStringValue("DataLocations", string.Empty);

                List<DataLocation> locations = new List<DataLocation>();
                if (!string.IsNullOrEmpty(text))
                    locations.AddRange(DataLocation.Parse(text));

                return locations.ToArray();
            }
            set { _activeSettings.SetValue("DataLocations", DataLocation.ToString(value)); }
        }
        /// <summary>
        /// Gets or sets the powerband descriptions to be used.
        /// </summary>
        public PowerbandDescription[] Powerbands
        {
            get
            {
                string text = _activeSettings.GetStringValue("Powerbands", string.Empty); 

                // With nothing stored, the four bands Delta, Theta, Alpha and Beta are returned.
                // Stored XML that parses to no bands falls back to StandardBands instead.
                if (text == string.Empty)
                {
                    return new[]
                    { 
                        PowerbandDescription.Delta, 
                        PowerbandDescription.Theta, 
                        PowerbandDescription.Alpha, 
                        PowerbandDescription.Beta 
                        };
                }

                PowerbandDescription[] powerbands = PowerbandDescription.FromXml(text);

                if (powerbands.Length == 0)
                    powerbands = PowerbandDescription.StandardBands;

                return powerbands;
            }
            // Writing serializes the array to XML under the same key the getter reads.
            set { _activeSettings.SetValue("Powerbands", PowerbandDescription.ToXml(value)); }
        }
        /// <summary>
        /// Gets or sets value indicating if we should trim the recording period based on analysis periods.
        /// </summary>
        public bool RecordingPeriodIsDefinedBySignalsOnly
        {
            // Boolean settings have different defaults: this one and several below default to
            // true, while others default to false.
            get { return _activeSettings.GetBoolValue("RecordingPeriodIsDefinedBySignalsOnly", true); }
            set { _activeSettings.SetValue("RecordingPeriodIsDefinedBySignalsOnly", value); }
        }
        /// <summary>
        /// Gets or sets value indicating if aliasing/binning should be done during import.
        /// </summary>
        public bool ApplyAliasingAutomatically
        {
            get { return _activeSettings.GetBoolValue("ApplyAliasingAutomatically", true); }
            set { _activeSettings.SetValue("ApplyAliasingAutomatically", value); }
        }

        public bool UseFolderHashForLocationScanning
        {
            get { return _activeSettings.GetBoolValue("UseFolderHashForLocationScanning", false); }
            set
            {
                _activeSettings.SetValue("UseFolderHashForLocationScanning", value);
            }
        }

        public bool RequireUserAuthentication
        {
            get { return _activeSettings.GetBoolValue("RequireUserAuthentication", false); }
            set { _activeSettings.SetValue("RequireUserAuthentication", value); }
        }
        public bool EnableAuditLogging
        {
            get { return _activeSettings.GetBoolValue("EnableAuditLogging", false); }
            set { _activeSettings.SetValue("EnableAuditLogging", value); }
        }

        /// <summary>
        /// Controls the automatic generation of single body source waveforms.
        /// </summary>
        public bool CalculateAndDisplaySingleBodySource
        {
            get { return _activeSettings.GetBoolValue("CalculateAndDisplaySingleBodySource", true); }
            set { _activeSettings.SetValue("CalculateAndDisplaySingleBodySource", value); }
        }

        public bool AllowedToOpenALockedRecording
        {
            // The stored key differs from the property name, so existing data must keep using
            // AllowUsersToOpenALockedRecording.
            get { return _activeSettings.GetBoolValue("AllowUsersToOpenALockedRecording", true); }
            set { _activeSettings.SetValue("AllowUsersToOpenALockedRecording", value); }
        }

        public bool CopyRecordingLocally
        {
            // Stored under the key CopyRecordingToTemp, not under the property name.
            get { return _activeSettings.GetBoolValue("CopyRecordingToTemp", false); }
            set { _activeSettings.SetValue("CopyRecordingToTemp", value); }
        }

        public string PluginExcludes
        {
            // AppPlugins.Scan reads this as a semicolon-separated list of plugin IDs to skip.
            get { return _activeSettings.GetStringValue("PluginExcludes", string.Empty); }
            set { _activeSettings.SetValue("PluginExcludes", value); }
        }


        public string DownloadFolder
        {
            get
            {
                // Uses the singular DataLocation key, which is separate from the DataLocations
                // list. An empty value falls back to PathInfo.RecordingPath.
                string location = _activeSettings.GetStringValue("DataLocation", string.Empty);

                if (string.IsNullOrEmpty(location))
                    return Lorvitor.ApplicationModel.PathInfo.RecordingPath;

                return location;
            }
            set { _activeSettings.SetValue("DataLocation", value); }
        }

        public int PulseLowWarnValue
        {
            // The defaults are 30 low and 100 high for pulse and 80 low for saturation; they apply
            // when no value is stored.
            get { return _activeSettings.GetIntValue("PulseLowWarnValue", 30); }
            set { _activeSettings.SetValue("PulseLowWarnValue", value); }
        }

        public int PulseHighWarnValue
        {
            get { return _activeSettings.GetIntValue("PulseHighWarnValue", 100); }
            set { _activeSettings.SetValue("PulseHighWarnValue", value); }
        }

        public int SaturationLowWarnValue
        {
            get { return _activeSettings.GetIntValue("SaturationLowWarnValue", 80); }
            set { _activeSettings.SetValue("SaturationLowWarnValue", value); }
        }

        public FilterPreference[] FilterPresets { get; set; }

        public StudyTypeAndDefaults[] StudyTypes { get; set; }

        public bool DrawNoteMarkers
        {
            get
            {
                // The store is read only on first access. After that only the setter changes the
                // cached value, and it also writes the new value to the store.
                if (!_drawNoteMarkers.HasValue)
                    _drawNoteMarkers = _activeSettings.GetBoolValue("DrawNoteMarkers", true);

                return _drawNoteMarkers.Value;
            }
            set
            {
                _drawNoteMarkers = value;
                _activeSettings.SetValue("DrawNoteMarkers", value);
            }
        }
		/// <summary>
		/// Gets the parameter panel manager.
		/// </summary>
		public IParameterPanelManager ParameterPanelManager
		{
			get
			{
				// Created on first access and bound to the store active at that moment; a later
				// RestoreSettings discards it so the next access binds to the new store.
				if (_parameterPanelManager != null)
					return _parameterPanelManager;

				_parameterPanelManager = new ParameterPanelManager(_activeSettings);
				// Initialize runs before the instance is returned, so callers always get an
				// initialized manager.
				_parameterPanelManager.Initialize();

				return _parameterPanelManager;
			}
		}
		#endregion

		public event EventHandler SettingsChanged;
	}
}
