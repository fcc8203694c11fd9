/*
 * Draws a small rounded, capped label that shows the workspace's current value of one application
 * parameter, with its text and caps colored from that value. Subclasses choose the parameter by
 * overriding ParameterAlias, and give the label and id. Each DrawContents call builds a fresh
 * label, looks the parameter up, then paints into the given size. The chart has no settings, and
 * its edit hooks do nothing.
 */
namespace BraneRix.TXReportingSheets.Charts
{
    using System.Drawing;
    using System.Windows.Forms;
    using Lorvitor.ApplicationModel;
    using Lorvitor.CommonStyles;
    using UI.Forms.Controls;
    using Lorvitor.ComponentModel;

    public abstract class ColorCodedParameterLabel : TXChart<ChartDataBase>
    {
        public override string Category
        {
            get { return "Color-coded Parameter"; }
        }

        public override bool HasSettings
        {
            get { return false; }
        }

        protected override Size PlaceholderSize
        {
            get { return new Size(63, 35); }
        }

        /// <summary>
        /// Written only by UpdateParameterValue, so it keeps its last value, or the type's default,
        /// when the parameter can't be found.
        /// </summary>
        protected virtual Color LabelColor { get; set; }

        protected virtual string LabelValue { get; set; }

        protected virtual string ParameterAlias { get; set; }

        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {
            LorvitorCappedLabel label = new LorvitorCappedLabel();
            label.Font = Fonts.Tahoma.Bold.Px9;
            label.CornerRadius = 4;
            label.TopCapHeight = 4;
            label.BottomCapHeight = 4;
            label.Size = size;

            // The lookup must come before Text and colors are assigned, so that the current value
            // is the one painted.
            UpdateParameterValue(workspace);

            label.Text = LabelValue;
            label.CapColor = LabelColor;
            label.TextColor = LabelColor;

            label.DrawTo(canvas, new Rectangle(Point.Empty, size));
        }

        private void UpdateParameterValue(IWorkspace workspace)
        {
            IParameter iParameter = workspace.Application.Parameters.Get(ParameterAlias);
            // An unknown alias leaves LabelValue and LabelColor untouched, so drawing still goes
            // ahead with whatever they held before.
            if (iParameter == null)
            {
                return;
            }

            LabelValue = ApplicationParameterTranslator.GetValueAsString(iParameter, workspace);
            // The displayed text and the color come from two separate translator calls: one
            // formats the value, the other gives the number that Colors.IndexColor maps to a
            // color.
            LabelColor = Colors.IndexColor((double) ApplicationParameterTranslator.GetValue(iParameter, workspace));
        }

        public override ChartDataBase CreateEmptyData()
        {
            return new ChartData();
        }

        public override void OpenEditDialog(TXTextControl.TextControl control, TXTextControl.DataVisualization.ChartFrame frame, IWorkspace workspace)
        {
        }

        public override void UpdateEditor(Panel panel, TXTextControl.DataVisualization.ChartFrame frame, IWorkspace workspace)
        {
        }
    }
}
