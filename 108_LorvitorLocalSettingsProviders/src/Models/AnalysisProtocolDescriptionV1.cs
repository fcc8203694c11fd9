/*
 * Reads rows from the older analysis_protocols table, which has only name and protocol columns. An
 * implicit operator turns each loaded row into the current AnalysisProtocolDescription, so the
 * results can be assigned straight to the newer type.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.LocalSettingsProviders.Models
{
    /// <summary>
    /// Class AnalysisProtocolDescriptionV1 includes protocol description for version 1.xml format
    /// </summary>
    class AnalysisProtocolDescriptionV1 : IDbSerializable
    {
        public string Name { get; private set; }
        public string XmlDescription { get; private set; }

        public DbSchema GetSchema()
        {
            var schema = new DbSchema("configuration", "analysis_protocols");
            schema.AddField("name", FieldType.Text, true);
            schema.AddField("protocol", FieldType.Text);
            return schema;
        }

        public void WriteTo(Record record)
        {
            record["name"] = Name;
            record["protocol"] = XmlDescription;
        }

        public void ReadFrom(Record record)
        {
            // The setters are private, so within the code shown ReadFrom is the only way these
            // properties get filled.
            Name = record["name"] as string;
            XmlDescription = record["protocol"] as string;
        }

        //
        // Implicit conversion operators
        //
        public static implicit operator AnalysisProtocolDescription(AnalysisProtocolDescriptionV1 v1)
        {
            // Name and XML text are carried over unchanged; the protocol is not re-serialized.
            return new AnalysisProtocolDescription(v1.Name, v1.XmlDescription);
        }
    }
}
