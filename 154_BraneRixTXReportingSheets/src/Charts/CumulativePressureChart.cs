/*
 * Registers the cumulative pressure graph as a report chart that fits to page width and defaults
 * to a height of 150. Painting is handed to CumulativePressureChartUtilities along with the
 * definition string. Settings are edited in a modal form, and the chart frame's Name is what
 * carries them between edits.
 */
namespace BraneRix.TXReportingSheets.Charts
{
    using System.Drawing;
    using System.Windows.Forms;
    using Lorvitor.ApplicationModel;
    using Lorvitor.ChartingLib;
    using Lorvitor.CommonStrings;
    using TXTextControl;
    using TXTextControl.DataVisualization;

    internal class CumulativePressureChart : TXChart<CumulativePressureChartData>
    {
        public override ChartDataBase CreateEmptyData()
        {
            return new CumulativePressureChartData();
        }

        public override string Label
        {
            get { return Strings.CumulativePapPressure; }
        }

        public override string Id
        {
            get { return "CumulativePressureGraph"; }
        }

        public override string Category
        {
            get { return Strings.Charts; }
        }

        public override bool HasSettings
        {
            get { return true; }
        }

        public override bool AutoFitToWidth
        {
            get { return true; }
        }

        public override int? DefaultHeight
        {
            get { return 150; }
        }

        public override void DrawContents(Graphics canvas, Size size, string definition, IWorkspace workspace)
        {
            CumulativePressureChartUtilities.DrawContents(canvas, size, definition, workspace);
        }

        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace)
        {
            // The current settings are read back from the frame's Name, so the dialog opens
            // showing what was last saved.
            CumulativePressureChartData data = GetDataObject(frame.Name);

            using (CumulativePressureGraphEditorForm form = new CumulativePressureGraphEditorForm(data))
            {
                if (form.ShowDialog(control) == DialogResult.OK)
                {
                    // Only OK rewrites the Name from the edited data. Cancel leaves the frame and
                    // its settings unchanged.
                    frame.Name = CalculateName(form.Data);
                }
            }
        }

        public override void UpdateEditor(Panel panel, ChartFrame frame, IWorkspace workspace)
        {
        }
    }
}
