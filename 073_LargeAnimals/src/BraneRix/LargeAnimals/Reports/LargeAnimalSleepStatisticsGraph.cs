/*
 * Fills a one-page report section with sleep-stage statistics: a table of minutes and percentages,
 * and a doughnut chart with one slice per stage. The report engine sets Context, and
 * InitializeComponent wires the detail section's Format event to Detail_Format. That handler fills
 * the table first, then the chart, each reading the same context statistics. With no context set,
 * both steps do nothing and the labels keep their design-time text.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.ReportEngine;

namespace BraneRix.LargeAnimals.Reports
{
	public class LargeAnimalSleepStatisticsGraph : DataDynamics.ActiveReports.ActiveReport3, IReportPart
	{
		/// <summary>
		/// Held only for Context; PopulateTable and PopulateGraph read it when the section formats,
		/// so it must be set before rendering.
		/// </summary>
		private IReportContext reportContext;
        private DataDynamics.ActiveReports.Detail detail;
        private System.ComponentModel.Container components;
        private DataDynamics.ActiveReports.Label lblWake;
        private DataDynamics.ActiveReports.Label lblDuration;
        private DataDynamics.ActiveReports.Label lblPercentage;
        private DataDynamics.ActiveReports.Label lblREM;
        private DataDynamics.ActiveReports.Label lblN1;
        private DataDynamics.ActiveReports.Label lblN2;
        private DataDynamics.ActiveReports.Label lblN3OrGreater;
        private DataDynamics.ActiveReports.Label WakeDurationResults;
        private DataDynamics.ActiveReports.Label REMDurationResults;
        private DataDynamics.ActiveReports.Label N1DurationResults;
        private DataDynamics.ActiveReports.Label N2DurationResults;
        private DataDynamics.ActiveReports.Label WakePercentResults;
        private DataDynamics.ActiveReports.Label REMPercentResults;
        private DataDynamics.ActiveReports.Label N1PercentResults;
        private DataDynamics.ActiveReports.Label N2PercentResults;
        private DataDynamics.ActiveReports.Line line22;
        private DataDynamics.ActiveReports.Line shape1;
        private DataDynamics.ActiveReports.Line line16;
        /// <summary>
        /// Doughnut chart whose first series receives the points built in PopulateGraph.
        /// </summary>
        private DataDynamics.ActiveReports.ChartControl chrSleepStageDistribution;
        private DataDynamics.ActiveReports.Label chrSleepStageDistributionDescription;
        private DataDynamics.ActiveReports.Label N3DurationResults;
        private DataDynamics.ActiveReports.Label N3PercentResults;

		public LargeAnimalSleepStatisticsGraph()
		{
			InitializeComponent();
		}

        #region IReportPart Members

        /// <summary>
        /// Always false, so the report engine is not asked to keep this part on the same page as
        /// the next one.
        /// </summary>
        public bool KeepWithNext
        {
            get { return false; }
        }

        #endregion

		/// <summary>
		/// Runs each time the detail section formats, because InitializeComponent subscribes it to
		/// detail.Format.
		/// </summary>
		private void Detail_Format(object sender, System.EventArgs eArgs)
		{
			PopulateTable();
			PopulateGraph();
		}

        private void PopulateTable()
        {

            if (reportContext != null)
            {
                SleepStatistics stats = new SleepStatistics(reportContext.Statistics);

                // The Wake row queries Wake and ActiveWake together as one combined flag value,
                // whereas the chart gives each of them its own slice.
                WakeDurationResults.Text = ReportFormat.DurationMinutes(stats.GetDuration(FullTypes.Sleep.Wake | FullTypes.Sleep.ActiveWake));
                REMDurationResults.Text = ReportFormat.DurationMinutes(stats.GetDuration(FullTypes.Sleep.REM));
                N1DurationResults.Text = ReportFormat.DurationMinutes(stats.GetDuration(FullTypes.Sleep.N1));
                N2DurationResults.Text = ReportFormat.DurationMinutes(stats.GetDuration(FullTypes.Sleep.N2));
                N3DurationResults.Text = ReportFormat.DurationMinutes(stats.GetDuration(FullTypes.Sleep.N3));
                // PercentageCell receives the raw value from GetTotalPercentage, which
                // PopulateGraph treats as a fraction by multiplying it by 100.
                WakePercentResults.Text = ReportFormat.PercentageCell(stats.GetTotalPercentage(FullTypes.Sleep.Wake | FullTypes.Sleep.ActiveWake));
                REMPercentResults.Text = ReportFormat.PercentageCell(stats.GetTotalPercentage(FullTypes.Sleep.REM));
                N1PercentResults.Text = ReportFormat.PercentageCell(stats.GetTotalPercentage(FullTypes.Sleep.N1));
                N2PercentResults.Text = ReportFormat.PercentageCell(stats.GetTotalPercentage(FullTypes.Sleep.N2));
                N3PercentResults.Text = ReportFormat.PercentageCell(stats.GetTotalPercentage(FullTypes.Sleep.N3));
            }
        }

        private void PopulateGraph()
        {
            if (null == reportContext)
                return;

            // Fixes the slice order and legend order, since each point's XValue is its position in
            // this list.
            System.Collections.Generic.List<MarkerType> orderedTypes = new System.Collections.Generic.List<MarkerType>();
            orderedTypes.Add(FullTypes.Sleep.Wake);
            orderedTypes.Add(FullTypes.Sleep.ActiveWake);
            orderedTypes.Add(FullTypes.Sleep.REM);
            orderedTypes.Add(FullTypes.Sleep.N1);
            orderedTypes.Add(FullTypes.Sleep.N2);
            orderedTypes.Add(FullTypes.Sleep.N3);

            BraneRix.ReportEngine.SleepStatistics sleepStats = new BraneRix.ReportEngine.SleepStatistics(reportContext.Statistics);
            System.Collections.Generic.Dictionary<MarkerType, System.TimeSpan> totals = new System.Collections.Generic.Dictionary<MarkerType, System.TimeSpan>();
            
            int pointIndex = 0;
            foreach (MarkerType type in orderedTypes)
            {
                DataDynamics.ActiveReports.Chart.DataPoint point = new DataDynamics.ActiveReports.Chart.DataPoint();

                // Looks up the application's registered event type for this marker to get its
                // caption colour and label, so every stage used here must be registered.
                IEventType markerType = Context.Workspace.Application.Events.Types[type];
                // The fraction becomes a percentage, for example 0.2345 becomes 23.45.
                double percentage = sleepStats.GetTotalPercentage(type) * 100;
                // Math.Round keeps one decimal place and by default rounds halves to even, so
                // 23.45 becomes "23.4%"; ToString follows the current culture's decimal separator.
                string label = System.Math.Round( percentage, 1).ToString() + "%";

                // Colours the slice with the marker's caption colour so the chart matches how that
                // stage is coloured elsewhere.
                point.Backdrop = new DataDynamics.ActiveReports.Chart.Graphics.Backdrop( markerType.Properties.CaptionColor);
                point.LegendText = markerType.Properties.Label;
                point.LegendText = point.LegendText + " " + label;
                point.DisplayInLegend = DataDynamics.ActiveReports.Chart.NullableBoolean.True;
                point.XValue = pointIndex;
                // The slice size is the unrounded percentage; only the legend text uses the
                // rounded value.
                point.YValues = new DataDynamics.ActiveReports.Chart.DoubleArray(new double[] { percentage });
                // Appends to the series that InitializeComponent created.
                this.chrSleepStageDistribution.Series[0].Points.Add(point);
                pointIndex++;
            }
        }

        public IReportContext Context
        {
            get
            {
                return reportContext;
            }
            set
            {
                reportContext = value;
            }
        }

        #region ActiveReports Designer generated code

		/// <summary>
		/// Disposes the designer container only when called from Dispose and only if it exists,
		/// then lets the base report release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Builds the fixed layout in inches: label and result columns on the left, separator
        /// lines, and the doughnut chart starting at 2.75. It also sets up the chart's legend
        /// docked at the bottom, the hidden titles, and the first series that PopulateGraph fills.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LargeAnimalSleepStatisticsGraph));
            DataDynamics.ActiveReports.Chart.ChartArea chartArea1 = new DataDynamics.ActiveReports.Chart.ChartArea();
            DataDynamics.ActiveReports.Chart.Axis axisBase1 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis axisBase2 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis axisBase3 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis axisBase4 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis axisBase5 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Legend legend1 = new DataDynamics.ActiveReports.Chart.Legend();
            DataDynamics.ActiveReports.Chart.Title title1 = new DataDynamics.ActiveReports.Chart.Title();
            DataDynamics.ActiveReports.Chart.Title title2 = new DataDynamics.ActiveReports.Chart.Title();
            DataDynamics.ActiveReports.Chart.Series series1 = new DataDynamics.ActiveReports.Chart.Series();
            DataDynamics.ActiveReports.Chart.Title title3 = new DataDynamics.ActiveReports.Chart.Title();
            DataDynamics.ActiveReports.Chart.Title title4 = new DataDynamics.ActiveReports.Chart.Title();
            this.detail = new DataDynamics.ActiveReports.Detail();
            this.lblWake = new DataDynamics.ActiveReports.Label();
            this.lblDuration = new DataDynamics.ActiveReports.Label();
            this.lblPercentage = new DataDynamics.ActiveReports.Label();
            this.lblREM = new DataDynamics.ActiveReports.Label();
            this.lblN1 = new DataDynamics.ActiveReports.Label();
            this.lblN2 = new DataDynamics.ActiveReports.Label();
            this.lblN3OrGreater = new DataDynamics.ActiveReports.Label();
            this.WakeDurationResults = new DataDynamics.ActiveReports.Label();
            this.REMDurationResults = new DataDynamics.ActiveReports.Label();
            this.N1DurationResults = new DataDynamics.ActiveReports.Label();
            this.N2DurationResults = new DataDynamics.ActiveReports.Label();
            this.WakePercentResults = new DataDynamics.ActiveReports.Label();
            this.REMPercentResults = new DataDynamics.ActiveReports.Label();
            this.N1PercentResults = new DataDynamics.ActiveReports.Label();
            this.N2PercentResults = new DataDynamics.ActiveReports.Label();
            this.line22 = new DataDynamics.ActiveReports.Line();
            this.shape1 = new DataDynamics.ActiveReports.Line();
            this.line16 = new DataDynamics.ActiveReports.Line();
            this.chrSleepStageDistribution = new DataDynamics.ActiveReports.ChartControl();
            this.chrSleepStageDistributionDescription = new DataDynamics.ActiveReports.Label();
            this.N3DurationResults = new DataDynamics.ActiveReports.Label();
            this.N3PercentResults = new DataDynamics.ActiveReports.Label();

            ((System.ComponentModel.ISupportInitialize)(this.lblWake)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPercentage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblREM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblN1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblN2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblN3OrGreater)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WakeDurationResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.REMDurationResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.N1DurationResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.N2DurationResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WakePercentResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.REMPercentResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.N1PercentResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.N2PercentResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chrSleepStageDistribution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chrSleepStageDistributionDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.N3DurationResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.N3PercentResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.lblWake,
            this.lblDuration,
            this.lblPercentage,
            this.lblREM,
            this.lblN1,
            this.lblN2,
            this.lblN3OrGreater,
            this.WakeDurationResults,
            this.REMDurationResults,
            this.N1DurationResults,
            this.N2DurationResults,
            this.WakePercentResults,
            this.REMPercentResults,
            this.N1PercentResults,
            this.N2PercentResults,
            this.line22,
            this.shape1,
            this.line16,
            this.chrSleepStageDistribution,
            this.chrSleepStageDistributionDescription,
            this.N3DurationResults,
            this.N3PercentResults});
            this.detail.Height = 2.0625F;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.Detail_Format);
            // 
            // lblWake
            // 
            this.lblWake.Border.BottomColor = System.Drawing.Color.Black;
            this.lblWake.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblWake.Border.LeftColor = System.Drawing.Color.Black;
            this.lblWake.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblWake.Border.RightColor = System.Drawing.Color.Black;
            this.lblWake.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblWake.Border.TopColor = System.Drawing.Color.Black;
            this.lblWake.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblWake.Height = 0.2F;
            this.lblWake.HyperLink = null;
            this.lblWake.Left = 0.125F;
            this.lblWake.Name = "lblWake";
            this.lblWake.Style = "color: Black; ddo-char-set: 0; font-weight: bold; font-size: 8.25pt; font-family:" +
    " Times New Roman";
            this.lblWake.Text = "Wake";
            this.lblWake.Top = 0.5625F;
            this.lblWake.Width = 0.88F;
            // 
            // lblDuration
            // 
            this.lblDuration.Border.BottomColor = System.Drawing.Color.Black;
            this.lblDuration.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblDuration.Border.LeftColor = System.Drawing.Color.Black;
            this.lblDuration.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblDuration.Border.RightColor = System.Drawing.Color.Black;
            this.lblDuration.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblDuration.Border.TopColor = System.Drawing.Color.Black;
            this.lblDuration.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblDuration.Height = 0.1875F;
            this.lblDuration.HyperLink = null;
            this.lblDuration.Left = 1.125F;
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Style = "color: Black; ddo-char-set: 0; font-weight: bold; font-size: 8.25pt; font-family:" +
    " Times New Roman";
            this.lblDuration.Text = "Minutes";
            this.lblDuration.Top = 0.3125F;
            this.lblDuration.Width = 0.875F;
            // 
            // lblPercentage
            // 
            this.lblPercentage.Border.BottomColor = System.Drawing.Color.Black;
            this.lblPercentage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblPercentage.Border.LeftColor = System.Drawing.Color.Black;
            this.lblPercentage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblPercentage.Border.RightColor = System.Drawing.Color.Black;
            this.lblPercentage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblPercentage.Border.TopColor = System.Drawing.Color.Black;
            this.lblPercentage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblPercentage.Height = 0.1875F;
            this.lblPercentage.HyperLink = null;
            this.lblPercentage.Left = 2.125F;
            this.lblPercentage.Name = "lblPercentage";
            this.lblPercentage.Style = "color: Black; ddo-char-set: 0; font-weight: bold; font-size: 8.25pt; font-family:" +
    " Times New Roman";
            this.lblPercentage.Text = "&  %";
            this.lblPercentage.Top = 0.3125F;
            this.lblPercentage.Width = 0.4375F;
            // 
            // lblREM
            // 
            this.lblREM.Border.BottomColor = System.Drawing.Color.Black;
            this.lblREM.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblREM.Border.LeftColor = System.Drawing.Color.Black;
            this.lblREM.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblREM.Border.RightColor = System.Drawing.Color.Black;
            this.lblREM.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblREM.Border.TopColor = System.Drawing.Color.Black;
            this.lblREM.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblREM.Height = 0.2F;
            this.lblREM.HyperLink = null;
            this.lblREM.Left = 0.125F;
            this.lblREM.Name = "lblREM";
            this.lblREM.Style = "color: Black; ddo-char-set: 0; font-size: 8.25pt; font-family: Times New Roman";
            this.lblREM.Text = "REM";
            this.lblREM.Top = 0.8125F;
            this.lblREM.Width = 0.88F;
            // 
            // lblN1
            // 
            this.lblN1.Border.BottomColor = System.Drawing.Color.Black;
            this.lblN1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN1.Border.LeftColor = System.Drawing.Color.Black;
            this.lblN1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN1.Border.RightColor = System.Drawing.Color.Black;
            this.lblN1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN1.Border.TopColor = System.Drawing.Color.Black;
            this.lblN1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN1.Height = 0.2F;
            this.lblN1.HyperLink = null;
            this.lblN1.Left = 0.125F;
            this.lblN1.Name = "lblN1";
            this.lblN1.Style = "color: Black; ddo-char-set: 0; font-size: 8.25pt; font-family: Times New Roman";
            this.lblN1.Text = "N1";
            this.lblN1.Top = 1.0625F;
            this.lblN1.Width = 0.88F;
            // 
            // lblN2
            // 
            this.lblN2.Border.BottomColor = System.Drawing.Color.Black;
            this.lblN2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN2.Border.LeftColor = System.Drawing.Color.Black;
            this.lblN2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN2.Border.RightColor = System.Drawing.Color.Black;
            this.lblN2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN2.Border.TopColor = System.Drawing.Color.Black;
            this.lblN2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN2.Height = 0.2F;
            this.lblN2.HyperLink = null;
            this.lblN2.Left = 0.125F;
            this.lblN2.Name = "lblN2";
            this.lblN2.Style = "color: Black; ddo-char-set: 0; font-size: 8.25pt; font-family: Times New Roman";
            this.lblN2.Text = "N2";
            this.lblN2.Top = 1.3125F;
            this.lblN2.Width = 0.88F;
            // 
            // lblN3OrGreater
            // 
            this.lblN3OrGreater.Border.BottomColor = System.Drawing.Color.Black;
            this.lblN3OrGreater.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN3OrGreater.Border.LeftColor = System.Drawing.Color.Black;
            this.lblN3OrGreater.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN3OrGreater.Border.RightColor = System.Drawing.Color.Black;
            this.lblN3OrGreater.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN3OrGreater.Border.TopColor = System.Drawing.Color.Black;
            this.lblN3OrGreater.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.lblN3OrGreater.Height = 0.2F;
            this.lblN3OrGreater.HyperLink = null;
            this.lblN3OrGreater.Left = 0.125F;
            this.lblN3OrGreater.Name = "lblN3OrGreater";
            this.lblN3OrGreater.Style = "color: Black; ddo-char-set: 0; font-size: 8.25pt; font-family: Times New Roman";
            this.lblN3OrGreater.Text = "N3+";
            this.lblN3OrGreater.Top = 1.575F;
            this.lblN3OrGreater.Width = 0.88F;
            // 
            // WakeDurationResults
            // 
            this.WakeDurationResults.Border.BottomColor = System.Drawing.Color.Black;
            this.WakeDurationResults.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.WakeDurationResults.Border.LeftColor = System.Drawing.Color.Black;
            this.WakeDurationResults.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.WakeDurationResults.Border.RightColor = System.Drawing.Color.Black;
            this.WakeDurationResults.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.WakeDurationResults.Border.TopColor = System.Drawing.Color.Black;
            this.WakeDurationResults.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.WakeDurationResults.Height = 0.2F;
            this.WakeDurationResults.HyperLink = null;
            this.WakeDurationResults.Left = 1.125F;
            this.WakeDurationResults.Name = "WakeDurationResults";
            this.WakeDurationResults.Style = "color: Black; ddo-char-set: 0; ddo-wrap-mode: nowrap; font-family: Times New Rom" +
    "an; font-size: 8.25pt";
            this.WakeDurationResults.Text = "";
            this.WakeDurationResults.Top = 0.5625F;
            this.WakeDurationResults.Width = 0.88F;
            // 
            // REMDurationResults
            // 
            this.REMDurationResults.Border.BottomColor = System.Drawing.Color.Black;
            this.REMDurationResults.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.REMDurationResults.Border.LeftColor = System.Drawing.Color.Black;
            this.REMDurationResults.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.REMDurationResults.Border.RightColor = System.Drawing.Color.Black;
            this.REMDurationResults.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.REMDurationResults.Border.TopColor = System.Drawing.Color.Black;
            this.REMDurationResults.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.REMDurationResults.Height = 0.2F;
            this.REMDurationResults.HyperLink = null;
            this.REMDurationResults.Left = 1.125F;
            this.REMDurationResults.Name = "REMDurationResults";
            this.REMDurationResults.Style = "color: Black; ddo-char-set: 0; ddo-wrap-mode: nowrap; font-family: Times New Rom" +
    "an; font-size: 8.25pt";
            this.REMDurationResults.Text = "";
            this.REMDurationResults.Top = 0.8125F;
            this.REMDurationResults.Width = 0.88F;
            // 
            // N1DurationResults
            // 
            this.N1DurationResults.Border.BottomColor = System.Drawing.Color.Black;
            this.N1DurationResults.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N1DurationResults.Border.LeftColor = System.Drawing.Color.Black;
            this.N1DurationResults.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N1DurationResults.Border.RightColor = System.Drawing.Color.Black;
            this.N1DurationResults.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N1DurationResults.Border.TopColor = System.Drawing.Color.Black;
            this.N1DurationResults.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N1DurationResults.Height = 0.2F;
            this.N1DurationResults.HyperLink = null;
            this.N1DurationResults.Left = 1.125F;
            this.N1DurationResults.Name = "N1DurationResults";
            this.N1DurationResults.Style = "color: Black; ddo-char-set: 0; ddo-wrap-mode: nowrap; font-family: Times New Rom" +
    "an; font-size: 8.25pt";
            this.N1DurationResults.Text = "";
            this.N1DurationResults.Top = 1.0625F;
            this.N1DurationResults.Width = 0.88F;
            // 
            // N2DurationResults
            // 
            this.N2DurationResults.Border.BottomColor = System.Drawing.Color.Black;
            this.N2DurationResults.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N2DurationResults.Border.LeftColor = System.Drawing.Color.Black;
            this.N2DurationResults.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N2DurationResults.Border.RightColor = System.Drawing.Color.Black;
            this.N2DurationResults.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N2DurationResults.Border.TopColor = System.Drawing.Color.Black;
            this.N2DurationResults.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N2DurationResults.Height = 0.2F;
            this.N2DurationResults.HyperLink = null;
            this.N2DurationResults.Left = 1.125F;
            this.N2DurationResults.Name = "N2DurationResults";
            this.N2DurationResults.Style = "color: Black; ddo-char-set: 0; ddo-wrap-mode: nowrap; font-family: Times New Rom" +
    "an; font-size: 8.25pt";
            this.N2DurationResults.Text = "";
            this.N2DurationResults.Top = 1.3125F;
            this.N2DurationResults.Width = 0.88F;
            // 
            // WakePercentResults
            // 
            this.WakePercentResults.Border.BottomColor = System.Drawing.Color.Black;
            this.WakePercentResults.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.WakePercentResults.Border.LeftColor = System.Drawing.Color.Black;
            this.WakePercentResults.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.WakePercentResults.Border.RightColor = System.Drawing.Color.Black;
            this.WakePercentResults.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.WakePercentResults.Border.TopColor = System.Drawing.Color.Black;
            this.WakePercentResults.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.WakePercentResults.Height = 0.19F;
            this.WakePercentResults.HyperLink = null;
            this.WakePercentResults.Left = 2.0625F;
            this.WakePercentResults.Name = "WakePercentResults";
            this.WakePercentResults.Style = "color: Black; ddo-char-set: 0; ddo-wrap-mode: nowrap; font-family: Times New Rom" +
    "an; font-size: 8.25pt";
            this.WakePercentResults.Text = "";
            this.WakePercentResults.Top = 0.5625F;
            this.WakePercentResults.Width = 0.6F;
            // 
            // REMPercentResults
            // 
            this.REMPercentResults.Border.BottomColor = System.Drawing.Color.Black;
            this.REMPercentResults.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.REMPercentResults.Border.LeftColor = System.Drawing.Color.Black;
            this.REMPercentResults.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.REMPercentResults.Border.RightColor = System.Drawing.Color.Black;
            this.REMPercentResults.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.REMPercentResults.Border.TopColor = System.Drawing.Color.Black;
            this.REMPercentResults.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.REMPercentResults.Height = 0.19F;
            this.REMPercentResults.HyperLink = null;
            this.REMPercentResults.Left = 2.0625F;
            this.REMPercentResults.Name = "REMPercentResults";
            this.REMPercentResults.Style = "color: Black; ddo-char-set: 0; ddo-wrap-mode: nowrap; font-family: Times New Rom" +
    "an; font-size: 8.25pt";
            this.REMPercentResults.Text = "";
            this.REMPercentResults.Top = 0.8125F;
            this.REMPercentResults.Width = 0.6F;
            // 
            // N1PercentResults
            // 
            this.N1PercentResults.Border.BottomColor = System.Drawing.Color.Black;
            this.N1PercentResults.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N1PercentResults.Border.LeftColor = System.Drawing.Color.Black;
            this.N1PercentResults.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N1PercentResults.Border.RightColor = System.Drawing.Color.Black;
            this.N1PercentResults.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N1PercentResults.Border.TopColor = System.Drawing.Color.Black;
            this.N1PercentResults.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N1PercentResults.Height = 0.19F;
            this.N1PercentResults.HyperLink = null;
            this.N1PercentResults.Left = 2.0625F;
            this.N1PercentResults.Name = "N1PercentResults";
            this.N1PercentResults.Style = "color: Black; ddo-char-set: 0; ddo-wrap-mode: nowrap; font-family: Times New Rom" +
    "an; font-size: 8.25pt";
            this.N1PercentResults.Text = "";
            this.N1PercentResults.Top = 1.0625F;
            this.N1PercentResults.Width = 0.6F;
            // 
            // N2PercentResults
            // 
            this.N2PercentResults.Border.BottomColor = System.Drawing.Color.Black;
            this.N2PercentResults.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N2PercentResults.Border.LeftColor = System.Drawing.Color.Black;
            this.N2PercentResults.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N2PercentResults.Border.RightColor = System.Drawing.Color.Black;
            this.N2PercentResults.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N2PercentResults.Border.TopColor = System.Drawing.Color.Black;
            this.N2PercentResults.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N2PercentResults.Height = 0.19F;
            this.N2PercentResults.HyperLink = null;
            this.N2PercentResults.Left = 2.0625F;
            this.N2PercentResults.Name = "N2PercentResults";
            this.N2PercentResults.Style = "color: Black; ddo-char-set: 0; ddo-wrap-mode: nowrap; font-family: Times New Rom" +
    "an; font-size: 8.25pt";
            this.N2PercentResults.Text = "";
            this.N2PercentResults.Top = 1.3125F;
            this.N2PercentResults.Width = 0.6F;
            // 
            // line22
            // 
            this.line22.Border.BottomColor = System.Drawing.Color.Black;
            this.line22.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line22.Border.LeftColor = System.Drawing.Color.Black;
            this.line22.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line22.Border.RightColor = System.Drawing.Color.Black;
            this.line22.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line22.Border.TopColor = System.Drawing.Color.Black;
            this.line22.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line22.Height = 0F;
            this.line22.Left = 0.125F;
            this.line22.LineColor = System.Drawing.Color.LightGray;
            this.line22.LineWeight = 0F;
            this.line22.Name = "line22";
            this.line22.Top = 0.5625F;
            this.line22.Width = 2.5625F;
            this.line22.X1 = 0.125F;
            this.line22.X2 = 2.6875F;
            this.line22.Y1 = 0.5625F;
            this.line22.Y2 = 0.5625F;
            // 
            // shape1
            // 
            this.shape1.Border.BottomColor = System.Drawing.Color.Black;
            this.shape1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.shape1.Border.LeftColor = System.Drawing.Color.Black;
            this.shape1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.shape1.Border.RightColor = System.Drawing.Color.Black;
            this.shape1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.shape1.Border.TopColor = System.Drawing.Color.Black;
            this.shape1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.shape1.Height = 1.5F;
            this.shape1.Left = 1.0625F;
            this.shape1.LineColor = System.Drawing.Color.LightGray;
            this.shape1.LineWeight = 0F;
            this.shape1.Name = "shape1";
            this.shape1.Top = 0.3125F;
            this.shape1.Width = 0F;
            this.shape1.X1 = 1.0625F;
            this.shape1.X2 = 1.0625F;
            this.shape1.Y1 = 0.3125F;
            this.shape1.Y2 = 1.8125F;
            // 
            // line16
            // 
            this.line16.Border.BottomColor = System.Drawing.Color.Black;
            this.line16.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line16.Border.LeftColor = System.Drawing.Color.Black;
            this.line16.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line16.Border.RightColor = System.Drawing.Color.Black;
            this.line16.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line16.Border.TopColor = System.Drawing.Color.Black;
            this.line16.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.line16.Height = 0F;
            this.line16.Left = 0.125F;
            this.line16.LineColor = System.Drawing.Color.LightGray;
            this.line16.LineWeight = 0F;
            this.line16.Name = "line16";
            this.line16.Top = 1.8125F;
            this.line16.Width = 2.5625F;
            this.line16.X1 = 0.125F;
            this.line16.X2 = 2.6875F;
            this.line16.Y1 = 1.8125F;
            this.line16.Y2 = 1.8125F;
            // 
            // chrSleepStageDistribution
            // 
            this.chrSleepStageDistribution.AutoRefresh = true;
            this.chrSleepStageDistribution.Backdrop = new DataDynamics.ActiveReports.Chart.BackdropItem(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.Transparent, System.Drawing.Color.White, System.Drawing.Color.SteelBlue, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Vertical, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched);
            this.chrSleepStageDistribution.Border.BottomColor = System.Drawing.Color.Black;
            this.chrSleepStageDistribution.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chrSleepStageDistribution.Border.LeftColor = System.Drawing.Color.Black;
            this.chrSleepStageDistribution.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chrSleepStageDistribution.Border.RightColor = System.Drawing.Color.Black;
            this.chrSleepStageDistribution.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chrSleepStageDistribution.Border.TopColor = System.Drawing.Color.Black;
            this.chrSleepStageDistribution.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            chartArea1.AntiAliasMode = DataDynamics.ActiveReports.Chart.Graphics.AntiAliasMode.Text;
            axisBase1.AxisType = DataDynamics.ActiveReports.Chart.AxisType.Categorical;
            axisBase1.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            axisBase1.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 1, 0F, false);
            axisBase1.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, 0F, false);
            axisBase1.SmartLabels = false;
            axisBase1.Title = StringDecoder.Decode(-397766109);
            axisBase1.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            axisBase2.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            axisBase2.LabelsGap = 0;
            axisBase2.LabelsVisible = false;
            axisBase2.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None);
            axisBase2.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, 0F, false);
            axisBase2.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, 0F, false);
            axisBase2.Position = 0;
            axisBase2.TickOffset = 0;
            axisBase2.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            axisBase2.Visible = false;
            axisBase3.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            axisBase3.LabelsVisible = false;
            axisBase3.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, 0F, false);
            axisBase3.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, 0F, false);
            axisBase3.Position = 0;
            axisBase3.Title = StringDecoder.Decode(-397766084);
            axisBase3.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F), -90F);
            axisBase4.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            axisBase4.LabelsVisible = false;
            axisBase4.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None);
            axisBase4.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, 0F, false);
            axisBase4.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, 0F, false);
            axisBase4.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            axisBase4.Visible = false;
            axisBase5.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            axisBase5.LabelsGap = 0;
            axisBase5.LabelsVisible = false;
            axisBase5.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None);
            axisBase5.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, 0F, false);
            axisBase5.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, 0F, false);
            axisBase5.Position = 0;
            axisBase5.TickOffset = 0;
            axisBase5.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            axisBase5.Visible = false;
            chartArea1.Axes.AddRange(new DataDynamics.ActiveReports.Chart.AxisBase[] {
            axisBase1,
            axisBase2,
            axisBase3,
            axisBase4,
            axisBase5});
            chartArea1.Backdrop = new DataDynamics.ActiveReports.Chart.BackdropItem(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.Transparent, System.Drawing.Color.White, System.Drawing.Color.White, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Vertical, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched);
            chartArea1.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, System.Drawing.Color.Black);
            chartArea1.Light = new DataDynamics.ActiveReports.Chart.Light(new DataDynamics.ActiveReports.Chart.Graphics.Point3d(10F, 40F, 20F), DataDynamics.ActiveReports.Chart.LightType.InfiniteDirectional, 0.3F);
            chartArea1.Name = "ChartArea1";
            chartArea1.Projection = new DataDynamics.ActiveReports.Chart.Projection(DataDynamics.ActiveReports.Chart.Graphics.ProjectionType.Isometric, 0.1F, 0.1F, 0F, 37F);
            this.chrSleepStageDistribution.ChartAreas.AddRange(new DataDynamics.ActiveReports.Chart.ChartArea[] {
            chartArea1});
            this.chrSleepStageDistribution.ChartBorder = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, System.Drawing.Color.Black);
            this.chrSleepStageDistribution.ColorPalette = DataDynamics.ActiveReports.Chart.ColorPalette.Medium;
            this.chrSleepStageDistribution.Height = 2F;
            this.chrSleepStageDistribution.Left = 2.75F;
            legend1.Alignment = DataDynamics.ActiveReports.Chart.Alignment.Bottom;
            legend1.Backdrop = new DataDynamics.ActiveReports.Chart.BackdropItem(System.Drawing.Color.White, ((byte)(128)));
            legend1.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(), 0, System.Drawing.Color.Black);
            legend1.DockArea = chartArea1;
            title1.Backdrop = new DataDynamics.ActiveReports.Chart.Graphics.Backdrop(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.Transparent, System.Drawing.Color.White, System.Drawing.Color.White, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Vertical, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched);
            title1.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, System.Drawing.Color.Black);
            title1.DockArea = null;
            title1.Font = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            title1.Name = "";
            title1.Text = "";
            legend1.Footer = title1;
            title2.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.White, 2), 0, System.Drawing.Color.Black);
            title2.DockArea = null;
            title2.Font = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            title2.Name = "";
            title2.Text = StringDecoder.Decode(-397766113);
            legend1.Header = title2;
            legend1.LabelsFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            legend1.Name = StringDecoder.Decode(-397765912);
            this.chrSleepStageDistribution.Legends.AddRange(new DataDynamics.ActiveReports.Chart.Legend[] {
            legend1});
            this.chrSleepStageDistribution.Name = "chrSleepStageDistribution";
            series1.AxisX = axisBase1;
            series1.AxisY = axisBase3;
            series1.ChartArea = chartArea1;
            series1.ColorPalette = DataDynamics.ActiveReports.Chart.ColorPalette.Medium;
            series1.Legend = legend1;
            series1.LegendText = "";
            series1.Name = StringDecoder.Decode(-397765946);
            series1.Properties = new DataDynamics.ActiveReports.Chart.CustomProperties(new DataDynamics.ActiveReports.Chart.KeyValuePair[] {
            new DataDynamics.ActiveReports.Chart.KeyValuePair(StringDecoder.Decode(-397765933), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.WhiteSmoke)),
            new DataDynamics.ActiveReports.Chart.KeyValuePair(StringDecoder.Decode(-397765984), 0F),
            new DataDynamics.ActiveReports.Chart.KeyValuePair(StringDecoder.Decode(-397765965), new DataDynamics.ActiveReports.Chart.Marker(10, DataDynamics.ActiveReports.Chart.MarkerStyle.None, new DataDynamics.ActiveReports.Chart.Graphics.Backdrop(), new DataDynamics.ActiveReports.Chart.Graphics.Line(), new DataDynamics.ActiveReports.Chart.LabelInfo(new DataDynamics.ActiveReports.Chart.Graphics.Line(), new DataDynamics.ActiveReports.Chart.Graphics.Backdrop(), new DataDynamics.ActiveReports.Chart.FontInfo(), StringDecoder.Decode(-397766004), DataDynamics.ActiveReports.Chart.Alignment.Top)))});
            series1.Type = DataDynamics.ActiveReports.Chart.ChartType.Doughnut;
            series1.ValueMembersY = null;
            series1.ValueMemberX = null;
            this.chrSleepStageDistribution.Series.AddRange(new DataDynamics.ActiveReports.Chart.Series[] {
            series1});
            title3.Alignment = DataDynamics.ActiveReports.Chart.Alignment.Center;
            title3.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, System.Drawing.Color.Black);
            title3.DockArea = null;
            title3.Font = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            title3.Name = StringDecoder.Decode(-397765998);
            title3.Text = StringDecoder.Decode(-397766289);
            title3.Visible = false;
            title4.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.None), 0, System.Drawing.Color.Black);
            title4.DockArea = null;
            title4.Docking = DataDynamics.ActiveReports.Chart.DockType.Bottom;
            title4.Font = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Times New Roman", 8F));
            title4.Name = StringDecoder.Decode(-397766275);
            title4.Text = StringDecoder.Decode(-397766322);
            title4.Visible = false;
            this.chrSleepStageDistribution.Titles.AddRange(new DataDynamics.ActiveReports.Chart.Title[] {
            title3,
            title4});
            this.chrSleepStageDistribution.Top = 0F;
            this.chrSleepStageDistribution.UIOptions = DataDynamics.ActiveReports.Chart.UIOptions.ForceHitTesting;
            this.chrSleepStageDistribution.Width = 3.6875F;
            // 
            // chrSleepStageDistributionDescription
            // 
            this.chrSleepStageDistributionDescription.Border.BottomColor = System.Drawing.Color.Black;
            this.chrSleepStageDistributionDescription.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chrSleepStageDistributionDescription.Border.LeftColor = System.Drawing.Color.Black;
            this.chrSleepStageDistributionDescription.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chrSleepStageDistributionDescription.Border.RightColor = System.Drawing.Color.Black;
            this.chrSleepStageDistributionDescription.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chrSleepStageDistributionDescription.Border.TopColor = System.Drawing.Color.Black;
            this.chrSleepStageDistributionDescription.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chrSleepStageDistributionDescription.Height = 0.2F;
            this.chrSleepStageDistributionDescription.HyperLink = null;
            this.chrSleepStageDistributionDescription.Left = 0.125F;
            this.chrSleepStageDistributionDescription.Name = "chrSleepStageDistributionDescription";
            this.chrSleepStageDistributionDescription.Style = "color: Black; font-size: 8.25pt; font-family: Times New Roman";
            this.chrSleepStageDistributionDescription.Text = "Sleep Stage Distribution";
            this.chrSleepStageDistributionDescription.Top = 1.575F;
            this.chrSleepStageDistributionDescription.Width = 0.88F;
            // 
            // N3DurationResults
            // 
            this.N3DurationResults.Border.BottomColor = System.Drawing.Color.Black;
            this.N3DurationResults.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N3DurationResults.Border.LeftColor = System.Drawing.Color.Black;
            this.N3DurationResults.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N3DurationResults.Border.RightColor = System.Drawing.Color.Black;
            this.N3DurationResults.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N3DurationResults.Border.TopColor = System.Drawing.Color.Black;
            this.N3DurationResults.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N3DurationResults.Height = 0.2F;
            this.N3DurationResults.HyperLink = null;
            this.N3DurationResults.Left = 1.125F;
            this.N3DurationResults.Name = "N3DurationResults";
            this.N3DurationResults.Style = "color: Black; ddo-char-set: 0; ddo-wrap-mode: nowrap; font-family: Times New Rom" +
    "an; font-size: 8.25pt";
            this.N3DurationResults.Text = "";
            this.N3DurationResults.Top = 1.575F;
            this.N3DurationResults.Width = 0.88F;
            // 
            // N3PercentResults
            // 
            this.N3PercentResults.Border.BottomColor = System.Drawing.Color.Black;
            this.N3PercentResults.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N3PercentResults.Border.LeftColor = System.Drawing.Color.Black;
            this.N3PercentResults.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N3PercentResults.Border.RightColor = System.Drawing.Color.Black;
            this.N3PercentResults.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N3PercentResults.Border.TopColor = System.Drawing.Color.Black;
            this.N3PercentResults.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.N3PercentResults.Height = 0.19F;
            this.N3PercentResults.HyperLink = null;
            this.N3PercentResults.Left = 2.0625F;
            this.N3PercentResults.Name = "N3PercentResults";
            this.N3PercentResults.Style = "color: Black; ddo-char-set: 0; ddo-wrap-mode: nowrap; font-family: Times New Rom" +
    "an; font-size: 8.25pt";
            this.N3PercentResults.Text = "2.05% ";
            this.N3PercentResults.Top = 1.565F;
            this.N3PercentResults.Width = 0.6F;
            // 
            // LargeAnimalSleepStatisticsGraph
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("p-group-text", "font-size: 8.25pt; font-family: Times New Roman; font-weight: bold"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("p-matrix-result", "ddo-wrap-mode: nowrap; font-size: 8.25pt; font-family: Times New Roman", "p-group-text"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("p-aggregate", "font-weight: bold", "p-group-text"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("p-normal", "", "p-group-text"));
            ((System.ComponentModel.ISupportInitialize)(this.lblWake)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPercentage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblREM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblN1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblN2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblN3OrGreater)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WakeDurationResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.REMDurationResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.N1DurationResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.N2DurationResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WakePercentResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.REMPercentResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.N1PercentResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.N2PercentResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chrSleepStageDistribution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chrSleepStageDistributionDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.N3DurationResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.N3PercentResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

		#endregion
    }
}
