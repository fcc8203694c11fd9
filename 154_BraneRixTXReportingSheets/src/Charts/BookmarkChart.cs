using System.Windows.Forms;
using log4net;
using TXTextControl;
using TXTextControl.DataVisualization;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.Statistics;

namespace BraneRix.TXReportingSheets.Charts
{
	/// <summary>
	/// Represents bookmark chart pattern
	/// </summary>
    class BookmarkChart : TXChart<ChartDataBase>
    {
		/// <summary>
		/// Creates a placeholder text-field for bookmark chart
		/// </summary>
		/// <param name="control">TXTextControl document</param>
		/// <returns>null</returns>
		public override ChartFrame CreatePlaceholderChart(TextControl control) {
			// An invisible HTML application field stands in for the bookmark; no chart is drawn.
			var field = new ApplicationField(ApplicationFieldFormat.HtmlInvisible, "REF", "Bookmarks Placeholder", "BKM");
			// TX Text Control lets text be typed directly before and after the field.
			field.DoubledInputPosition = true;
			// Always highlighted so the otherwise invisible placeholder can be seen in the
			// document.
			field.HighlightMode = HighlightMode.Always;
			control.TextFields.Add(field);
			// There is no chart frame for a bookmark, so callers receive null; the field added
			// above is the whole placeholder.
			return null;
		}

		/// <summary>
		/// Dummy function
		/// </summary>
		/// <param name="workspace">The workspace whose data has to be used</param>
		/// <param name="charts">TXTextControl charts</param>
		/// <param name="frameName">Chart frame name</param>
		/// <param name="serverControl">Document where the chart has to be replaced</param>
		/// <param name="clearTempFiles">Whether to clear the temporary files</param>
		public override void ReplaceChart(IWorkspace workspace, TXCharts charts, string frameName, ServerTextControl serverControl, bool clearTempFiles = true) {}

        /// <summary>
        ///  Bookmark chart ID
        /// </summary>
        public override string Id { get { return "Bookmark"; } }

        /// <summary>
        /// Chart label
        /// </summary>
        public override string Label { get { return Strings.SheetBookmarks; } }

        /// <summary>
        ///  Creates a chart data of <see cref="ChartData"/>
        /// </summary>
        /// <returns></returns>
        public override ChartDataBase CreateEmptyData() {
            // Empty data is an ordinary ChartData with its default settings.
            return new ChartData();
        }

        /// <summary>
        ///  Chart category
        /// </summary>
        public override string Category { get { return Strings.Charts; } }

        /// <summary>
        /// Defines settings for the bookmark chart
        /// </summary>
        public override bool HasSettings { get { return true; } }

        /// <summary>
        /// Settings dialog for the bookmarks chart
        /// </summary>
        /// <param name="control">TXTextControl document</param>
        /// <param name="frame">Chart frame</param>
        /// <param name="workspace">Lorvitor workspace</param>
        public override void OpenEditDialog(TextControl control, ChartFrame frame, IWorkspace workspace) {
        }

        /// <summary>
        /// Bookmark chart
        /// </summary>
        /// <param name="panel">TXTextControl panel</param>
        /// <param name="frame">TXTextControl chart frame</param>
        /// <param name="workspace">Lorvitor workspace</param>
        public override void UpdateEditor(Panel panel, ChartFrame frame, IWorkspace workspace) {
        }

    }
}
