using System.Collections.Generic;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.CommonUtilities;
using Lorvitor.ParameterLibrary;

namespace BraneRix.Statistics.PAP.ParameterExport
{
    /// <summary>
    /// Holds the name, the properties and the parameter values of an exportable set of PAP periods.
    /// 
    /// This is used for PAP export.
    /// </summary>
    public class PapParameterModel
    {
        /// <summary>
        /// Element name for this model, taken from the exportable's Name; ToXml opens it as the
        /// outer element, so it must be a valid XML name.
        /// </summary>
        private readonly string papType;
        private readonly Dictionary<string, string> properties;
        /// <summary>
        /// Pairs of (text value, parameter), in the order they are written; the value comes first
        /// in each tuple.
        /// </summary>
        private readonly IEnumerable<(string, IParameter)> parameters;

        public PapParameterModel(IExportablePapPeriods exportable,
            IEnumerable<(string, IParameter)> parameters)
        {
            papType = exportable.Name;
            properties = exportable.Properties;
            this.parameters = parameters;
        }

        public string PapType => papType;

        public Dictionary<string, string> Properties => properties;

        public IEnumerable<(string, IParameter)> Parameters => parameters;

        /// <summary>
        /// Writes one element named after PapType holding each property as a child element, then a
        /// single Parameters element. An empty property set or parameter list still yields the
        /// enclosing elements.
        /// </summary>
        public void ToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement(PapType);
            foreach (var property in Properties)
            {
                writer.WriteElementString(property.Key, property.Value);
            }

            writer.WriteStartElement("Parameters");
            foreach (var (value, parameter) in Parameters)
            {
                // WritePapParameter stands in no part: WriteParameter writes the parameter element.
                ParameterUtilities.WriteParameter(writer, parameter, value);
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
