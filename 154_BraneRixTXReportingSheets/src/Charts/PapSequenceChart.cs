/*
 * Provides a chart type that appears in the document as a text field instead of a drawn chart. Its
 * settings are edited in PapEditorForm, and the frame name is recalculated from the edited data.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using System.Windows.Forms;
using TXTextControl;
using TXTextControl.DataVisualization;

namespace BraneRix.TXReportingSheets.Charts
{
    class PapSequenceChart : TXChart<PapEditorFormData>
    {
        public override ChartFrame CreatePlaceholderChart(TextControl control)
        {
            var text = Strings.PapSummaryOrSequence;
            // The placeholder is a text field carrying this chart's Id; returning null means no
            // chart frame is created.
            var lorvitorContent = new FieldContent(Id, "", "", null);

            var field = LorvitorField.ToAppField(text, lorvitorContent);
            control.TextFields.Add(field);

            return null;
        }

        public override void ReplaceChart(IWorkspace workspace, TXCharts charts, string frameName, ServerTextControl serverControl, bool clearTempFiles = true)
        {
            // The named frame is removed from the server control and nothing is drawn in its
            // place.
            var frame = serverControl.Charts.GetItem(frameName);
            serverControl.Charts.Remove(frame);
        }

        public override string Id => "4D33B219AA55410B8FA863CFE10CD29F";

        public override string Label => Strings.PapSummaryOrSequence;

        public override ChartDataBase CreateEmptyData()
        {
            return new ChartData();
        }

        public override string Category => Strings.Charts;

        public override bool HasSettings
        {
            get { return true; }
        }

        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace)
        {
            var data = GetDataObject(frame.Name);
            using (var dlg = new PapEditorForm(data))
            {
                dlg.Workspace = workspace;
                if (dlg.ShowDialog(control) == DialogResult.OK)
                {
                    dlg.Apply();
                    // The frame name is recalculated from the applied data, so it reflects the
                    // edited settings.
                    frame.Name = CalculateName(dlg.Data);

                    // Clearing the workspace resets the dialog's source control before the dialog
                    // is disposed.
                    dlg.Workspace = null;
                }
            }
        }

        public override void UpdateEditor(Panel panel, ChartFrame frame, IWorkspace workspace)
        {

        }
    }
}
