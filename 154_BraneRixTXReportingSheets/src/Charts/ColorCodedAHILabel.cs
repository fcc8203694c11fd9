/*
 * Declares a color-coded label chart bound to the parameter alias "AHI", with its label text taken
 * from Strings and the id "ColorCodedAHI" used to register and identify it.
 */
namespace BraneRix.TXReportingSheets.Charts
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using UI.Forms.Controls;

    public class ColorCodedAHILabel : ColorCodedParameterLabel
    {
        public override string Label
        {
            get { return Strings.ColorCodedAHI; }
        }

        public override string Id
        {
            get { return "ColorCodedAHI"; }
        }

        protected override string ParameterAlias
        {
            get { return "AHI"; }
        }
    }
}
