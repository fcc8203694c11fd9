/*
 * Declares a color-coded label chart bound to the parameter alias "LMinPLMIndex", with its label
 * text from Strings and the id "ColorCodedPLMSIndex" used to identify it among charts.
 */
namespace BraneRix.TXReportingSheets.Charts
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using UI.Forms.Controls;

    public class ColorCodedPLMSIndex : ColorCodedParameterLabel
    {
        public override string Label
        {
            get { return Strings.ColorCodedPLMSIndex; }
        }

        public override string Id
        {
            get { return "ColorCodedPLMSIndex"; }
        }

        protected override string ParameterAlias
        {
            get { return "LMinPLMIndex"; }
        }
    }
}
