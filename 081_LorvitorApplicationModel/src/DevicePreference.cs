/*
 * Holds a named device preference made of identifying fields and a list of per-device entries,
 * each tying a device ID and serial to a recording template name and an enabled flag. Callers
 * change the entries only through Add, CreateNew, Remove and Clear, and read them through a copied
 * array or Find. For storage, the scalar fields map to record columns, and the entries are written
 * as XML fragments inside one wrapping element in the data column. ReadFrom parses these back with
 * the same per-entry FromXML that Clone uses.
 */
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Lorvitor.ApplicationModel
{
    public class DevicePreference: IDbSerializable
    {
        /// <summary>
        /// Entries are kept in insertion order, and Find returns the earliest match.
        /// </summary>
        List<DevicePreferenceEntry> _entries = new List<DevicePreferenceEntry>(); 

        public string Name { get; set; }
        public string DeviceID { get; set; }
        public string DeviceSerial { get; set; }
        public string Description { get; set; }

        public string DisplayTemplateID { get; set; }

        #region Methods

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Copies Name, DeviceSerial and DeviceID, and rebuilds every entry through an XML
        /// round-trip so the copy shares no entry objects with this instance.
        /// SelectedRecordingTemplate is not written to the XML, so it is null on cloned entries.
        /// </summary>
        public DevicePreference Clone()
        {
            var p = new DevicePreference();

            p.Name = this.Name;
            p.DeviceSerial = this.DeviceSerial;
            p.DeviceID = this.DeviceID;  

            foreach (DevicePreferenceEntry entry in this.Items)
            {
                string xml = entry.ToXML();
                p.Add(DevicePreferenceEntry.FromXML(xml));
            }
            return p;
        }

        /// <summary>
        /// With add false the entry is only constructed, which lets the caller fill it in before
        /// passing it to Add.
        /// </summary>
        public DevicePreferenceEntry CreateNew(bool add)
        {
            var pe = new DevicePreferenceEntry();
            if (add)
            {
                _entries.Add(pe);
            }
            return pe;
        }

        /// <summary>
        /// The duplicate check compares references, because DevicePreferenceEntry does not override
        /// equality. Two distinct entries with the same device ID and serial are therefore both
        /// kept.
        /// </summary>
        public void Add(DevicePreferenceEntry preferenceEntry)
        {
            if (_entries.Contains(preferenceEntry))
                return;

            _entries.Add(preferenceEntry);
        }

        public bool Remove(DevicePreferenceEntry preferenceEntry)
        {
            return _entries.Remove(preferenceEntry);
        }

        public void Clear()
        {
            _entries.Clear();
        }

        /// <summary>
        /// Returns a new array on each access, so changing that array does not affect the stored
        /// list.
        /// </summary>
        public DevicePreferenceEntry[] Items
        {
            get
            {
                return _entries.ToArray();
            }
        }

        /// <summary>
        /// Both the ID and the serial must match, compared ignoring case under the current culture,
        /// and string.Compare treats two nulls as equal. Returns null when nothing matches.
        /// </summary>
        public DevicePreferenceEntry Find(string deviceID, string deviceSerial)
        {
            return _entries.Find(e => string.Compare(deviceID, e.DeviceID, StringComparison.CurrentCultureIgnoreCase) == 0
                && string.Compare(deviceSerial, e.DeviceSerial, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        #endregion

        /// <summary>
        /// Settings for one device. Only DeviceID, DeviceSerial, RecordingTemplate and Enabled are
        /// written to XML.
        /// </summary>
        public class DevicePreferenceEntry
        {
            #region Schema

            /// <summary>
            /// ToXML and FromXML share these element names. Renaming one changes the stored format,
            /// and existing data would then no longer be read.
            /// </summary>
            internal static class Schema
            {
                internal const string Name = "Name";
                internal const string DeviceID = "DeviceID";
                internal const string DeviceSerial = "DeviceSerial";
                internal const string RecordingTemplate = "RecordingTemplate";
                internal const string Enabled = "Enabled";

                internal const string DevicePreferenceEntry = "DevicePreferenceEntry";
            }

            #endregion

            #region Properties

            public string DeviceID { get; set; }
            public string DeviceSerial { get; set; }
            public string RecordingTemplate { get; set; }
            public bool Enabled { get; set; }

            /// <summary>
            /// Runtime-only reference that ToXML does not serialize.
            /// </summary>
            public RecordingTemplate SelectedRecordingTemplate { get; set; }

            #endregion

            #region Methods

            /// <summary>
            /// Produces a fragment without an XML declaration, so several fragments can be joined
            /// under one parent, as WriteTo does. Enabled is written as 1 or 0.
            /// </summary>
            public string ToXML()
            {
                StringWriter sw = new StringWriter();
                XmlTextWriter w = new XmlTextWriter(sw );
                
                //<DevicePreferenceEntry>
                w.WriteStartElement(Schema.DevicePreferenceEntry);
                w.WriteElementString(Schema.DeviceID, this.DeviceID);
                w.WriteElementString(Schema.DeviceSerial, this.DeviceSerial);
                w.WriteElementString(Schema.RecordingTemplate, RecordingTemplate);
                w.WriteElementString(Schema.Enabled, this.Enabled ? "1": "0");
                
                w.WriteEndElement(); //</DevicePreferenceEntry>

                return sw.GetStringBuilder().ToString();
            }

            /// <summary>
            /// Returns null when the text does not parse or when the DeviceID or DeviceSerial
            /// element is absent, and parse errors are swallowed. A missing RecordingTemplate
            /// leaves null and a missing Enabled leaves false. Enabled is true only for the exact
            /// text 1.
            /// </summary>
            public static DevicePreferenceEntry FromXML(string xml)
            {
                DevicePreferenceEntry entry = null;

                try
                {
                    XmlDocument doc = new XmlDocument();
                    // Stops the document from resolving external resources while it loads.
                    doc.XmlResolver = null;
                    doc.LoadXml(xml);

                    XmlNode root = doc.DocumentElement;

                    if ((root[Schema.DeviceID] != null)
                        && (root[Schema.DeviceSerial] != null))
                    {
                        entry = new DevicePreferenceEntry();
                        entry.DeviceID = root[Schema.DeviceID].InnerText;
                        entry.DeviceSerial = root[Schema.DeviceSerial].InnerText;
                        if (root[Schema.RecordingTemplate] != null)
                        {
                            entry.RecordingTemplate = root[Schema.RecordingTemplate].InnerText;
                        }
                        if (root[Schema.Enabled] != null)
                        {
                            entry.Enabled = root[Schema.Enabled].InnerText == "1";
                        }
                    }
                }
                catch { }

                return entry;
            }

            #endregion
        }


        #region IDbSerializable Members

        /// <summary>
        /// Declares the column names that WriteTo and ReadFrom use as record keys. The entries XML
        /// goes in the data text column.
        /// </summary>
        public DbSchema GetSchema()
        {
            var ds = new DbSchema("device", "preferences");
            
            ds.AddField("name", FieldType.Text);
            ds.AddField("device_id", FieldType.Text);
            ds.AddField("serial", FieldType.Text);
            ds.AddField("data", FieldType.Text);
            ds.AddField("data", FieldType.Text);
            ds.AddField("Description", FieldType.Text);
            ds.AddField("DisplayId", FieldType.Text);

            return ds;
        }

        public void WriteTo(Record record)
        {
            record["name"] = Name;
            record["device_id"] = this.DeviceID;
            record["serial"] = this.DeviceSerial;
            record["Description"] = this.Description;
            record["DisplayId"] = this.DisplayTemplateID;

            // The single DevicePreferenceEntries root turns the joined fragments into a
            // well-formed document that ReadFrom can load.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(@"<DevicePreferenceEntries>");

            foreach (DevicePreferenceEntry de in _entries)
            {
                sb.AppendLine(de.ToXML());
            }

            sb.AppendLine(@"</DevicePreferenceEntries>");
            record["data"] = sb.ToString();
        }

        public void ReadFrom(Record record)
        {
            // These direct casts throw if a column holds a non-string value, while null values
            // pass through.
            Name = (string)record["name"];
            DeviceID = (string)record["device_id"];
            DeviceSerial = (string)record["serial"];
            Description = (string)record["Description"];
            DisplayTemplateID = (string)record["DisplayId"];

            // Existing entries are not cleared first, so parsed entries are appended to any
            // already present.
            string xml = record["data"] as string;

            if (!string.IsNullOrEmpty(xml))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(xml);

                    // Only direct children of the root named DevicePreferenceEntry are read. Each
                    // is reparsed from its own markup, and any that lack an ID or serial come back
                    // null and are skipped.
                    XmlNodeList deviceEntries = doc.DocumentElement.SelectNodes(@"./DevicePreferenceEntry");
                    foreach (XmlNode entryNode in deviceEntries)
                    {
                        DevicePreferenceEntry entry = DevicePreferenceEntry.FromXML(entryNode.OuterXml);

                        if (entry != null)
                        {
                            Add(entry);
                        }
                    }
                }
                catch { }
            }
        }
        #endregion
    }
}
