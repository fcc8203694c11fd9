/*
 * Keeps a named set of per-device preference entries for one device and stores it in a database
 * record. The scalar properties map one-to-one to record fields. The entry list goes into the
 * single data field as XML: WriteTo wraps each entry's ToXML output in a DevicePreferenceEntries
 * root, and ReadFrom parses that root back, rebuilding each child through FromXML and Add. Entry
 * XML that cannot be used is dropped instead of raising an error. Clone reuses the same ToXML and
 * FromXML round trip to copy entries.
 */
using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace BraneRix.ComponentModel
{
    // A user device selected preference.
    public class DevicePreference : BraneRix.ComponentModel.IDbSerializable      
    {
        /// <summary>
        /// Backing list for Items, Add, Remove, Clear and Find; it keeps insertion order, and
        /// WriteTo writes the entries in that order.
        /// </summary>
        List<DevicePreferenceEntry> _entries = new List<DevicePreferenceEntry>();

        /// <summary>
        /// One device setting inside the preference; only DeviceID, DeviceSerial, RecordingTemplate
        /// and Enabled are written to XML, so SelectedRecordingTemplate exists only in memory.
        /// </summary>
        public class DevicePreferenceEntry
        {
            public string DeviceID { get; set; }
            public string DeviceSerial { get; set; }
            public string RecordingTemplate { get; set; }
            public bool Enabled { get; set; }
            public RecordingTemplate SelectedRecordingTemplate { get; set; }

            /// <summary>
            /// Writes a standalone DevicePreferenceEntry element with no XML declaration, because
            /// WriteStartDocument is never called, which lets WriteTo place several of these side
            /// by side inside one root.
            /// </summary>
            public string ToXML()
            {
                System.IO.StringWriter textString = new System.IO.StringWriter();
                XmlTextWriter writer = new XmlTextWriter(textString);

                writer.WriteStartElement(Schema.DevicePreferenceEntry);
                writer.WriteElementString(Schema.DeviceID, this.DeviceID);
                writer.WriteElementString(Schema.DeviceSerial, this.DeviceSerial);
                writer.WriteElementString(Schema.RecordingTemplate, this.RecordingTemplate);
                // Enabled is stored as the text 1 or 0; FromXML treats only the exact text 1 as
                // true.
                writer.WriteElementString(Schema.Enabled, Enabled ? "1" : "0");
                writer.WriteEndElement();

                return textString.GetStringBuilder().ToString();
            }

            /// <summary>
            /// Returns null when the text is not well-formed XML or the root lacks a DeviceID or
            /// DeviceSerial child, so callers must check for null; the root element's own name is
            /// not checked. A missing RecordingTemplate leaves that property null, and a missing
            /// Enabled leaves it false.
            /// </summary>
            public static DevicePreferenceEntry FromXML(string xml)
            {
                DevicePreferenceEntry entry = null;

                try
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, external resources referenced by the text are not fetched
                    // while it loads.
                    document.XmlResolver = null;
                    document.LoadXml(xml);

                    XmlNode node = document.DocumentElement;
                    if (node[Schema.DeviceID] != null && node[Schema.DeviceSerial] != null)
                    {
                        entry = new DevicePreferenceEntry();
                        entry.DeviceID = node[Schema.DeviceID].InnerText;
                        entry.DeviceSerial = node[Schema.DeviceSerial].InnerText;

                        if (node[Schema.RecordingTemplate] != null)
                        {
                            entry.RecordingTemplate = node[Schema.RecordingTemplate].InnerText;
                        }

                        if (node[Schema.Enabled] != null)
                        {
                            entry.Enabled = node[Schema.Enabled].InnerText == "1";
                        }
                    }
                }
                catch (Exception)
                {
                    //Catch exceptions since this is XML serialization
                }


                return entry;
            }

            /// <summary>
            /// Element names shared by ToXML and FromXML; renaming one changes the stored format,
            /// and FromXML would then no longer read data saved earlier.
            /// </summary>
            internal struct Schema
            {
                internal const string Name = "Name";
                internal const string DeviceID = "DeviceID";
                internal const string DeviceSerial = "DeviceSerial";
                internal const string RecordingTemplate = "RecordingTemplate";
                internal const string Enabled = "Enabled";
                internal const string DevicePreferenceEntry = "DevicePreferenceEntry";
            }
        }
        
        public String Name { get; set; }
        public String DeviceID { get; set; }
        public String DeviceSerial { get; set; }
        public String Description { get; set; }
        public String DisplayTemplateID { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Copies Name, DeviceID and DeviceSerial and rebuilds each entry from its XML text, so the
        /// clone's entries are separate objects; Description, DisplayTemplateID and each entry's
        /// SelectedRecordingTemplate are not carried over.
        /// </summary>
        public DevicePreference Clone()
        {
            DevicePreference newPref = new DevicePreference();
            newPref.Name = this.Name;
            newPref.DeviceSerial = this.DeviceSerial;
            newPref.DeviceID = this.DeviceID;

            foreach (DevicePreferenceEntry entry in this.Items)
            {
                string xml = entry.ToXML();
                newPref.Add(DevicePreferenceEntry.FromXML(xml));
            }

            return newPref;
        }
        /// <summary>
        /// Always returns a fresh entry; when add is true it is also appended here, otherwise the
        /// caller must pass it to Add to keep it.
        /// </summary>
        public DevicePreferenceEntry CreateNew(bool add)
        {
            DevicePreferenceEntry entry = new DevicePreferenceEntry();
            
            if (add == true)
            {
                this._entries.Add(entry);
            }

            return entry;
        }
        
        /// <summary>
        /// Duplicates are judged by List.Contains, which uses Equals; the entry class does not
        /// override it, so only the same object is refused, and two entries with equal IDs can both
        /// be stored.
        /// </summary>
        public void Add(DevicePreferenceEntry preferenceEntry)
        {
            if (this._entries.Contains(preferenceEntry))
            {
                return;
            }
            else
            {
                this._entries.Add(preferenceEntry);
            }
        }
        public bool Remove(DevicePreferenceEntry preferenceEntry)
        {
            return this._entries.Remove(preferenceEntry);
        }
        public void Clear()
        {
            this._entries.Clear();
        }
        /// <summary>
        /// Returns a copy of the list, so changes to the array do not reach the preference; use
        /// Add, Remove or Clear instead.
        /// </summary>
        public DevicePreferenceEntry[] Items
        {
            get
            {
                return this._entries.ToArray();
            }
        }
        /// <summary>
        /// Matches both DeviceID and DeviceSerial ignoring case and returns the first match or
        /// null; for example, Find("t3", "ab12") matches an entry holding T3 and AB12.
        /// </summary>
        public DevicePreferenceEntry Find(String deviceID, String deviceSerial)
        {
            return this._entries.Find(e => String.Compare(deviceID, e.DeviceID, true) == 0 && String.Compare(deviceSerial, e.DeviceSerial, true) == 0);
        }

        #region IDbSerializable Members

        /// <summary>
        /// Get the schema for this object
        /// </summary>
        public DbSchema GetSchema()
        {
            // The field names declared here must match the keys WriteTo and ReadFrom use on the
            // record; the entry list is held in the data field as text.
            DbSchema schema = new DbSchema("device", "preferences");
            schema.AddField("name", FieldType.Text);
            schema.AddField("device_id", FieldType.Text);
            schema.AddField("serial", FieldType.Text);
            schema.AddField("data", FieldType.Text);
            schema.AddField("data", FieldType.Text);
            schema.AddField("Description", FieldType.Text);
            schema.AddField("DisplayId", FieldType.Text);

            return schema;
        }

        /// <summary>
        /// Write this object to the database record.
        /// </summary>
        public void WriteTo(Record record)
        {
            record["name"] = Name;
            record["device_id"] = this.DeviceID;
            record["serial"] = this.DeviceSerial;
            record["Description"] = this.Description;
            record["DisplayId"] = this.DisplayTemplateID;

            // With no entries this still writes an empty DevicePreferenceEntries root, which
            // ReadFrom parses into no entries.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("<DevicePreferenceEntries>");
            foreach (DevicePreferenceEntry entry in _entries)
            {
                stringBuilder.AppendLine(entry.ToXML());
            }
            stringBuilder.AppendLine("</DevicePreferenceEntries>");

            record["data"] = stringBuilder.ToString();
        }

        /// <summary>
        /// Read the data from a database record.
        /// </summary>
        public void ReadFrom(Record record)
        {
            // Each cast gives null for a null field but throws if a field holds something other
            // than a string.
            this.Name = (String)record["name"];
            this.DeviceID = (String)record["device_id"];
            this.DeviceSerial = (String)record["serial"];
            this.Description = (String)record["Description"];
            this.DisplayTemplateID = (String)record["DisplayId"];

            // Entries read here are appended to any already present, because the list is not
            // cleared first; any error while parsing is swallowed, leaving the entries added so
            // far.
            String xmlData = record["data"] as String;
            if (String.IsNullOrEmpty(xmlData) == false)
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.XmlResolver = null;
                    document.LoadXml(xmlData);

                    // Only direct children of the root named DevicePreferenceEntry are read; each
                    // is reparsed from its OuterXml, and children FromXML rejects are skipped.
                    XmlNodeList nodes = document.DocumentElement.SelectNodes("./DevicePreferenceEntry");
                    DevicePreferenceEntry prefEntry = null;

                    foreach (XmlNode node in nodes)
                    {
                        prefEntry = DevicePreferenceEntry.FromXML(node.OuterXml);
                        if (prefEntry != null)
                        {
                            this.Add(prefEntry);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        #endregion
    }// DevicePreference
}
