/*
 * Holds a named analysis protocol as indented XML text and maps it to and from a database record.
 * To build a description from a live protocol, the protocol saves itself through an XML writer
 * into an in-memory string. The schema declares name with the flag set, and subject, recording and
 * protocol without it. Only name and protocol are written and read.
 */
using System.IO;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.LocalSettingsProviders.Models
{
    class AnalysisProtocolDescription : IDbSerializable
    {
        public AnalysisProtocolDescription()
        {
            Name = "";
            XmlDescription = "";
        }

        public AnalysisProtocolDescription(string name, string xmlDescription = "")
        {
            Name = name;
            XmlDescription = xmlDescription;
        }

        /// <summary>
        /// A protocol that does not implement IPersistsXML never touches the writer, so
        /// XmlDescription comes out as an empty string.
        /// </summary>
        public AnalysisProtocolDescription(IAnalysisProtocol protocol)
        {
            var xw = new StringWriter();
            var t = new XmlTextWriter(xw) {Formatting = Formatting.Indented};

            var name = protocol.Name;
            // A null or empty protocol name falls back to Strings.Unknown.
            if (string.IsNullOrEmpty(name))
            {
                name = Strings.Unknown;
            }

            Name = name;
            var p = protocol as IPersistsXML;
            p?.Save(t);

            XmlDescription = xw.GetStringBuilder().ToString();
        }

        public string Name { get; set; }
        public string XmlDescription { get; set; }

        /// <summary>
        /// Strings are immutable, so reusing the same Name and XmlDescription values still yields
        /// an independent copy.
        /// </summary>
        public AnalysisProtocolDescription Clone()
        {
            return new AnalysisProtocolDescription(Name, XmlDescription);
        }

        #region IDbSerializable

        DbSchema IDbSerializable.GetSchema()
        {
            var schema = new DbSchema("configuration", "analysis_protocol_xml");
            schema.AddField("name", FieldType.Text, true);
            schema.AddField("subject_identifier", FieldType.Text, false);
            schema.AddField("recording_identifier", FieldType.Text, false);
            schema.AddField("protocol", FieldType.Text, false);
            return schema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            record["name"] = Name;
            record["protocol"] = XmlDescription;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            // The as cast turns any column value that is not a string into null instead of
            // throwing.
            Name = record["name"] as string;
            XmlDescription = record["protocol"] as string;
        }

        #endregion
    }
}
