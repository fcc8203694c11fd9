/*
 * Describes one detector in a protocol: its name, an optional numeric Id, a version, and a
 * settings description holding key/value pairs and input source descriptions. Save writes a
 * Detector element with the name under ID and a Settings element. Load reads both back through
 * LoadSettingsFromXml, which also serves the constructor that takes raw settings XML.
 */
using System;
using System.Xml;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
    public class AnalysisProtocolEntry : IAnalysisProtocolEntry, IPersistsXML
    {
        private static class Schema
        {
            internal const string Detector = "Detector";
            /// <summary>
            /// The entry name is stored in an element called ID.
            /// </summary>
            internal const string Name = "ID";
            internal const string Settings = "Settings";
            internal const string InputSource = "InputSource";
        }

        public AnalysisProtocolEntry()
            : this(string.Empty)
        {
        }

        public AnalysisProtocolEntry(string name)
        {
            Name = name;
            SettingsDescription = new DetectorSettingsDescription();
        }

        public AnalysisProtocolEntry(string name, Version version)
            : this(name)
        {
            Version = version;
        }

        public AnalysisProtocolEntry(int id, string name, Version version)
            : this(name, version)
        {
            Id = id;
        }

        public AnalysisProtocolEntry(string name, string settingsXml)
            : this(name)
        {
            LoadSettingsFromXml(settingsXml);
        }

        public int? Id { get; protected set; }

        public string Name { get; protected set; }

        public Version Version { get; protected set; }

        public DetectorSettingsDescription SettingsDescription { get; set; }

        /// <summary>
        /// Applies the setting.
        /// </summary>
        public void ApplySettings(DetectorSettings settings)
        {
            SettingsDescription = settings.GetDetectorSettingsDescription();
        }

        #region IAnalysisProtocolEntry
        public IAnalysisProtocolEntry Clone(bool resetId)
        {
            // MemberwiseClone shares Name and Version; only the settings description is copied, so
            // edits to the clone's settings do not reach this entry.
            var entry = (AnalysisProtocolEntry)MemberwiseClone();
            entry.SettingsDescription = SettingsDescription.Copy();

            if (resetId)
            {
                entry.Id = null;
            }

            return entry;
        }
        #endregion

        /// <summary>
        /// InputSource children become input source descriptions, and every other child becomes a
        /// key/value pair from its element name and inner text; blank input leaves the description
        /// as constructed.
        /// </summary>
        private void LoadSettingsFromXml(string settingsXml)
        {
            if (settingsXml.IsNullOrWhiteSpace())
            {
                return;
            }

            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(settingsXml);

            // The root element must be Settings; otherwise SelectSingleNode returns null and
            // reading ChildNodes throws.
            foreach (XmlNode node in doc.SelectSingleNode("Settings").ChildNodes)
            {
                if (node.Name == "InputSource")
                {
                    var dev = new InputSourceDescription();
                    var p = dev as IPersistsXML;
                    p?.Load(node);

                    SettingsDescription.Add(dev);
                }
                else
                {
                    SettingsDescription.Add(node.Name, node.InnerText);
                }
            }
        }

        #region IPersists

        void IPersistsXML.Save(XmlWriter writer)
        {
            writer.WriteStartElement(Schema.Detector);

            writer.WriteElementString(Schema.Name, Name);

            writer.WriteStartElement(Schema.Settings);
            foreach (var pair in SettingsDescription.AllKeyValuePairs())
            {
                // Values are written with ToString, so a reload brings them back as inner-text
                // strings.
                writer.WriteElementString(pair.Key, pair.Value.ToString());
            }

            foreach (var device in SettingsDescription.InputSourceSettings)
            {
                // Each device gets its own InputSource element, and on load that element is handed
                // to the description's Load.
                writer.WriteStartElement(Schema.InputSource);

                var p = device as IPersistsXML;
                p?.Save(writer);

                writer.WriteEndElement();
            }

            writer.WriteEndElement(); //Settings

            writer.WriteEndElement();
        }

        void IPersistsXML.Load(XmlNode node)
        {
            // Both ID and Settings children must exist; if one is missing the indexer returns null
            // and the member access throws.
            Name = node[Schema.Name].InnerText;

            // The Settings element is serialized again with OuterXml, so it goes through the same
            // parsing path as the string constructor.
            LoadSettingsFromXml(node[Schema.Settings].OuterXml);
        }

        bool IPersistsXML.IsDirty
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
