/*
 * Base for plugins that build detectors and their settings; subclasses supply identity, category,
 * version, the detector and default settings. Licensing is decided by actually creating a detector
 * and disposing it. Settings can be built from a DetectorSettingsDescription or loaded from an XML
 * fragment.
 */
using System;
using System.Xml;

namespace Lorvitor.ComponentModel
{
	public abstract class DetectorPlugin : IDetectorPlugin, IPlugin
	{
        private PluginStatus _status;

        public abstract string Category { get; }

		public abstract IDetector CreateDetector();

		public abstract DetectorSettings CreateSettings();

		public abstract string Name { get; }

		public abstract string ID { get; }

        public abstract Version Version { get; }

		public virtual string[] DependsOn => Array.Empty<string>();

		public LicensingStatus Licensing
        {
            get
            {
                try
                {
                    // Only a LicenseException from creating or disposing the detector marks the
                    // license invalid; an exception of any other type propagates to the caller.
                    IDisposable disposable = CreateDetector() as IDisposable;
                    disposable?.Dispose();
                    return LicensingStatus.HasValidLicense;
                }
                catch (System.ComponentModel.LicenseException)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
            }
        }

		public DetectorSettings CreateSettings(DetectorSettingsDescription detectorSettingsDescription)
		{
			// Fresh settings from the subclass overload are overlaid with the description, so this
			// depends on that overload returning a non-null object.
			DetectorSettings settings = CreateSettings();
			settings.ApplyDetectorSettingsDescription(detectorSettingsDescription);
			return settings;
		}
		
		public virtual string Description => string.Empty;
        
        public PluginType Type => PluginType.Detector;

        public PluginStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public override string ToString()
        {
            return Name;
        }

		protected void ApplySettings(DetectorSettings settings, string xml)
        {
            if (settings != null && !string.IsNullOrEmpty(xml))
            {
                if (settings is IPersistsXML persistsXML)
                {
                    // The fragment is wrapped in one root element so XML with several top-level
                    // elements still parses; parse errors are not caught, only those from Load.
                    // Settings that are null or lack IPersistsXML, and empty xml, leave everything
                    // unchanged.
                    XmlDocument document = new XmlDocument { XmlResolver = null };
                    document.LoadXml("<root>" + xml + "</root>");
                    try
                    {
                        persistsXML.Load(document.DocumentElement);
                    }
                    catch
                    {
                        settings = null;
                    }
                }
            }
        }
	}
}
