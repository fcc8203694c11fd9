/*
 * Holds a column's formula text and moves it between a copy from another format, an XML element
 * and a property bag. XML keeps the formula in invariant form through
 * CalcUtilities.ToInvariantFormula and turns it back with ToLocalizedFormula on load. The property
 * bag keeps the localized text unchanged. Apply and both Initialize methods raise property-changed
 * after updating.
 */
using System.Xml;

using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.FunctionParsing;

namespace BraneRix.DataSpreadSheet
{
    public class FormulaFormat : ColumnFormat
    {
        private string _formula = string.Empty;

        public FormulaFormat()
        {
            _formula = string.Empty;
        }

        public FormulaFormat(string formula)
        {
            _formula = formula;
        }

        public string Formula
        {
            get { return _formula; }
            set { _formula = value; }
        }

        /// <summary>
        /// A format of any other type is ignored and no notification is raised.
        /// </summary>
        public override void Apply(ColumnFormat format)
        {
            if (format is FormulaFormat)
            {
                FormulaFormat formatter = (format as FormulaFormat);
                _formula = formatter.Formula;
                RaisePropertyChanged();
            }
        }

        internal override void GenerateDescription(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name);
            writer.WriteElementString("Formula", CalcUtilities.ToInvariantFormula(_formula));
            writer.WriteEndElement();
        }

        /// <summary>
        /// A missing Formula element keeps the current text, but the change notification is still
        /// raised.
        /// </summary>
        internal override void InitializeFromDescription(XmlNode node, DataSheet sheet)
        {
            if (node["Formula"] != null)
            {
                _formula = CalcUtilities.ToLocalizedFormula(node["Formula"].InnerText);
            }

            RaisePropertyChanged();
        }

        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                properties["Formula"] = _formula;
            }
        }

        /// <summary>
        /// A missing or non-string Formula entry keeps the current text. A null bag skips the
        /// notification as well.
        /// </summary>
        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                if (properties.ValueExists("Formula") && properties["Formula"] is string)
                {
                    _formula = (string)properties["Formula"];
                }

                RaisePropertyChanged();
            }
        }
    }
}
