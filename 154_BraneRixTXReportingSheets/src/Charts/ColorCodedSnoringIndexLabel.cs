/*
 * Declares a color-coded label chart bound to the parameter alias "SnoringIndex", with its label
 * text taken from Strings and the id "ColorCodedSnoringIndex" used to identify it among charts.
 */
namespace BraneRix.TXReportingSheets.Charts
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using UI.Forms.Controls;

    public class ColorCodedSnoringIndexLabel : ColorCodedParameterLabel
    {
        public override string Label
        {
            get { return Strings.ColorCodedSnoringLabelIndex; }
        }

        public override string Id
        {
            get { return "ColorCodedSnoringIndex"; }
        }

        protected override string ParameterAlias
        {
            get { return "SnoringIndex"; }
        }
    }
}
