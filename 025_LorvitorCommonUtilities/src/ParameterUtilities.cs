/*
 * Writes one parameter as an XML "parameter" element with id, label, value and unit children, into
 * a writer the caller has already positioned.
 */
using System.Xml;
using Lorvitor.ComponentModel;
using Newtonsoft.Json;

namespace Lorvitor.CommonUtilities
{
    public static class ParameterUtilities
    {
        public static void WriteParameter(XmlTextWriter writer, IParameter parameter, string value)
        {
            writer.WriteStartElement("parameter");
            writer.WriteElementString("id", parameter.GetExportId());
            writer.WriteElementString("label", parameter.GetExportLabel());
            writer.WriteElementString("value", value);
            writer.WriteElementString("unit", parameter.Unit);
            // Closes the "parameter" element, so the next call adds a sibling element.
            writer.WriteEndElement();
        }
    }
}
