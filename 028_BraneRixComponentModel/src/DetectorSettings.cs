using System;
using System.Collections.Generic;
using System.Xml;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Holds the settings for a detector and handles loading and saving
    /// with the IPersistsXML interface.
    /// </summary>
    public abstract class DetectorSettings : IPersistsXML
    {
        protected abstract void CreateInputSources();
        /// <summary>
        /// This function call be called to the save the settings.  In this
        /// function the derived classes should set their own propterties
        /// with a call to SetIfDifferent.
        /// </summary>
        protected abstract void Save();

        /// <summary>
        /// This function call be called to the load the settings.  In this
        /// function the derived classes should load their properties with
        /// a call to GetIfAvailable.
        /// </summary>
        protected abstract void Load();

        /// <summary>
        /// Calls the abstract CreateInputSources from the base constructor, before derived field
        /// initializers and constructor bodies have run.
        /// </summary>
        public DetectorSettings()
        {
            CreateInputSources();
        }

        #region Public members

        /// <summary>
        /// Static variable that controls wheter all settings should be saved, even
        /// those that have the same value as the default value for the settings.
        /// </summary>
        public static bool SaveAllSettings = false;

        #region Input sources

        protected List<InputSourceDescription> _inputSources = new List<InputSourceDescription>();

        /// <summary>
        /// Add an description of an input source that this detector needs.
        /// </summary>
        protected void AddInputSource(string name, string label, string description, string signalType,
                                      string signalGroup, bool requiredInput)
        {
            AddInputSource(new InputSourceDescription(name, label, description, signalType,
                                                       signalGroup, requiredInput));
        }


        protected void AddInputSource(string name, string label, string description, string signalType, 
            string signalGroup, bool requiredInput, double minimumSamplingRate)
        {
            var inputSource = new InputSourceDescription(name, label, description, signalType,
                signalGroup, requiredInput);
            inputSource.LowSamplingRate = minimumSamplingRate;
            AddInputSource(inputSource);
        }
        
        /// <summary>
        /// Add an description of an input source that this detector needs.
        /// </summary>
        protected void AddInputSource(InputSourceDescription description)
        {
            AddInputSource(description, 0);
        }

        /// <summary>
        /// Add an description of an input source that this detector needs.
        /// </summary>
        protected void AddInputSource(InputSourceDescription description, double minimumSamplingRate)
        {
            // The first registration of a name wins; later ones are ignored, including their
            // sampling rate.
            if (IsInputSourceRegistered(description.Name))
                return;

            // Zero or less keeps whatever rate the description already has.
            if(minimumSamplingRate > 0)
                description.LowSamplingRate = minimumSamplingRate;

            _inputSources.Add(description);
        }

        /// <summary>
        /// Determines if an input source has been added.
        /// </summary>
        /// <param name="name">The name</param>
        /// <returns>A value indicating if the input source has been added.</returns>
        private bool IsInputSourceRegistered(string name)
        {
            return GetInputSourceDescription(name) != null;
        }

        private InputSourceDescription GetInputSourceDescription(string name)
        {
            return _inputSources.Find(delegate(InputSourceDescription current) { return current.Name == name; });
        }

        /// <summary>
        /// Returns the input sources description.
        /// </summary>
        public InputSourceDescription[] InputSources
        {
            get { return _inputSources.ToArray(); }
        }
        #endregion
        #region EpochDuration
        TimeSpan _epochDuration;
        /// <summary>
        /// Gets or sets the epoch duration
        /// </summary>
        public TimeSpan EpochDuration
        {
            get { return _epochDuration; }
            set { _epochDuration = value; }
        }
        #endregion
        #endregion

        #region Save and Load
        #region Save
        /// <summary>
        /// This function can be called in the derived class Save() function
        /// to only save the value if it is different than the default value.
        /// </summary>
        /// <param name="name">The name of the property in the settings node.</param>
        protected void SaveIfDirty(string name, double value, double defaultValue)
        {
            // Values equal to the default are not written unless SaveAllSettings is set, so
            // loading falls back to the same default.
            if( SaveAllSettings || value != defaultValue )
                Save(name, Utilities.DoubleValueToString(value));
        }

        /// <summary>
        /// This function can be called in the derived class Save() function
        /// to only save the value if it is different than the default value.
        /// </summary>
        /// <param name="name">The name of the property in the settings node.</param>
        protected void SaveIfDirty(string name, string value, string defaultValue)
        {
            if( SaveAllSettings || value != defaultValue )
                Save(name, value);
        }

        /// <summary>
        /// This function can be called in the derived class Save() function
        /// to only save the value if it is different than the default value.
        /// </summary>
        /// <param name="name">The name of the property in the settings node.</param>
        protected void SaveIfDirty(string name, int value, int defaultValue)
        {
            if( SaveAllSettings || value != defaultValue )
                Save(name, value.ToString());
        }

        /// <summary>
        /// This function can be called in the derived class Save() function
        /// to only save the value if it is different than the default value.
        /// </summary>
        /// <param name="name">The name of the property in the settings node.</param>
        protected void SaveIfDirty(string name, bool value, bool deafultValue)
        {
            if (SaveAllSettings || value != deafultValue)
                Save(name, value.ToString());
        }
        #endregion

        #region Save (private)
        private void Save(string name, string stringValue)
        {
            // Outside IPersistsXML.Save the writer is null and calls do nothing.
            if( xmlWriter != null )
            {
                xmlWriter.WriteElementString(name, stringValue);
            }
        }
        #endregion
        #region Load (protected)
        /// <summary>
        /// This function can be called in the derived class Load() function
        /// to verify if a setting is available in the settings node, and if
        /// so the setting is converted to the type and returned.  If not 
        /// available, the default values is returned.
        /// </summary>
        /// <param name="name">The name of the property in the settings node.</param>
        /// <param name="defaultValue">Default value to return if setting does not exist in settings node.</param>
        /// <returns>The parameter value as stored in the settings node or depending on whether or not it is available.</returns>
        protected double LoadIfExists(string name, double defaultValue)
        {
            string stringValue = LoadIfExists(name);
            if (stringValue == null)
                return defaultValue;
            return Utilities.DoubleStringToValue(stringValue);
        }

        /// <summary>
        /// This function can be called in the derived class Load() function
        /// to verify if a setting is available in the settings node, and if
        /// so the setting is converted to the type and returned.  If not 
        /// available, the default values is returned.
        /// </summary>
        /// <param name="name">The name of the property in the settings node.</param>
        /// <param name="defaultValue">Default value to return if setting does not exist in settings node.</param>
        /// <returns>The parameter value as stored in the settings node or depending on whether or not it is available.</returns>
        protected int LoadIfExists(string name, int defaultValue)
        {
            string stringValue = LoadIfExists(name);
            if (stringValue == null)
                return defaultValue;
            // A present but non-numeric value throws instead of falling back to the default.
            return Int32.Parse(stringValue);
        }

        /// <summary>
        /// This function can be called in the derived class Load() function
        /// to verify if a setting is available in the settings node, and if
        /// so the setting is converted to the type and returned.  If not 
        /// available, the default values is returned.
        /// </summary>
        /// <param name="name">The name of the property in the settings node.</param>
        /// <param name="defaultValue">Default value to return if setting does not exist in settings node.</param>
        /// <returns>The parameter value as stored in the settings node or depending on whether or not it is available.</returns>
        protected string LoadIfExists(string name, string defaultValue)
        {
            string stringValue = LoadIfExists(name);
            if (stringValue == null)
                return defaultValue;
            return stringValue;
        }

        /// <summary>
        /// This function can be called in the derived class Load() function
        /// to verify if a setting is available in the settings node, and if
        /// so the setting is converted to the type and returned.  If not 
        /// available, the default values is returned.
        /// </summary>
        /// <param name="name">The name of the property in the settings node.</param>
        /// <param name="defaultValue">Default value to return if setting does not exist in settings node.</param>
        /// <returns>The parameter value as stored in the settings node or depending on whether or not it is available.</returns>
        protected bool LoadIfExists(string name, bool defaultValue)
        {
            string stringValue = LoadIfExists(name);
            if (stringValue == null)
                return defaultValue;
            return bool.Parse(stringValue);
        }
        #endregion

        #region Load (private)
        private string LoadIfExists(string name)
        {
            // Valid only during IPersistsXML.Load; outside it currentNode is null and this throws.
            XmlNode settingNode = currentNode[name];
            if (settingNode != null)
                return settingNode.InnerText;

            return null;
        }
        #endregion
        #region Save and Load private methods
        private void SaveInputSources()
        {
            foreach (InputSourceDescription description in _inputSources)
            {
                xmlWriter.WriteStartElement("InputSource");
                ((IPersistsXML)description).Save(xmlWriter);
                xmlWriter.WriteEndElement();
            }
        }
        
        private void LoadInputSources()
        {
            InputSourceDescription description;

            // Only direct children of the settings node are searched.
            XmlNodeList iSourceNodes = currentNode.SelectNodes(string.Format("{0}", "InputSource"));
            foreach (XmlNode node in iSourceNodes)
            {
                // Stored sources whose name is not registered are skipped, so only declared inputs
                // are updated.
                if (node["Name"] != null)
                {
                    string name = node["Name"].InnerText;
                    description = GetInputSourceDescription(name);

                    if (description != null)
                    {
                        ((IPersistsXML)description).Load(node);
                    }
                }
            }
        }

        #endregion
        #endregion

        #region IPersistsXML
        /// <summary>
        /// This function is called to save the settings from the derived
        /// classes.  It is recommended that the derived classes call the
        /// function SaveIfDirty with custom values, and pass the Save() event
        /// as the name plus the last value as the default value.
        /// </summary>
        void IPersistsXML.Save(XmlWriter writer)
        {
            // The writer is held only for this call so the SaveIfDirty helpers can reach it.
            xmlWriter = writer;
            Save();
            SaveInputSources();
            xmlWriter = null;
        }

        /// <summary>
        /// This function is called to load the settings from the derived
        /// classes.  It is recommended that the derived classes call the
        /// function LoadIfExists.
        /// </summary>
        void IPersistsXML.Load(XmlNode node)
        {
            // Derived Load runs before input sources are restored.
            currentNode = node;
            Load();
            LoadInputSources();
            currentNode = null;
        }

        bool IPersistsXML.IsDirty
        {
            get { return true; }
        }
        #endregion

        #region Private fields
        private XmlWriter xmlWriter = null;
        private XmlNode currentNode = null; 
        #endregion

        #region Summary
        public string Summary
        {
            get
            {
                return GetSettingsSummary();
            }
        }

        protected virtual string GetSettingsSummary()
        {
            return String.Empty;
        } 
        #endregion
        #region ScoringExtension
        /// <summary>
        /// Override this method to provide a different scoring extension.
        /// </summary>
        public virtual string ScoringExtension
        {
            get 
            {
                return string.Empty;
            }
        } 
        #endregion
    }
}
