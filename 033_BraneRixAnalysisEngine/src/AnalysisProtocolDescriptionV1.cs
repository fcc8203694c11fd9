/*
 * Reads records from the analysis_protocols table, which holds only a name and protocol XML. The
 * implicit conversion builds an AnalysisProtocolDescription with empty subject and recording IDs.
 * GlobalAnalysisProtocols uses it when the analysis_protocol_xml table has no rows.
 */
using BraneRix.ComponentModel;

namespace BraneRix.AnalysisEngine
{
    public class AnalysisProtocolDescriptionV1 : IDbSerializable
    {
        public string Name { get; private set; }
        public string XmlDescription { get; private set; }

        #region IDbSerializable Members

        public DbSchema GetSchema()
        {
            var sd = new DbSchema("configuration", "analysis_protocols");

            sd.AddField("name", FieldType.Text, true);
            sd.AddField("protocol", FieldType.Text);

            return sd;
        }

        public void WriteTo(Record record)
        {
            record["name"] = Name;
            record["protocol"] = XmlDescription;
        }

        public void ReadFrom(Record record)
        {
            Name = record["name"] as string;
            XmlDescription = record["protocol"] as string;
        }

        #endregion

        public static implicit operator AnalysisProtocolDescription(AnalysisProtocolDescriptionV1 v1)
        {
            return new AnalysisProtocolDescription(v1.Name, v1.XmlDescription);
        }
    }
}
