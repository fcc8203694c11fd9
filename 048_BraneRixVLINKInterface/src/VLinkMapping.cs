using System;
using System.Xml;
using System.IO;

namespace BraneRix.VLINKInterface
{
    /// <summary>
    /// This class encapsulates information about the mapping between
    /// BraneRix fields and the interface fields.
    /// Included in it's scope is some basic XML schema values.
    /// </summary>
    class VLinkMapping
    {
        //! Since this is a simple class - the XML schema fields can also live here.
        /// <summary>
        /// Encapsulates the XML Schema fields
        /// </summary>
        internal static class Schema
        {
            /// <summary>
            /// Changing any of these names breaks reading of mappings already saved as XML.
            /// </summary>
            internal const string Mapping = "mapping";
            internal const string Field = "field";
            internal const string MapsTo = "mapsto";
            internal const string Converter = "converter";
            internal const string Description = "description";
        }

        /// <summary>
        /// Get and Set the field name
        /// </summary>
        public string Field { get; set; }
        /// <summary>
        /// Get or Set the field that this will map too.
        /// </summary>
        public string MapsTo { get; set; }
        /// <summary>
        /// Get or Set the converter that is assigned to this mapping.
        /// </summary>
        public string Converter { get; set; }
        /// <summary>
        /// Get or Set the description that a user would like to assign.
        /// </summary>
        public string Description { get; set; }

        public override string ToString()
        {
            // Lists and combo boxes show the target interface field, not the host field.
            return MapsTo;
        }

        public string ToXML()
        {
            StringWriter sw = new StringWriter();
            System.Xml.XmlTextWriter xwWriter = new XmlTextWriter(sw);
            // Element names come from Schema so that FromXml reads back exactly what ToXML writes.
            xwWriter.WriteStartElement(VLinkMapping.Schema.Mapping);
            xwWriter.WriteElementString(VLinkMapping.Schema.Field, this.Field);
            xwWriter.WriteElementString(VLinkMapping.Schema.MapsTo, this.MapsTo);
            xwWriter.WriteElementString(VLinkMapping.Schema.Converter, this.Converter);
            xwWriter.WriteElementString(VLinkMapping.Schema.Description, this.Description);
            xwWriter.WriteEndElement();
            // Closing flushes the writer; reading the StringWriter before this could return
            // incomplete XML.
            xwWriter.Close();

            return sw.ToString();
        }

        static public VLinkMapping FromXml(System.Xml.XmlNode xml)
        {
            // Returns null, never throws, when the node is not a <mapping> element, so callers
            // must check the result before use.
            if (xml.Name == VLinkMapping.Schema.Mapping)
            {
                string f = string.Empty;
                string m = string.Empty;
                string c = string.Empty;
                string d = string.Empty;

                // The indexer returns only the first child element with that name, so duplicates
                // are ignored and missing ones leave the default.
                if (xml[VLinkMapping.Schema.Field] != null)
                    f = xml[VLinkMapping.Schema.Field].InnerText;
                if (xml[VLinkMapping.Schema.MapsTo] != null)
                    m = xml[VLinkMapping.Schema.MapsTo].InnerText;
                if (xml[VLinkMapping.Schema.Converter] != null)
                    c = xml[VLinkMapping.Schema.Converter].InnerText;
                if (xml[VLinkMapping.Schema.Description] != null)
                    d = xml[VLinkMapping.Schema.Description].InnerText;

                // A mapping without a field name is dropped (null); missing or empty mapsto,
                // converter and description are kept as empty strings.
                if (!string.IsNullOrEmpty(f))
                    return new VLinkMapping() { Field = f, MapsTo = m, Converter = c, Description = d };
            }

            return null;
        }
    }
}
