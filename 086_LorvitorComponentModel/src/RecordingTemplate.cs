/*
 * Holds a recording setup of channels, sensor channels, schedules, references and a property bag,
 * along with identifying text fields, and converts it to and from XML. ToXML writes scalar
 * elements first and then only the non-empty collections, with each child inserting its own XML
 * verbatim. FromXml reads whichever elements are present and leaves the constructor defaults for
 * missing ones. Clone relies on this round trip and then copies the flags the XML does not carry.
 * FromRecording builds a template holding one channel per signal of a recording.
 */
using System.IO;
using System.Linq;
using System.Xml;

namespace Lorvitor.ComponentModel
{
    public class RecordingTemplate
    {
        /// <summary>
        /// These constant values equal the element names that ToXML writes and FromXml reads
        /// literally.
        /// </summary>
        public static class Schema
        {
            internal const string RecordingTemplate = "RecordingTemplate";
            internal const string Name = "Name";
            internal const string TemplateID = "TemplateID";
            internal const string RecordingID = "RecordingID";
            internal const string DeviceType = "DeviceType";
            internal const string StudyType = "StudyType";
            internal const string Description = "Description";
            internal const string Channels = "Channels";
            internal const string HASH = "HASH";
            internal const string Tags = "Tags";
            internal const string Properties = "Properties";
            internal const string SPPChannels = "SPPChannels";
            internal const string Files = "Files";
            internal const string File = "File";
            internal const string Schedules = "Schedules";
            internal const string References = "References";
        }
        public RecordingTemplate()
        {
            // Each new template gets a fresh GUID string. FromXml overwrites it whenever a
            // TemplateID element exists, so a clone keeps the source's id.
            TemplateID = System.Guid.NewGuid().ToString();
            SPPChannels = new SPPTemplates();
            Channels = new ChannelTemplates();
            Properties = new PropertyBag();
            Schedules = new ScheduleTemplates();
            References = new ReferenceTemplates();            
            // Strings start empty rather than null, so a template that is never filled still
            // writes empty elements.
            Description = string.Empty;
            Name = string.Empty;
            RecordingID = string.Empty;
            DeviceType = string.Empty;
            HASH = string.Empty;
            Tags = string.Empty;
            StudyType = string.Empty;
        }

        /// <summary>
        /// Neither flag is written to XML; Clone copies them separately after the round trip.
        /// </summary>
        public bool IsGlobal { get; set; }
        public bool IsFromDevice { get; set; }

        public string TemplateID { get; set; }
        public string Name { get; set; }
        public string RecordingID { get; set; }
        public string DeviceType { get; set; }
        public string StudyType { get; set; }
        public string Description { get; set; }

        public string HASH { get; set; }
        public string Tags { get; set; }
       
        /// <summary>
        /// These collections are created in the constructor and never replaced, because the setters
        /// are private. Callers change their contents, not the instances.
        /// </summary>
        public PropertyBag Properties { get; private set; }
        public ChannelTemplates Channels { get; private set; }
        public SPPTemplates SPPChannels { get; private set; }

        public ScheduleTemplates Schedules { get; private set; }

        // the recording type page: the template's sensors cleared, and a recording type's sensors added
        // (those of a device the template has none of)
        public void ClearSppChannelsFromTemplate() => SPPChannels.Clear();

        public void AddSppChannelsToTemplate(RecordingType recordingType)
        {
            // The device filter is evaluated once over the template's current channels, and ToList
            // snapshots the result before anything is added. As a result, several channels of the
            // same new device are all added. For example, if the template already has device A and
            // the type has A1, B1 and B2, then B1 and B2 are added.
            foreach (var spp in recordingType.SPPChannels.Where(spp => !SPPChannels.ContainsDeviceId(spp.DeviceID)).ToList())
                SPPChannels.Add(spp);
        }

        public ReferenceTemplates References { get; private set; }

        /// <summary>
        /// Neither flag is in the XML. Clone copies IsTemporary but not IsTranslated, so a clone's
        /// IsTranslated is false.
        /// </summary>
        public bool IsTranslated { get; set; }
        public bool IsTemporary { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public RecordingTemplate Clone()
        {
            // FromXml returns null only when the root element is missing, and ToXML always writes
            // that root.
            var clone = FromXml(ToXML());
            clone.IsFromDevice = IsFromDevice;
            clone.IsGlobal = IsGlobal;
            clone.IsTemporary = IsTemporary;
            return clone;
        }

        public string ToXML()
        {
            
            using (var stringWriter = new StringWriter())
            {
                using (var xmlTextWriter = new XmlTextWriter(stringWriter))
                {         
                    var output = xmlTextWriter;

                    // No document declaration is written, so the result is a bare element that
                    // FromXml or a parent writer can embed.
                    output.WriteStartElement("RecordingTemplate");

                    output.WriteElementString("Name", Name);
                    output.WriteElementString("TemplateID", TemplateID);
                    output.WriteElementString("RecordingID", RecordingID);
                    output.WriteElementString("HASH", HASH);
                    output.WriteElementString("Tags", Tags);
                    output.WriteElementString("DeviceType", DeviceType);
                    output.WriteElementString("StudyType", StudyType);
                    output.WriteElementString("Description", Description);

                    // Properties is always written, even when empty. The collections below are
                    // written only when non-empty, and FromXml treats their absence as empty.
                    output.WriteStartElement("Properties");
                    // WriteRaw inserts the child string without escaping or checking it, so each
                    // child's ToXML must produce well-formed XML.
                    output.WriteRaw(Properties.ToXml());
                    output.WriteEndElement();

                    if (Channels.Count > 0)
                    {
                        output.WriteStartElement("Channels");
                        // Null channel entries are skipped here; the other collections are written
                        // without this filter.
                        foreach (ChannelTemplate channel in Channels.Where(x => x != null))
                        {
                            output.WriteRaw(channel.ToXML());
                        }
                        output.WriteEndElement();
                    }

                    if (SPPChannels.Count > 0)
                    {
                        output.WriteStartElement("SPPChannels");
                        foreach (SPPTemplate channel in SPPChannels)
                        {
                            output.WriteRaw(channel.ToXML());
                        }
                        output.WriteEndElement();
                    }

                    if (Schedules.Count > 0)
                    {
                        output.WriteStartElement("Schedules");
                        foreach (ScheduleTemplate schedule in Schedules)
                        {
                            output.WriteRaw(schedule.ToXML());
                        }
                        output.WriteEndElement();
                    }

                    if (References.Count > 0)
                    {
                        output.WriteStartElement("References");
                        foreach (ReferenceTemplate reference in References)
                        {
                            output.WriteRaw(reference.ToXML());
                        }

                        output.WriteEndElement();
                    }
                    
                    output.WriteEndElement();

                    return stringWriter.ToString();
                }                            
            }
        }

        /// <summary>
        /// A template with one channel for each signal of the recording.
        /// </summary>
        public static RecordingTemplate FromRecording(IRecording recording)
        {
            // Apart from the channels, the template keeps constructor defaults, including a new
            // TemplateID.
            var template = new RecordingTemplate();
            // Signals for which ChannelTemplate.FromSignal returns null get no channel.
            foreach (var channel in recording.Signals.Select(ChannelTemplate.FromSignal).Where(channel => channel != null))
                template.Channels.Add(channel);
            return template;
        }

        public static RecordingTemplate FromXml(string xml)
        {
            var doc = new XmlDocument();
            // Malformed XML makes LoadXml throw rather than return null.
            doc.LoadXml(xml);
            var node = doc["RecordingTemplate"];

            // Well-formed XML whose root is not RecordingTemplate yields null instead of an
            // exception.
            if (node == null)
            {
                return null;
            }

            var recordingTemplate = new RecordingTemplate();
            
            if (node["Name"] != null)
            {
                recordingTemplate.Name = node["Name"].InnerText;
            }

            if (node["TemplateID"] != null)
            {
                recordingTemplate.TemplateID = node["TemplateID"].InnerText;
            }

            if (node["RecordingID"] != null)
            {
                recordingTemplate.RecordingID = node["RecordingID"].InnerText;
            }
            if (node["HASH"] != null)
            {
                recordingTemplate.HASH = node["HASH"].InnerText;
            }
            if (node["Tags"] != null)
            {
                recordingTemplate.Tags = node["Tags"].InnerText;
            }

            if (node["DeviceType"] != null)
            {
                recordingTemplate.DeviceType = node["DeviceType"].InnerText;
            }

            if (node["StudyType"] != null)
            {
                recordingTemplate.StudyType = node["StudyType"].InnerText;
            }

            if (node["Description"] != null)
            {
                recordingTemplate.Description = node["Description"].InnerText;
            }

            if (node["Properties"] != null)
            {
                // The element's inner XML is parsed into a separate bag, which is then added to
                // the bag the constructor created.
                var properties = new PropertyBag();
                properties.ReadXml(node["Properties"].InnerXml);
                recordingTemplate.Properties.Add(properties);
            }

            if (node["Channels"] != null)
            {
                // Each child node goes through ChannelTemplate.FromXML, and nodes that produce
                // null are dropped. The other collections below follow the same pattern.
                foreach (var channel in node["Channels"].ChildNodes.Cast<XmlNode>().Select(ChannelTemplate.FromXML).Where(channel => channel != null))
                {
                    recordingTemplate.Channels.Add(channel);
                }
            }

            if (node["SPPChannels"] != null)
            {
                foreach (var channel in node["SPPChannels"].ChildNodes.Cast<XmlNode>().Select(SPPTemplate.FromXML).Where(channel => channel != null))
                {
                    recordingTemplate.SPPChannels.Add(channel);
                }
            }

            if (node["Schedules"] != null)
            {
                foreach (ScheduleTemplate schedule in node["Schedules"].ChildNodes.Cast<XmlNode>().Select(ScheduleTemplate.FromXML).Where(schedule => schedule != null))
                {
                    recordingTemplate.Schedules.Add(schedule);
                }
            }

            if (node["References"] != null)
            {
                foreach (ReferenceTemplate reference in node["References"].ChildNodes.Cast<XmlNode>().Select(ReferenceTemplate.FromXML).Where(reference => reference != null))
                {
                    recordingTemplate.References.Add(reference);
                }
            }
            return recordingTemplate;
        }
    }
}
