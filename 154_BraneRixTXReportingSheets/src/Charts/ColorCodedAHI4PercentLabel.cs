/*
 * Declares a color-coded label chart that shows one application parameter, whose alias comes from
 * the shared Strings class rather than from a literal, under its own label text and the id
 * "ColorCodedAHI4Percent".
 */
namespace BraneRix.TXReportingSheets.Charts
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using UI.Forms.Controls;

    public class ColorCodedAHI4PercentLabel : ColorCodedParameterLabel
    {
        public override string Label
        {
            get { return Strings.ColorCodedAHI4Percent; }
        }

        public override string Id
        {
            get { return "ColorCodedAHI4Percent"; }
        }

        protected override string ParameterAlias
        {
            get { return Strings.AHIFollowdBy4PercentDesatParameterDefinition; }
        }
    }
}
