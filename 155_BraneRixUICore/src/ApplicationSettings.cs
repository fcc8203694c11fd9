using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using BraneRix.ComponentModel;
using System.Xml;
using System.Text;
using BraneRix.DataEngine;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Implement the ApplicationSetting stored in the <b>BraneRix.UI.Core.GlabalSetting</b> settings file..
    /// <para>
    /// Simply wraps the code-generated <see cref="T:BraneRix.UI.Core.GlobalSettings"/> objects.<br/>
    /// It also wraps any dynamically added properties that can be written to a datafile called
    /// 'dynamic.properties'
    /// </para>
    /// </summary>
    public sealed class ApplicationSettings : BraneRix.ComponentModel.IAppSettings
    {
        // The BraneRix.UI.Core.GlabalSetting instance.
        ApplicationSettingsBase settings;
        // The dynamic properties object.
        PropertyBag dynamicSettings;
        // Indicates that the contents of the dynamic properties bag is dirty.
        bool dirty;
        // Invoked when the settings are saved.
        EventHandler settingsChanged;

        #region Constructors & Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="T:BraneRix.UI.Core.ApplicationSettings"/> class.
        /// </summary>
        /// <param name="settings">A <see cref="T:System.Configuration.ApplicationSettingsBase"/>.</param>
        public ApplicationSettings(ApplicationSettingsBase settings)
        {
            // A null base is allowed; every later use of the base settings must tolerate it, as
            // HasSettingProperty does. CopyTo and RestoreSettings dereference it without a check,
            // so they need a non-null base.
            this.settings = settings;  // Can be null
            if (this.settings != null)
            {
                // SettingsChanged is raised only from this hook, so without a base settings object
                // the event never fires.
                this.settings.SettingsSaving += new System.Configuration.SettingsSavingEventHandler(this.settings_SettingsSaving);
            }
            this.dynamicSettings = new PropertyBag();
            // Any failure while reading the dynamic file, such as a missing folder, malformed XML
            // or a locked file, is swallowed. The instance then starts with an empty bag instead
            // of failing construction.
            try
            {
                string dynamicSettingsFullName = GetDynamicPropertiesFileName();
                if (File.Exists(dynamicSettingsFullName))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(dynamicSettingsFullName);
                    this.dynamicSettings.ReadXml(doc.DocumentElement);
                }
            }
            catch { /* silence */ }
            // Loading from disk is not a user change, so the bag starts clean even after reading
            // existing values.
            this.dirty = false;
        }
        #endregion

        /// <summary>
        /// Takes the settings of this instance and copies them over to the given instance.
        /// </summary>
        /// <param name="settings">The instance to copy the settings too</param>
        public void CopyTo(IAppSettings settings)
        {
            // A null target is ignored and nothing is copied.
            if (settings != null)
            {
                // Copy the settings
                foreach (SettingsProperty property in this.settings.Properties)
                {
                    // This compares references, because both sides are typed object. Boxed values
                    // that are equal still count as different and get copied, so the test mainly
                    // filters out properties without a default.
                    if (property.DefaultValue != null &&
                        property.DefaultValue != this.settings[property.Name])
                    {
                        object currentValue = this.settings[property.Name];
                        // The value goes through the target's SetValue, so on an
                        // ApplicationSettings target it lands in the dynamic bag and marks that
                        // target dirty.
                        settings.SetValue(property.Name, currentValue);
                    }
                }
                // Correct any missing settings
                if (settings.GetIntValue(Constants.Settings.EpochDuration, Constants.Settings.DefaultEpochDuration) <= 0)
                    settings.SetIntValue(Constants.Settings.EpochDuration, Constants.Settings.DefaultEpochDuration);
            }
        }

        #region Private implementation
        // Invokes the SettingsChanged event handler if this instance is connected to ApplicationSettingBase
        private void settings_SettingsSaving(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This runs while the base settings are being saved, before the save completes.
            // Handlers therefore see the state from before the save.
            if (settingsChanged != null)
                this.settingsChanged(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Indicates whether the settings are dirty.
        /// </summary>
        public bool IsDirty { get { return dirty; } }

        #region IAppSettings Members

        #region Public generic implementation
        /// <summary>
        /// Invoked when any of the settings are changed. Note that if no
        /// <see cref="T:System.Configuration.ApplicationSettingsBase"/> is present
        /// this event is not invoked ever.
        /// </summary>
        public event EventHandler SettingsChanged
        {
            add { settingsChanged += value; }
            remove { settingsChanged -= value;  }
        }

        /// <summary>
        /// Retrieves the current value of the named setting property for the application.
        /// </summary>
        /// <param name="propertyName">The name of the setting to retrieve.</param>
        /// <param name="defaultValue">The default value, used when no setting is present.</param>
        /// <returns>The current value of the settings property with the specified name.</returns>
        public object GetValue(string propertyName, Object defaultValue)
        {
            // Lookup order is the dynamic bag first, then the base settings. A value stored
            // dynamically shadows a base property of the same name.
            object value = null;
            // Look in the dynamic settings first
            if (dynamicSettings.ValueExists(propertyName))
                value = dynamicSettings[propertyName];
            // Fetch the standard code generated object
            else if (HasSettingProperty(propertyName))
                value = settings[propertyName];
            // A stored null is treated as absent, so the caller's default is returned.
            return value ?? defaultValue;
        }
        /// <summary>
        /// Modifies the current value of the specified property setting for the application.
        /// </summary>
        /// <param name="propertyName">The name of the setting to modify.</param>
        /// <param name="value">The new value for the specified property setting.</param>
        public void SetValue(string propertyName, Object value)
        {
            // Sets the dynamic setting
            this.dynamicSettings[propertyName] = value;
            // Writes always go to the dynamic bag and never to the base settings. They are
            // persisted only by SaveSettings.
            this.dirty = true;
        }
        /// <summary>
        /// Saves any changes that have been made in any of the applications setting properties.
        /// </summary>
        public void SaveSettings()
        {
            // Persist the dynamic settings
            if (this.dynamicSettings.Keys.Length > 0)
            {
                // The file is rewritten in full as UTF-16 XML. When the bag is empty nothing is
                // written and any existing file is left in place.
                using (XmlWriter writer = new XmlTextWriter(
                    ApplicationSettings.GetDynamicPropertiesFileName(), Encoding.Unicode))
                {
                    writer.WriteStartDocument();
                    this.dynamicSettings.WriteXml(writer);
                    writer.WriteEndDocument();
                }
            }
            // The flag is cleared even when nothing was written because the bag was empty.
            this.dirty = false;
        }

        /// <summary>
        /// Gets the fully qualified path and filename of the dynamic properties storage file.
        /// </summary>
        /// <returns>The dynamic properties fully qualified file name</returns>
        public static string GetDynamicPropertiesFileName()
        {
            // The folder sits under common application data, so it is shared by all users of the
            // machine. CreateIfNew makes the folder exist before the path is returned.
            string appDataFolder = Utilities.GetDataPath(Constants.Company, Utilities.DataPathOptions.CommonApplicationData | Utilities.DataPathOptions.CacheDataProvider | Utilities.DataPathOptions.CreateIfNew);
            return Path.Combine(appDataFolder, Constants.Settings.DynamicPropertyFile);
        }

        #endregion

        #region General code generated implementation

        /// <summary>
        /// Gets the name of the current user as entered on a valid scoring.
        /// </summary>
        public string UserName
        {
            get
            {
                return (string)this.GetValue("UserName", string.Empty);
            }
            set
            {
                this.SetValue("UserName", value);
            }
        }
        /// <summary>
        /// Gets the current users email address.
        /// </summary>
        public string UserEmail
        {
            get
            {
                return (string)this.GetValue("UserEmail", String.Empty);
            }
            set
            {
                this.SetValue("UserEmail", value);
            }
        }
        /// <summary>
        /// Gets the initials of the current user.
        /// </summary>
        public string UserInitials
        {
            get
            {
                return (string)this.GetValue("UserInitials", String.Empty);
            }
            set
            {
                this.SetValue("UserInitials", value);
            }
        }
        /// <summary>
        /// Gets the name of the company I belong to.
        /// </summary>
        public string CompanyName
        {
            get
            {
                return (string)this.GetValue("CompanyName", String.Empty);
            }
            set
            {
                this.SetValue("CompanyName", value);
            }
        }
        /// <summary>
        /// Gets my companies address.
        /// </summary>
        public string CompanyAddress
        {
            get
            {
                return (string)this.GetValue("CompanyAddress", String.Empty);
            }
            set
            {
                this.SetValue("CompanyAddress", value);
            }
        }
        /// <summary>
        /// Gets the url to my companies website.
        /// </summary>
        public string CompanyWebSite
        {
            get
            {
                return (string)this.GetValue("CompanyWebSite", String.Empty);
            }
            set
            {
                this.SetValue("CompanyWebSite", value);
            }
        }
        /// <summary>
        /// Gets the last time of the library scan
        /// </summary>
        public DateTime LastLibraryScanTime
        {
            get
            {
                // The value is stored as ticks in a long. A missing value gives tick 0, which is
                // DateTime.MinValue. A stored value of another boxed type makes the unboxing cast
                // throw.
                return new DateTime((long)this.GetValue("LastLibraryScanTime", (long)0));
            }
            set
            {
                // Ticks are stored instead of the DateTime so the value goes into the bag as a
                // plain number.
                this.SetValue("LastLibraryScanTime", value.Ticks);
            }
        }
        /// <summary>
        /// Get the list of folders that were scanned
        /// </summary>
        public string ScannedFolderNames
        {
            get
            {
                return (string)this.GetValue("ScannedFolderNames", string.Empty);
            }
            set
            {
                this.SetValue("ScannedFolderNames", value);
            }
        }
        /// <summary>
        /// Gets my companies E-mail.
        /// </summary>
        public string CompanyEmail
        {
            get
            {
                return (string)this.GetValue("CompanyEmail", String.Empty);
            }
            set
            {
                this.SetValue("CompanyEmail", value);
            }
        }
        /// <summary>
        /// Gets the image url of my companies logo.
        /// </summary>
        public string CompanyLogo
        {
            get
            {
                return (string)this.GetValue("CompanyLogo", String.Empty);
            }
            set
            {
                this.SetValue("CompanyLogo", value);
            }    
        }
        /// <summary>
        /// Gets the power line frequency to which to refer.
        /// </summary>
        public int PowerLineFrequency
        {
            get
            {
                // The default is 1. The setter accepts only 0 or 1, so the value is an index or
                // flag and not a frequency in hertz.
                return (int)this.GetValue("PowerLineFrequency", 1);
            }
            set
            {
                // Values outside 0..1 are ignored silently and the stored value stays as it was.
                if (value >= 0 && value <= 1)
                    this.SetValue("PowerLineFrequency", value);
            }
        }
        public bool HideLibraryContent
        {
            get
            {
                return (bool)GetValue("HideLibraryContent", false);
            }
            set
            {
                SetValue("HideLibraryContent", value);
            }
        }
        public bool UpdateLibrarySearchOnReturn
        {
            get
            {
                return (bool)GetValue("UpdateLibrarySearchOnReturn", false);
            }
            set
            {
                SetValue("UpdateLibrarySearchOnReturn", value);
            }
        }
        /// <summary>
        /// Gets a list of active data locations
        /// </summary>
        public BraneRix.ComponentModel.DataLocation[] DataLocations
        {
            get
            {
                // An empty or missing string gives an empty array, never null.
                string raw = (string)GetValue("DataLocations", String.Empty);
                List<BraneRix.ComponentModel.DataLocation> result = new List<BraneRix.ComponentModel.DataLocation>();
                if (!String.IsNullOrEmpty(raw))
                    result.AddRange(DataLocation.Parse(raw));
                return result.ToArray();
            }
            set
            {
                SetValue("DataLocations", DataLocation.ToString(value));
            }
        }
        /// <summary>
        /// Gets or sets the power bands to use globally
        /// </summary>
        public BraneRix.ComponentModel.DataDescription[] Powerbands
        {
            get
            {
                string xml = (string)GetValue("Powerbands", String.Empty);
                // A missing setting gives an empty array. A stored XML that parses to zero bands
                // falls back to the standard bands instead.
                if (xml == String.Empty) 
                    return new DataDescription[] {};
                DataDescription[] result ;
                result = DataDescription.FromXml(xml);
                if (result.Length==0) 
                    result = DataDescription.StandardBands;
                return result;
            }
            set
            {
                SetValue("Powerbands", DataDescription.ToXml(value));
            }
        }
        /// <summary>
        /// Last sorted on column index for the library. 
        /// </summary>
        public Int32 ActiveLibraryColumn
        {
            get
            {
                return (Int32)this.GetValue("ActiveLibraryColumn", 2);
            }
            set
            {
                this.SetValue("ActiveLibraryColumn", value);
            }
        }
        /// <summary>
        /// Last sorted direction for the library.
        /// </summary>
        public Boolean LibrarySortAscending
        {
            get
            {
                return (Boolean)this.GetValue("LibrarySortAscending", true);
            }
            set
            {
                this.SetValue("LibrarySortAscending", value);
            }
        }
        /// <summary>
        /// Specifies whether the duration of a valid recording period is defined by
        /// the signals in it or actual duration.
        /// </summary>
        public Boolean RecordingPeriodIsDefinedBySignalsOnly
        {
            get
            {
                return (Boolean)this.GetValue("RecordingPeriodIsDefinedBySignalsOnly", true);
            }
            set
            {
                this.SetValue("RecordingPeriodIsDefinedBySignalsOnly", value);
            }
        }
        /// <summary>
        /// Specifies whether the aliasing should be applied immediately
        /// upon selection of a frequency.
        /// </summary>
        public Boolean ApplyAliasingAutomatically
        {
            get
            {
                return (Boolean)this.GetValue("ApplyAliasingAutomatically", true);
            }
            set
            {
                this.SetValue("ApplyAliasingAutomatically", value);
            }
        }
        /// <summary>
        /// Gets the names of plugins to be excluded from loading. Separate each name with a semicolon.
        /// </summary>
        public String PluginExcludes
        {
            get
            {
                return (String)this.GetValue("PluginExcludes", String.Empty);
            }
            set
            {
                this.SetValue("PluginExcludes", value);
            }
        }
        #endregion

        /// <summary>
        /// Determines whether the BraneRix.UI.Core.GlabalSetting has the given property name.
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <returns>True if the named property exists, false if it does not.</returns>
        private bool HasSettingProperty(string propertyName)
        {
            // Names are compared case-insensitively under the current culture. The indexer used
            // later in GetValue receives the caller's spelling.
            if (settings != null)
                foreach (SettingsProperty item in this.settings.Properties)
                    if (String.Compare(item.Name, propertyName, StringComparison.CurrentCultureIgnoreCase) == 0)
                        return true;
            return false;
        }

        /// <summary>
        /// Restores the settings to the application settings defaults.
        /// </summary>
        public void RestoreSettings()
        {
            // Remove the settings file
            string dynamicFileName = GetDynamicPropertiesFileName();
            // The file is deleted before the bag is cleared. If the delete throws, memory and disk
            // stay consistent.
            if (File.Exists(dynamicFileName))
                File.Delete(dynamicFileName);
            // Clear the dynamic bag
            this.dynamicSettings.Clear();
            // Restore the code generates settings
            this.settings.Reset();
            // The state is marked dirty after the restore so that callers know the settings differ
            // from what they last saved.
            this.dirty = true;
        }

        /// <summary>
        /// Removes a value from the settings storage
        /// </summary>
        /// <param name="name">The name of the property to remove</param>
        public void RemoveValue(string name)
        {
            // Only the dynamic bag is affected. A base property of the same name becomes visible
            // again through GetValue.
            this.dynamicSettings.RemoveKey(name);
            this.dirty = true;
        }

        /// <summary>
        /// Gets an integer property value
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="defaultValue">The default value in the case that the property does not exist.</param>
        /// <returns>The value stored, or if not available the default specified.</returns>
        public int GetIntValue(string propertyName, int defaultValue)
        {
            object result = this.GetValue(propertyName, defaultValue);
            // A stored value of the wrong type, for example a long where an int is expected, gives
            // the default instead of throwing.
            if (result is int) 
                return (int)result;
            return defaultValue;
        }

        /// <summary>
        /// Gets an double property value
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="defaultValue">The default value in the case that the property does not exist.</param>
        /// <returns>The value stored, or if not available the default specified.</returns>
        public double GetDoubleValue(string propertyName, double defaultValue)
        {
            object result = this.GetValue(propertyName, defaultValue);
            if (result is double)
                return (double)result;
            return defaultValue;
        }

        /// <summary>
        /// Gets an Boolean property value
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="defaultValue">The default value in the case that the property does not exist.</param>
        /// <returns>The value stored, or if not available the default specified.</returns>
        public bool GetBoolValue(string propertyName, bool defaultValue)
        {
            object result = this.GetValue(propertyName, defaultValue);
            if (result is bool)
                return (bool)result;
            return defaultValue;
        }

        /// <summary>
        /// Gets a string property value
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="defaultValue">The default value in the case that the property does not exist.</param>
        /// <returns>The value stored, or if not available the default specified.</returns>
        public string GetStringValue(string propertyName, string defaultValue)
        {
            object result = this.GetValue(propertyName, defaultValue);
            if (result is string) 
                return (string)result;
            return defaultValue;
        }

        /// <summary>
        /// Sets a integer property value
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="value">The value to set</param>
        public void SetIntValue(string propertyName, int value)
        {
            this.SetValue(propertyName, value);
        }

        /// <summary>
        /// Sets a boolean property value
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="value">The value to set</param>
        public void SetBoolValue(string propertyName, bool value)
        {
            this.SetValue(propertyName, value);
        }

        /// <summary>
        /// Sets a string property value
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="value">The value to set</param>
        public void SetStringValue(string propertyName, string value)
        {
            this.SetValue(propertyName, value);
        }

        /// <summary>
        /// Sets a double property value
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="value">The value to set</param>
        public void SetDoubleValue(string propertyName, double value)
        {
            this.SetValue(propertyName, value);
        }

        /// <summary>
        /// Gets the folder used to download files to by default
        /// </summary>
        public string DownloadFolder
        {
            get
            {
                // When nothing is stored, the recording path is used as the download folder.
                return this.GetStringValue(Constants.Settings.DefaultDownloadFolder, PathInfo.RecordingPath);
            }
            set
            {
                this.SetStringValue(Constants.Settings.DefaultDownloadFolder, value);
            }
        }

        public int PulseLowWarnValue
        {
            get
            {
                // The default low pulse warning is 30, and the matching high default is 100.
                return this.GetIntValue(Constants.Settings.PulseLowWarnValue, 30);
            }
            set
            {
                this.SetIntValue(Constants.Settings.PulseLowWarnValue, value);
            }
        }

        public int PulseHighWarnValue
        {
            get
            {
                return this.GetIntValue(Constants.Settings.PulseHighWarnValue, 100);
            }
            set
            {
                this.SetIntValue(Constants.Settings.PulseHighWarnValue, value);
            }
        }

        public int SaturationLowWarnValue
        {
            get
            {
                return this.GetIntValue(Constants.Settings.SaturationLowWarnValue, 80);
            }
            set
            {
                this.SetIntValue(Constants.Settings.SaturationLowWarnValue, value);
            }
        }

        /// <summary>
        /// Both methods are intentionally empty. Every SetValue takes effect at once regardless of
        /// any update scope.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
        #endregion
    }
}
