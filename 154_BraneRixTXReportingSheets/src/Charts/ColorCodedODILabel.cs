/*
 * Declares a color-coded label chart bound to the parameter alias "OximetryODI", with its label
 * text taken from Strings and the id "ColorCodedODI" used to identify it.
 */
namespace BraneRix.TXReportingSheets.Charts
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using UI.Forms.Controls;

    public class ColorCodedODILabel : ColorCodedParameterLabel
    {
        public override string Label
        {
            get { return Strings.ColorCodedODI; }
        }

        public override string Id
        {
            get { return "ColorCodedODI"; }
        }

        protected override string ParameterAlias
        {
            get { return "OximetryODI"; }
        }
    }
}
