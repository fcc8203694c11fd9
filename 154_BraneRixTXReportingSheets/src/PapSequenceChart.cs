/*
 * Provides the chart type labelled as PAP summary or sequence, identified by a fixed id that frame
 * names carry as "Charting;id;json". Creating a placeholder inserts an application field holding
 * that id instead of building a chart frame. Editing reads the JSON piece of the frame name into
 * the dialog and writes the applied data back into the name, so the frame keeps its settings and
 * still matches this chart by id.
 */
namespace BraneRix.TXReportingSheets
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Windows.Forms.DataVisualization.Charting;
	using TXTextControl;
	using TXTextControl.DataVisualization;
	using CommonStrings = BraneRix.CommonStrings;

	class PapSequenceChart : TXChart
	{
		/// <summary>
		/// Matches compares this with the second ';' piece of a frame name, so changing it stops
		/// existing frames from being found.
		/// </summary>
		public static string UID = "4D33B219AA55410B8FA863CFE10CD29F";

		public override ChartFrame CreatePlaceholderChart(TextControl control)
		{
			string key = CommonStrings.Strings.PapSummaryOrSequence;
			// The field content carries only the chart id, with empty text and no data.
			FieldContent content = new FieldContent(this.Id, string.Empty, string.Empty, null);
			ApplicationField value = LorvitorField.ToAppField(key, content);

			control.TextFields.Add(value);

			// The caller receives no ChartFrame; the field added above is all that is inserted.
			return null;
		}

		public override void ReplaceChart(BraneRix.ComponentModel.IWorkspace workspace, TXCharts charts, string frameName, TXTextControl.ServerTextControl serverControl)
		{
			// get old ChartFrame and measure it
			ChartFrame frame = serverControl.Charts.GetItem(frameName);

			const float scale = 20f;

			float width, height;
			width = frame.Size.Width / scale;
			height = frame.Size.Height / scale;
			width++;
			height++;

			serverControl.Charts.Remove(frame);
			string[] frameNamePieces = frame.Name.Split(';');
			MarkerTableData data = MarkerTableData.FromJson(frameNamePieces[2]);
		}

		public override string Id
		{
			get { return PapSequenceChart.UID; }
		}

		public override string Label
		{
			get { return CommonStrings.Strings.PapSummaryOrSequence; }
		}

		public override IJsonCreator CreateEmptyData()
		{
			return new ChartData();
		}

		public override string Category
		{
			get { return CommonStrings.Strings.Charts; }
		}

		public override bool HasSettings
		{
			get { return true; }
		}

		public override void OpenEditDialog(TXTextControl.TextControl control, ChartFrame frame, BraneRix.ComponentModel.IWorkspace workspace)
		{
			string[] pieces = frame.Name.Split(';');
			BraneRix.TXReportingSheets.Charts.PapEditorFormData formData = BraneRix.TXReportingSheets.Charts.PapEditorFormData.FromJson(pieces[2]);

			var dialog = new PapEditorForm(formData);
			dialog.Workspace = workspace;
			if (dialog.ShowDialog(control) == DialogResult.OK)
			{
				dialog.Apply();

				// CalculateName writes "Charting;" + Id + ";" + JSON, so pieces[2] holds the new
				// data on the next edit.
				frame.Name = CalculateName(dialog.Data);
				dialog.Workspace = null;
				dialog.Dispose();
			}
		}

		public override void UpdateEditor(System.Windows.Forms.Panel panel, ChartFrame frame, BraneRix.ComponentModel.IWorkspace workspace)
		{

		}
	}
}
