using System.Linq;
using System.Xml;
using BraneRix.MarkerGridSheet;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.FunctionParsing;

namespace BraneRix.MarkerGridSheet.Formats
{
    /// <summary>
    /// MarkerFormulaFormat handles generating statistical values
    /// and the descriptor for the column formats.
    /// </summary>
    /// 
    public class MarkerFormulaFormat: MarkerFormat
    {
        #region Private Members
        private string _formula;
        #endregion
        #region Construction
        public MarkerFormulaFormat()
        {
            // An empty string rather than null, so Formula never returns null from a
            // default-constructed format.
            _formula = string.Empty;
        }
        public MarkerFormulaFormat(string formula)
        {
            _formula = formula;
        }
        #endregion

        #region Properties
        public string Formula
        {
            get { return _formula; }
            set { _formula = value; RaisePropertyChanged(); }
        }
        #endregion

        #region The interface.
        /// <summary>
        /// Apply this format to another.
        /// </summary>
        /// <param name="format"></param>
        /// <seealso cref="IMarkerFormat"/>
        public override void Apply(MarkerFormat format)
        {
            // A format of any other type is ignored and raises no change notification.
            if (!(format is MarkerFormulaFormat))
                return;

            MarkerFormulaFormat formulaFormat = format as MarkerFormulaFormat;

            _formula = formulaFormat.Formula;

            RaisePropertyChanged();
        }

        /// <summary>
        /// Used by the Format to generate the description for the column.
        /// </summary>
        /// <param name="writer">the <see cref="XmlWriter"/> to write the
        /// description to.</param>
        /// <seealso cref="SignalSheetColumnFormat.ToString()"/>
        internal override void GenerateDescription(XmlWriter writer)
        {
            writer.WriteStartElement(this.GetType().Name);

            // The XML holds the invariant form of the formula. InitializeFromDescription converts
            // it back to the localized form, so saved sheets read back the same text whatever the
            // culture.
            writer.WriteElementString("Formula", CalcUtilities.ToInvariantFormula(_formula));
            
            writer.WriteEndElement();
        }
        /// <summary>
        /// Initializes from description.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="sheet">The sheet.</param>
        internal override void InitializeFromDescription(XmlNode node, MarkerGridSheet sheet)
        {
            // If the Formula element is missing, the current text is kept, but the change
            // notification is raised anyway.
            if (node["Formula"] != null)
                _formula = CalcUtilities.ToLocalizedFormula(node["Formula"].InnerText);

            RaisePropertyChanged();
        }
        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // The bag holds the localized text as edited, unlike the XML description.
                properties["Formula"] = _formula;
            }
        }

        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // A missing value or a value that is not a string leaves the current formula
                // unchanged.
                if (properties.ValueExists("Formula") && properties["Formula"] is string)
                {
                    _formula = (string)properties["Formula"];
                }
                RaisePropertyChanged();
            }
        }
        #endregion
    }

}
