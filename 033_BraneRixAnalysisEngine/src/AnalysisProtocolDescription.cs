/*
 * Stores a protocol as a database record in the configuration table analysis_protocol_xml: a name,
 * the protocol's XML text, and subject and recording identifiers. One constructor serializes a
 * live protocol through its IPersistsXML.Save. AnalysisProtocol's own constructor parses
 * XmlDescription back. WriteTo and ReadFrom map the four properties to the columns declared in
 * GetSchema.
 */
using System.IO;
using System.Xml;
using BraneRix.AnalysisEngine.Resources;
using BraneRix.ComponentModel;

namespace BraneRix.AnalysisEngine
{
    public class AnalysisProtocolDescription : IDbSerializable
    {
        public AnalysisProtocolDescription()
        {
            Name = string.Empty;
            XmlDescription = string.Empty;
            SubjectID = string.Empty;
            RecordingID = string.Empty;
        }

        public AnalysisProtocolDescription(string name, string xmlDescription)
        {
            Name = name;
            XmlDescription = xmlDescription;
            SubjectID = string.Empty;
            RecordingID = string.Empty;
        }

        /// <summary>
        /// The protocol must implement IPersistsXML, since Save is called through the cast. An
        /// empty or null name is stored as Strings.Unknown, while the XML itself still carries the
        /// original Name element.
        /// </summary>
        public AnalysisProtocolDescription(IAnalysisProtocol protocol)
        {
            var sw = new StringWriter();
            var writer = new XmlTextWriter(sw) {Formatting = Formatting.Indented};
            string name = protocol.Info.Name;

            if (string.IsNullOrEmpty(name))
            {
                name = Strings.Unknown;
            }

            Name = name;
            var persist = protocol as IPersistsXML;
            persist.Save(writer);
            XmlDescription = sw.GetStringBuilder().ToString();
            SubjectID = protocol.Info.SubjectID;
            RecordingID = protocol.Info.RecordingID;
        }

        public string Name { get; set; }
        public string XmlDescription { get; set; }
        public string SubjectID { get; set; }
        public string RecordingID { get; set; }

        #region IDbSerializable Members

        DbSchema IDbSerializable.GetSchema()
        {
            var sd = new DbSchema("configuration", "analysis_protocol_xml");

            sd.AddField("name", FieldType.Text, true);
            sd.AddField("subject_identifier", FieldType.Text);
            sd.AddField("recording_identifier", FieldType.Text);
            sd.AddField("protocol", FieldType.Text);

            return sd;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            record["name"] = Name;
            record["subject_identifier"] = SubjectID;
            record["recording_identifier"] = RecordingID;
            record["protocol"] = XmlDescription;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            // The as casts turn any non-string column value, including null, into null rather than
            // throwing.
            Name = record["name"] as string;
            SubjectID = record["subject_identifier"] as string;
            RecordingID = record["recording_identifier"] as string;
            XmlDescription = record["protocol"] as string;
        }

        #endregion
    }
}
