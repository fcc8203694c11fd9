using System;
using System.ComponentModel;
using System.Xml;
using Strings = BraneRix.ComponentModel.ComponentModelStrings;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents an instance of a detector that can be dynamically loaded into a
    /// sub application or analysis node.
    /// </summary>
    public abstract class DetectorPlugin : IDetectorPlugin
    {
        #region Plugin properties
        /// <summary>
        /// <see cref="IPlugin" />
        /// </summary>
        public abstract string Category { get; }

        /// <summary>
        /// <see cref="PluginType.Detector" />
        /// </summary>
        public PluginType Type
        {
            get { return PluginType.Detector; }
        }

        /// <summary>
        /// <see cref="IPlugin" />
        /// </summary>
        public LicensingStatus Licensing
        {
            // Licensing is probed by creating and disposing a detector; only a LicenseException
            // counts as invalid, and other exceptions propagate.
            get
            {
                try
                {
                    IDetector detector = CreateDetector();
                    if (detector is IDisposable) ((IDisposable)detector).Dispose();
                    return LicensingStatus.HasValidLicense;
                }
                catch (LicenseException)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
            }
        }

        /// <summary>
        /// <see cref="IPlugin" />
        /// </summary>
        public abstract string ID { get; }

        /// <summary>
        /// <see cref="IPlugin" />
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// <see cref="IPlugin" />
        /// </summary>
        public virtual string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// <see cref="IPlugin" />
        /// </summary>
        public virtual string Supplier
        {
            get { return Strings.DORRIREL; }
        }

        /// <summary>
        /// <see cref="IPlugin" />
        /// </summary>
        public virtual string SupplierURL
        {
            get { return Strings.DORRIREL_DOT_COM; }
        }

        /// <summary>
        /// <see cref="IPlugin" />
        /// </summary>
        public abstract Version Version { get; }

        /// <summary>
        /// <see cref="IPlugin" />
        /// </summary>
        private PluginStatus status;

        /// <summary>
        /// <see cref="IPlugin" />
        /// </summary>
        public PluginStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        #endregion

        #region IDetector implementation
        /// <summary>
        /// <see cref="IDetectorPlugin" />
        /// </summary>
        public abstract IDetector CreateDetector();

        /// <summary>
        /// <see cref="IDetectorPlugin" />
        /// </summary>
        public abstract DetectorSettings CreateSettings();

        public DetectorSettings CreateSettings(string xmlDescription)
        {
            DetectorSettings settings = CreateSettings();
            ApplySettings(settings, xmlDescription);
            return settings;
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Applies 
        /// attributes on the <paramref name="settings"/> found in the 
        /// <paramref name="xml"/>.
        /// </summary>
        protected void ApplySettings(DetectorSettings settings, string xml)
        {
            // Null settings or empty xml leave the settings at their defaults.
            if (settings != null && !string.IsNullOrEmpty(xml))
            {
                // verify that the settings is a IPersistsXML
                IPersistsXML localSettings = (IPersistsXML)settings;
                if (localSettings != null)
                {
                    // wrap description in Settings element because the current
                    // implementation of IPersistsXML expects a Settings element.
                    var doc = new XmlDocument();
                    // No resolver, so external entities in the settings text are not fetched.
                    doc.XmlResolver = null;
                    // The fragment is wrapped so several sibling elements form one document;
                    // malformed text throws here, outside the try.
                    doc.LoadXml("<Settings>" + xml + "</Settings>");

                    try
                    {
                        localSettings.Load(doc.DocumentElement);
                    }
                    catch
                    {
                        // I call this code with garbled data all the time, so I must swallow the exception here.
                        settings = null;
                    }
                }
            }
        }
        #endregion

        #region Object overrides
        public override string ToString()
        {
            return Name;
        } 
        #endregion
    }
}
