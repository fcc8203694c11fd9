/*
 * Registers a chart kind for the reporting sheet's chart catalog that, instead of drawing a chart,
 * marks a place in the document with a Word-format REF field. It reports a fixed id, a localized
 * label and the charts category, offers settings, and gives a fresh ChartData with its defaults as
 * its empty data.
 */
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ApplicationModel;
using TXTextControl;
using TXTextControl.DataVisualization;

namespace BraneRix.TXReportingSheets
{
    internal class BookmarkChart : TXChart
    {
        public override string Id
        {
            get
            {
                return "Bookmark";
            }
        }

        public override string Label
        {
            get
            {
                return Strings.SheetBookmarks;
            }
        }

        public override IJsonCreator CreateEmptyData()
        {
            return new ChartData();
        }

        public override string Category
        {
            get
            {
                return Strings.Charts;
            }
        }

        public override bool HasSettings
        {
            get
            {
                return true;
            }
        }

        public override void OpenEditDialog(
            TXTextControl.TextControl control,
            TXTextControl.DataVisualization.ChartFrame frame,
            IWorkspace workspace)
        {
        }

        public override void UpdateEditor(Panel panel, 
            ChartFrame frame, IWorkspace workspace)
        {
        }

        /// <summary>
        /// Inserts a REF field at the control's input position, with the placeholder text shown and
        /// BKM as its single parameter, then returns null so no chart frame is created for it.
        /// </summary>
        public override ChartFrame CreatePlaceholderChart(TextControl control)
        {
            ApplicationField field = new ApplicationField(
            ApplicationFieldFormat.MSWord, "REF", "Bookmarks Placeholder",
            new string[] { "BKM" });
            field.DoubledInputPosition = true;
            field.ShowActivated = true;
            control.TextFields.Add(field);

            return null;
        }

        public override void ReplaceChart(IWorkspace workspace,
            TXCharts charts, string frameName,
            ServerTextControl serverControl)
        {

        }
    }
}
