/*
 * Builds a report section that shows apnea and hypopnea statistics for up to three days of the
 * workspace recording. InitializeComponent lays out a fixed table of three day columns and
 * subscribes detail_Format to the detail section's Format event. When the section formats,
 * detail_Format hands each day's in-bed statistics to ProcessDay. ProcessDay appends one count
 * array and one per-hour array per day to two parallel lists. detail_Format then reads those lists
 * to fill the text boxes and the four-series bar chart. Context must be assigned before the
 * section formats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Chart;
using BraneRix.CommonStrings;
using ChtLine = DataDynamics.ActiveReports.Chart.Graphics.Line;

namespace BraneRix.PSGReportParts
{
    public class ApneaDaysReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        public BraneRix.Statistics.StatsInPeriod StatsInPeriod { get; set; }
        /// <summary>
        /// Backing store for Context; detail_Format dereferences it without a null check, so
        /// formatting with no context set throws.
        /// </summary>
        private IReportContext _context;
        /// <summary>
        /// One int array per processed day, indexed in the order of the types list built in
        /// detail_Format; rebuilt each time a recording is present.
        /// </summary>
        private List<int[]> m_apneaCounts;
        private List<double[]> m_apneaIndices;

        public ApneaDaysReportPart()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the detail controls must already exist to be
            // translated.
            Utils.UpdateTranslations(this.detail.Controls);
        }

        public bool KeepWithNext
        {
            get
            {
                return false;
            }
        }

        private void detail_Format(object sender, EventArgs e)
        {
            // Without a recording nothing is touched, so the text boxes and chart keep whatever
            // text and points they already had.
            if (this.Context.Workspace.Recording != null)
            {
                m_apneaCounts = new List<int[]>();
                m_apneaIndices = new List<double[]>();
                // The index of each type here is the index into every count and rate array, and
                // matches the chart's series order (Obstructive, Mixed, Central, Hypopnea).
                List<Expression> apneaTypes = new List<Expression>();
                apneaTypes.Add(FullTypes.Apnea.Obstructive);
                apneaTypes.Add(FullTypes.Apnea.Mixed);
                apneaTypes.Add(FullTypes.Apnea.Central);
                apneaTypes.Add(Types.Hypopnea);
                var days = Context.Workspace.GetDays();
                // Capped at three because the layout has exactly three day columns; for example, 5
                // days gives 3 and 2 days gives 2.
                int maxDays = Math.Min(days.Count, 3);
                int dayCount = 0;
                // The loop stops once maxDays days are processed; with no days the body never runs
                // and both lists stay empty.
                foreach (Period day in days)
                {
                    var dayStats = this.Context.Workspace.Statistics.In(day).InBed;
                    ProcessDay(dayStats, apneaTypes);
                    dayCount++;
                    if (dayCount >= maxDays)
                        break;
                }

                // A column is filled only if its day was processed; with 2 days, the day-3 boxes
                // keep their earlier text.
                if (maxDays > 0)
                {
                    _obstructiveCountDay1.Text = ReportFormat.Count(m_apneaCounts[0][0]);
                    _mixedCountDay1.Text = ReportFormat.Count(m_apneaCounts[0][1]);
                    _centralCountDay1.Text = ReportFormat.Count(m_apneaCounts[0][2]);
                    _hypopneaCountDay1.Text = ReportFormat.Count(m_apneaCounts[0][3]);
                    // Total is the sum of the four counts, e.g. 3 + 1 + 2 + 10 = 16.
                    this._totalDay1.Text = ReportFormat.Count(SumValues(m_apneaCounts[0]));
                    _obstructiveIndexDay1.Text = ReportFormat.Index(m_apneaIndices[0][0], false);
                    _mixedIndexDay1.Text = ReportFormat.Index(m_apneaIndices[0][1], false);
                    _centralIndexDay1.Text = ReportFormat.Index(m_apneaIndices[0][2], false);
                    _hypopneaIndexDay1.Text = ReportFormat.Index(m_apneaIndices[0][3], false);
                    // The total rate is the plain sum of the four per-hour rates, e.g. 1.5 + 0.5 +
                    // 0.25 + 4.0 = 6.25.
                    this._totalIndexDay1.Text = ReportFormat.Index(SumValues(m_apneaIndices[0]), false);
                }
                if (maxDays > 1)
                {
                    _obstructiveCountDay2.Text = ReportFormat.Count(m_apneaCounts[1][0]);
                    _mixedCountDay2.Text = ReportFormat.Count(m_apneaCounts[1][1]);
                    _centralCountDay2.Text = ReportFormat.Count(m_apneaCounts[1][2]);
                    _hypopneaCountDay2.Text = ReportFormat.Count(m_apneaCounts[1][3]);
                    this._totalDay2.Text = ReportFormat.Count(SumValues(m_apneaCounts[1]));
                    _obstructiveIndexDay2.Text = ReportFormat.Index(m_apneaIndices[1][0], false);
                    _mixedIndexDay2.Text = ReportFormat.Index(m_apneaIndices[1][1], false);
                    _centralIndexDay2.Text = ReportFormat.Index(m_apneaIndices[1][2], false);
                    _hypopneaIndexDay2.Text = ReportFormat.Index(m_apneaIndices[1][3], false);
                    this._totalIndexDay2.Text = ReportFormat.Index(SumValues(m_apneaIndices[1]), false);
                }
                if (maxDays > 2)
                {
                    _obstructiveCountDay3.Text = ReportFormat.Count(m_apneaCounts[2][0]);
                    _mixedCountDay3.Text = ReportFormat.Count(m_apneaCounts[2][1]);
                    _centralCountDay3.Text = ReportFormat.Count(m_apneaCounts[2][2]);
                    _hypopneaCountDay3.Text = ReportFormat.Count(m_apneaCounts[2][3]);
                    this._totalDay3.Text = ReportFormat.Count(SumValues(m_apneaCounts[2]));
                    _obstructiveIndexDay3.Text = ReportFormat.Index(m_apneaIndices[2][0], false);
                    _mixedIndexDay3.Text = ReportFormat.Index(m_apneaIndices[2][1], false);
                    _centralIndexDay3.Text = ReportFormat.Index(m_apneaIndices[2][2], false);
                    _hypopneaIndexDay3.Text = ReportFormat.Index(m_apneaIndices[2][3], false);
                    this._totalIndexDay3.Text = ReportFormat.Index(SumValues(m_apneaIndices[2]), false);
                }
                // Each series gets exactly three points, with 0 for days that are absent, so every
                // series lines up on the same three X positions. Clearing first keeps repeated
                // formatting from appending extra points.
                for (int i = 0; i < apneaTypes.Count; i++)
                {
                    this._apneaCountChart.Series[i].DisplayInLegend = true;
                    this._apneaCountChart.Series[i].Points.Clear();
                    if (maxDays>0)
                        this._apneaCountChart.Series[i].Points.AddY(new double[] { m_apneaCounts[0][i] });
                    else
                        this._apneaCountChart.Series[i].Points.AddY(new double[] { 0 });
                    if (maxDays>1)
                        this._apneaCountChart.Series[i].Points.AddY(new double[] { m_apneaCounts[1][i] });
                    else
                        this._apneaCountChart.Series[i].Points.AddY(new double[] { 0 });
                    if (maxDays>2)
                        this._apneaCountChart.Series[i].Points.AddY(new double[] { m_apneaCounts[2][i] });
                    else
                        this._apneaCountChart.Series[i].Points.AddY(new double[] { 0 });
                }
                // All four series share the same X and Y axis objects in InitializeComponent, so
                // setting the titles through series 0 relabels the chart for all of them.
                this._apneaCountChart.Series[0].AxisX.Title = Strings.Report_Day;
                this._apneaCountChart.Series[0].AxisY.Title = Strings.Report_Count;
                this._apneaCountChart.Titles[0].Text = Strings.Report_ApneaHypopneaCount;
                this._apneaCountChart.Titles[0].Text = Utilities.FixTranslationText(this._apneaCountChart.Titles[0].Text, "");
                this._apneaCountChart.Series[0].AxisY.Title = Utilities.FixTranslationText(this._apneaCountChart.Series[0].AxisY.Title, "");
            }
        }

        
        /// <summary>
        /// Returns 0 for an empty array; the two overloads differ only in element type.
        /// </summary>
        private static int SumValues(int[] values)
        {
            int sum = 0;
            foreach (int value in values)
                sum += value;
            return sum;
        }
        private static double SumValues(double[] values)
        {
            double sum = 0;
            foreach (double value in values)
                sum += value;
            return sum;
        }

        /// <summary>
        /// Appends one count array and one per-hour array for the day, both in the order of types.
        /// A day whose in-bed statistics are null adds zero counts and indices to both lists, so the
        /// two lists always stay the same length and each day keeps its column.
        /// </summary>
        private void ProcessDay(IStatistics dayStats, List<Expression> types)
        {
            if (dayStats != null)
            {
                int[] counts = new int[types.Count];
                double[] indices = new double[types.Count];

                // Tracks the position in types so that counts[i] and indices[i] belong to
                // types[i].
                int index = 0;
                foreach (Expression type in types)
                {
                    var marker = dayStats.Markers[type];
                    counts[index] = marker.Periods.Count;
                    indices[index] = marker.Periods.CountPerHour;
                    index++;
                }
                this.m_apneaIndices.Add(indices);
                this.m_apneaCounts.Add(counts);
            }
            else
            {
                this.m_apneaIndices.Add(new double[types.Count]);
                this.m_apneaCounts.Add(new int[types.Count]);
            }
        }

        #region IReportPart Members

        /// <summary>
        /// Supplies the workspace, recording, days and statistics that detail_Format reads.
        /// </summary>
        public IReportContext Context
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }
        #endregion
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base report
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private DataDynamics.ActiveReports.Detail detail;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Calculated field registered with the report; it has no formula or default value.
        /// </summary>
        private Field field1;
        private Field field2;
        /// <summary>
        /// Bar chart with four series (one per event type) on a shared day axis and count axis;
        /// titles and points are set at format time.
        /// </summary>
        private ChartControl _apneaCountChart;

        /// <summary>
        /// Positions are in report units. Day columns sit at left 1.1875, 1.75 and 2.3125. Count
        /// rows run from top 0.25 to 0.8125, with the count total at 1.0. Rate rows run from 1.5625
        /// to 2.125, with the rate total at 2.3125. The Format subscription made here is the only
        /// thing that connects detail_Format to the report.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApneaDaysReportPart));
            DataDynamics.ActiveReports.Chart.ChartArea chartArea1 = new DataDynamics.ActiveReports.Chart.ChartArea();
            DataDynamics.ActiveReports.Chart.Axis axis1 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis axis2 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis axis3 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis axis4 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis axis5 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Series series1 = new DataDynamics.ActiveReports.Chart.Series();
            DataDynamics.ActiveReports.Chart.Series series2 = new DataDynamics.ActiveReports.Chart.Series();
            DataDynamics.ActiveReports.Chart.Series series3 = new DataDynamics.ActiveReports.Chart.Series();
            DataDynamics.ActiveReports.Chart.Series series4 = new DataDynamics.ActiveReports.Chart.Series();
            DataDynamics.ActiveReports.Chart.Title title1 = new DataDynamics.ActiveReports.Chart.Title();
            this.detail = new DataDynamics.ActiveReports.Detail();
            this._totalDay1 = new DataDynamics.ActiveReports.TextBox();
            this.textBox4 = new DataDynamics.ActiveReports.TextBox();
            this._apneaCountChart = new DataDynamics.ActiveReports.ChartControl();
            this._respirationLabel = new DataDynamics.ActiveReports.Label();
            this._typeField = new DataDynamics.ActiveReports.TextBox();
            this.label1 = new DataDynamics.ActiveReports.Label();
            this.label2 = new DataDynamics.ActiveReports.Label();
            this.label3 = new DataDynamics.ActiveReports.Label();
            this.textBox1 = new DataDynamics.ActiveReports.TextBox();
            this.textBox2 = new DataDynamics.ActiveReports.TextBox();
            this.textBox3 = new DataDynamics.ActiveReports.TextBox();
            this._obstructiveCountDay1 = new DataDynamics.ActiveReports.TextBox();
            this._mixedCountDay1 = new DataDynamics.ActiveReports.TextBox();
            this._centralCountDay1 = new DataDynamics.ActiveReports.TextBox();
            this._hypopneaCountDay1 = new DataDynamics.ActiveReports.TextBox();
            this._obstructiveCountDay2 = new DataDynamics.ActiveReports.TextBox();
            this._mixedCountDay2 = new DataDynamics.ActiveReports.TextBox();
            this._centralCountDay2 = new DataDynamics.ActiveReports.TextBox();
            this._hypopneaCountDay2 = new DataDynamics.ActiveReports.TextBox();
            this._obstructiveCountDay3 = new DataDynamics.ActiveReports.TextBox();
            this._mixedCountDay3 = new DataDynamics.ActiveReports.TextBox();
            this._centralCountDay3 = new DataDynamics.ActiveReports.TextBox();
            this._hypopneaCountDay3 = new DataDynamics.ActiveReports.TextBox();
            this.line1 = new DataDynamics.ActiveReports.Line();
            this.line2 = new DataDynamics.ActiveReports.Line();
            this.label4 = new DataDynamics.ActiveReports.Label();
            this.textBox16 = new DataDynamics.ActiveReports.TextBox();
            this.label5 = new DataDynamics.ActiveReports.Label();
            this.label6 = new DataDynamics.ActiveReports.Label();
            this.label7 = new DataDynamics.ActiveReports.Label();
            this.textBox17 = new DataDynamics.ActiveReports.TextBox();
            this.textBox18 = new DataDynamics.ActiveReports.TextBox();
            this.textBox19 = new DataDynamics.ActiveReports.TextBox();
            this._obstructiveIndexDay1 = new DataDynamics.ActiveReports.TextBox();
            this._mixedIndexDay1 = new DataDynamics.ActiveReports.TextBox();
            this._centralIndexDay1 = new DataDynamics.ActiveReports.TextBox();
            this._hypopneaIndexDay1 = new DataDynamics.ActiveReports.TextBox();
            this._obstructiveIndexDay2 = new DataDynamics.ActiveReports.TextBox();
            this._mixedIndexDay2 = new DataDynamics.ActiveReports.TextBox();
            this._centralIndexDay2 = new DataDynamics.ActiveReports.TextBox();
            this._hypopneaIndexDay2 = new DataDynamics.ActiveReports.TextBox();
            this._obstructiveIndexDay3 = new DataDynamics.ActiveReports.TextBox();
            this._mixedIndexDay3 = new DataDynamics.ActiveReports.TextBox();
            this._centralIndexDay3 = new DataDynamics.ActiveReports.TextBox();
            this._hypopneaIndexDay3 = new DataDynamics.ActiveReports.TextBox();
            this.line4 = new DataDynamics.ActiveReports.Line();
            this._totalDay2 = new DataDynamics.ActiveReports.TextBox();
            this._totalDay3 = new DataDynamics.ActiveReports.TextBox();
            this.line3 = new DataDynamics.ActiveReports.Line();
            this.textBox5 = new DataDynamics.ActiveReports.TextBox();
            this.textBox9 = new DataDynamics.ActiveReports.TextBox();
            this._totalIndexDay1 = new DataDynamics.ActiveReports.TextBox();
            this._totalIndexDay2 = new DataDynamics.ActiveReports.TextBox();
            this._totalIndexDay3 = new DataDynamics.ActiveReports.TextBox();
            this.line6 = new DataDynamics.ActiveReports.Line();
            this.line5 = new DataDynamics.ActiveReports.Line();
            this.field1 = new DataDynamics.ActiveReports.Field();
            this.field2 = new DataDynamics.ActiveReports.Field();
            ((System.ComponentModel.ISupportInitialize)(this._totalDay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._apneaCountChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._respirationLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._typeField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveCountDay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedCountDay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralCountDay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaCountDay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveCountDay2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedCountDay2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralCountDay2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaCountDay2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveCountDay3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedCountDay3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralCountDay3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaCountDay3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveIndexDay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedIndexDay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralIndexDay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaIndexDay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveIndexDay2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedIndexDay2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralIndexDay2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaIndexDay2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveIndexDay3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedIndexDay3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralIndexDay3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaIndexDay3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalDay2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalDay3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndexDay1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndexDay2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndexDay3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._totalDay1,
            this.textBox4,
            this._apneaCountChart,
            this._respirationLabel,
            this._typeField,
            this.label1,
            this.label2,
            this.label3,
            this.textBox1,
            this.textBox2,
            this.textBox3,
            this._obstructiveCountDay1,
            this._mixedCountDay1,
            this._centralCountDay1,
            this._hypopneaCountDay1,
            this._obstructiveCountDay2,
            this._mixedCountDay2,
            this._centralCountDay2,
            this._hypopneaCountDay2,
            this._obstructiveCountDay3,
            this._mixedCountDay3,
            this._centralCountDay3,
            this._hypopneaCountDay3,
            this.line1,
            this.line2,
            this.label4,
            this.textBox16,
            this.label5,
            this.label6,
            this.label7,
            this.textBox17,
            this.textBox18,
            this.textBox19,
            this._obstructiveIndexDay1,
            this._mixedIndexDay1,
            this._centralIndexDay1,
            this._hypopneaIndexDay1,
            this._obstructiveIndexDay2,
            this._mixedIndexDay2,
            this._centralIndexDay2,
            this._hypopneaIndexDay2,
            this._obstructiveIndexDay3,
            this._mixedIndexDay3,
            this._centralIndexDay3,
            this._hypopneaIndexDay3,
            this.line4,
            this._totalDay2,
            this._totalDay3,
            this.line3,
            this.textBox5,
            this.textBox9,
            this._totalIndexDay1,
            this._totalIndexDay2,
            this._totalIndexDay3,
            this.line6,
            this.line5});
            this.detail.Height = 2.552083F;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.detail_Format);
            // 
            // _totalDay1
            // 
            this._totalDay1.Border.BottomColor = System.Drawing.Color.Black;
            this._totalDay1.Border.BottomStyle = BorderLineStyle.None;
            this._totalDay1.Border.LeftColor = System.Drawing.Color.Black;
            this._totalDay1.Border.LeftStyle = BorderLineStyle.None;
            this._totalDay1.Border.RightColor = System.Drawing.Color.Black;
            this._totalDay1.Border.RightStyle = BorderLineStyle.None;
            this._totalDay1.Border.TopColor = System.Drawing.Color.Black;
            this._totalDay1.Border.TopStyle = BorderLineStyle.None;
            this._totalDay1.Height = 0.1875F;
            this._totalDay1.Left = 1.1875F;
            this._totalDay1.Name = "_totalDay1";
            resources.ApplyResources(this._totalDay1, "_totalDay1");
            this._totalDay1.Top = 1F;
            this._totalDay1.Width = 0.5625F;
            // 
            // textBox4
            // 
            this.textBox4.Border.BottomColor = System.Drawing.Color.Black;
            this.textBox4.Border.BottomStyle = BorderLineStyle.None;
            this.textBox4.Border.LeftColor = System.Drawing.Color.Black;
            this.textBox4.Border.LeftStyle = BorderLineStyle.None;
            this.textBox4.Border.RightColor = System.Drawing.Color.Black;
            this.textBox4.Border.RightStyle = BorderLineStyle.None;
            this.textBox4.Border.TopColor = System.Drawing.Color.Black;
            this.textBox4.Border.TopStyle = BorderLineStyle.None;
            this.textBox4.CanGrow = false;
            this.textBox4.DataField = "Type";
            this.textBox4.Height = 0.1875F;
            this.textBox4.Left = 0.125F;
            this.textBox4.MultiLine = false;
            this.textBox4.Name = "textBox4";
            resources.ApplyResources(this.textBox4, "textBox4");
            this.textBox4.Top = 1F;
            this.textBox4.Width = 1.0625F;
            // 
            // _apneaCountChart
            // 
            this._apneaCountChart.AutoRefresh = true;
            this._apneaCountChart.Backdrop = new DataDynamics.ActiveReports.Chart.BackdropItem(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.Solid, System.Drawing.Color.White, System.Drawing.Color.WhiteSmoke, DataDynamics.ActiveReports.Chart.Graphics.GradientType.BackwardDiagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Tiled);
            this._apneaCountChart.Border.BottomColor = System.Drawing.Color.Black;
            this._apneaCountChart.Border.BottomStyle = BorderLineStyle.None;
            this._apneaCountChart.Border.LeftColor = System.Drawing.Color.Black;
            this._apneaCountChart.Border.LeftStyle = BorderLineStyle.None;
            this._apneaCountChart.Border.RightColor = System.Drawing.Color.Black;
            this._apneaCountChart.Border.RightStyle = BorderLineStyle.None;
            this._apneaCountChart.Border.TopColor = System.Drawing.Color.Black;
            this._apneaCountChart.Border.TopStyle = BorderLineStyle.None;
            chartArea1.AntiAliasMode = DataDynamics.ActiveReports.Chart.Graphics.AntiAliasMode.High;
            axis1.AxisType = DataDynamics.ActiveReports.Chart.AxisType.Axis;
            axis1.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            axis1.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 1D, 0F, false);
            axis1.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 0D, 0F, false);
            axis1.Title = "Day";
            axis1.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            axis2.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            axis2.LabelsGap = 0;
            axis2.LabelsVisible = false;
            axis2.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset);
            axis2.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 0D, 0F, false);
            axis2.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 0D, 0F, false);
            axis2.Position = 0D;
            axis2.TickOffset = 0D;
            axis2.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            axis2.Visible = false;
            axis3.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            axis3.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new ChtLine(), new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 1D, 0F, true);
            axis3.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 0D, 0F, false);
            axis3.Position = 0D;
            axis3.Title = "Count (#)";
            axis3.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F), -90F);
            axis4.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            axis4.LabelsVisible = false;
            axis4.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset);
            axis4.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 0D, 0F, false);
            axis4.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 0D, 0F, false);
            axis4.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            axis4.Visible = false;
            axis5.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            axis5.LabelsGap = 0;
            axis5.LabelsVisible = false;
            axis5.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset);
            axis5.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 0D, 0F, false);
            axis5.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 0D, 0F, false);
            axis5.Position = 0D;
            axis5.TickOffset = 0D;
            axis5.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            axis5.Visible = false;
            chartArea1.Axes.AddRange(new DataDynamics.ActiveReports.Chart.AxisBase[] {
            axis1,
            axis2,
            axis3,
            axis4,
            axis5});
            chartArea1.Backdrop = new DataDynamics.ActiveReports.Chart.BackdropItem(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.Solid, System.Drawing.Color.White, System.Drawing.Color.White, DataDynamics.ActiveReports.Chart.Graphics.GradientType.BackwardDiagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Tiled);
            chartArea1.Border = new DataDynamics.ActiveReports.Chart.Border(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 0, System.Drawing.Color.Black);
            chartArea1.Light = new DataDynamics.ActiveReports.Chart.Light(new DataDynamics.ActiveReports.Chart.Graphics.Point3d(10F, 40F, 20F), DataDynamics.ActiveReports.Chart.LightType.Directional, 0.3F);
            chartArea1.Name = "defaultArea";
            chartArea1.Projection = new DataDynamics.ActiveReports.Chart.Projection(DataDynamics.ActiveReports.Chart.Graphics.ProjectionType.Orthographic, 0.1F, 0.1F);
            this._apneaCountChart.ChartAreas.AddRange(new DataDynamics.ActiveReports.Chart.ChartArea[] {
            chartArea1});
            this._apneaCountChart.ChartBorder = new DataDynamics.ActiveReports.Chart.Border(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 0, System.Drawing.Color.Black);
            this._apneaCountChart.Height = 2.4375F;
            this._apneaCountChart.Left = 3F;
            this._apneaCountChart.Name = "_apneaCountChart";
            series1.AxisX = axis1;
            series1.AxisY = axis3;
            series1.ChartArea = chartArea1;
            series1.Legend = null;
            series1.LegendText = "";
            series1.Name = "Obstructive";
            series1.Properties = new DataDynamics.ActiveReports.Chart.CustomProperties(new DataDynamics.ActiveReports.Chart.KeyValuePair[] {
            new DataDynamics.ActiveReports.Chart.KeyValuePair("BarType", DataDynamics.ActiveReports.Chart.BarType.Regular)});
            series1.Type = DataDynamics.ActiveReports.Chart.ChartType.LineAndBar;
            series1.ValueMembersY = null;
            series1.ValueMemberX = null;
            series2.AxisX = axis1;
            series2.AxisY = axis3;
            series2.ChartArea = chartArea1;
            series2.Legend = null;
            series2.LegendText = "";
            series2.Name = "Mixed";
            series2.Properties = new DataDynamics.ActiveReports.Chart.CustomProperties(new DataDynamics.ActiveReports.Chart.KeyValuePair[] {
            new DataDynamics.ActiveReports.Chart.KeyValuePair("BarType", DataDynamics.ActiveReports.Chart.BarType.Regular)});
            series2.Type = DataDynamics.ActiveReports.Chart.ChartType.LineAndBar;
            series2.ValueMembersY = null;
            series2.ValueMemberX = null;
            series3.AxisX = axis1;
            series3.AxisY = axis3;
            series3.ChartArea = chartArea1;
            series3.Legend = null;
            series3.LegendText = "";
            series3.Name = "Central";
            series3.Properties = new DataDynamics.ActiveReports.Chart.CustomProperties(new DataDynamics.ActiveReports.Chart.KeyValuePair[] {
            new DataDynamics.ActiveReports.Chart.KeyValuePair("BarType", DataDynamics.ActiveReports.Chart.BarType.Regular)});
            series3.Type = DataDynamics.ActiveReports.Chart.ChartType.LineAndBar;
            series3.ValueMembersY = null;
            series3.ValueMemberX = null;
            series4.AxisX = axis1;
            series4.AxisY = axis3;
            series4.ChartArea = chartArea1;
            series4.Legend = null;
            series4.LegendText = "";
            series4.Name = "Hypopnea";
            series4.Properties = new DataDynamics.ActiveReports.Chart.CustomProperties(new DataDynamics.ActiveReports.Chart.KeyValuePair[] {
            new DataDynamics.ActiveReports.Chart.KeyValuePair("BarType", DataDynamics.ActiveReports.Chart.BarType.Regular)});
            series4.Type = DataDynamics.ActiveReports.Chart.ChartType.LineAndBar;
            series4.ValueMembersY = null;
            series4.ValueMemberX = null;
            this._apneaCountChart.Series.AddRange(new DataDynamics.ActiveReports.Chart.Series[] {
            series1,
            series2,
            series3,
            series4});
            title1.Alignment = DataDynamics.ActiveReports.Chart.Alignment.Center;
            title1.Border = new DataDynamics.ActiveReports.Chart.Border(new ChtLine(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Inset), 0, System.Drawing.Color.Black);
            title1.DockArea = null;
            title1.Font = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            title1.Name = "header";
            title1.Text = "Apnea/Hypopnea Count";
            this._apneaCountChart.Titles.AddRange(new DataDynamics.ActiveReports.Chart.Title[] {
            title1});
            this._apneaCountChart.Top = 0.0625F;
            this._apneaCountChart.UIOptions = DataDynamics.ActiveReports.Chart.UIOptions.ShowToolBar;
            this._apneaCountChart.Width = 3.3125F;
            // 
            // _respirationLabel
            // 
            this._respirationLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._respirationLabel.Border.BottomStyle = BorderLineStyle.None;
            this._respirationLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._respirationLabel.Border.LeftStyle = BorderLineStyle.None;
            this._respirationLabel.Border.RightColor = System.Drawing.Color.Black;
            this._respirationLabel.Border.RightStyle = BorderLineStyle.None;
            this._respirationLabel.Border.TopColor = System.Drawing.Color.Black;
            this._respirationLabel.Border.TopStyle = BorderLineStyle.None;
            this._respirationLabel.Height = 0.1875F;
            this._respirationLabel.HyperLink = null;
            this._respirationLabel.Left = 0.125F;
            this._respirationLabel.Name = "_respirationLabel";
            resources.ApplyResources(this._respirationLabel, "_respirationLabel");
            this._respirationLabel.Top = 0.0625F;
            this._respirationLabel.Width = 1.0625F;
            // 
            // _typeField
            // 
            this._typeField.Border.BottomColor = System.Drawing.Color.Black;
            this._typeField.Border.BottomStyle = BorderLineStyle.None;
            this._typeField.Border.LeftColor = System.Drawing.Color.Black;
            this._typeField.Border.LeftStyle = BorderLineStyle.None;
            this._typeField.Border.RightColor = System.Drawing.Color.Black;
            this._typeField.Border.RightStyle = BorderLineStyle.None;
            this._typeField.Border.TopColor = System.Drawing.Color.Black;
            this._typeField.Border.TopStyle = BorderLineStyle.None;
            this._typeField.CanGrow = false;
            this._typeField.DataField = "Type";
            this._typeField.Height = 0.1875F;
            this._typeField.Left = 0.125F;
            this._typeField.MultiLine = false;
            this._typeField.Name = "_typeField";
            resources.ApplyResources(this._typeField, "_typeField");
            this._typeField.Top = 0.25F;
            this._typeField.Width = 1.0625F;
            // 
            // label1
            // 
            this.label1.Border.BottomColor = System.Drawing.Color.Black;
            this.label1.Border.BottomStyle = BorderLineStyle.None;
            this.label1.Border.LeftColor = System.Drawing.Color.Black;
            this.label1.Border.LeftStyle = BorderLineStyle.None;
            this.label1.Border.RightColor = System.Drawing.Color.Black;
            this.label1.Border.RightStyle = BorderLineStyle.None;
            this.label1.Border.TopColor = System.Drawing.Color.Black;
            this.label1.Border.TopStyle = BorderLineStyle.None;
            this.label1.Height = 0.1875F;
            this.label1.HyperLink = null;
            this.label1.Left = 1.1875F;
            this.label1.Name = "label1";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Top = 0.0625F;
            this.label1.Width = 0.5625F;
            // 
            // label2
            // 
            this.label2.Border.BottomColor = System.Drawing.Color.Black;
            this.label2.Border.BottomStyle = BorderLineStyle.None;
            this.label2.Border.LeftColor = System.Drawing.Color.Black;
            this.label2.Border.LeftStyle = BorderLineStyle.None;
            this.label2.Border.RightColor = System.Drawing.Color.Black;
            this.label2.Border.RightStyle = BorderLineStyle.None;
            this.label2.Border.TopColor = System.Drawing.Color.Black;
            this.label2.Border.TopStyle = BorderLineStyle.None;
            this.label2.Height = 0.1875F;
            this.label2.HyperLink = null;
            this.label2.Left = 1.75F;
            this.label2.Name = "label2";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Top = 0.0625F;
            this.label2.Width = 0.5625F;
            // 
            // label3
            // 
            this.label3.Border.BottomColor = System.Drawing.Color.Black;
            this.label3.Border.BottomStyle = BorderLineStyle.None;
            this.label3.Border.LeftColor = System.Drawing.Color.Black;
            this.label3.Border.LeftStyle = BorderLineStyle.None;
            this.label3.Border.RightColor = System.Drawing.Color.Black;
            this.label3.Border.RightStyle = BorderLineStyle.None;
            this.label3.Border.TopColor = System.Drawing.Color.Black;
            this.label3.Border.TopStyle = BorderLineStyle.None;
            this.label3.Height = 0.1875F;
            this.label3.HyperLink = null;
            this.label3.Left = 2.3125F;
            this.label3.Name = "label3";
            resources.ApplyResources(this.label3, "label3");
            this.label3.Top = 0.0625F;
            this.label3.Width = 0.5625F;
            // 
            // textBox1
            // 
            this.textBox1.Border.BottomColor = System.Drawing.Color.Black;
            this.textBox1.Border.BottomStyle = BorderLineStyle.None;
            this.textBox1.Border.LeftColor = System.Drawing.Color.Black;
            this.textBox1.Border.LeftStyle = BorderLineStyle.None;
            this.textBox1.Border.RightColor = System.Drawing.Color.Black;
            this.textBox1.Border.RightStyle = BorderLineStyle.None;
            this.textBox1.Border.TopColor = System.Drawing.Color.Black;
            this.textBox1.Border.TopStyle = BorderLineStyle.None;
            this.textBox1.CanGrow = false;
            this.textBox1.DataField = "Type";
            this.textBox1.Height = 0.1875F;
            this.textBox1.Left = 0.125F;
            this.textBox1.MultiLine = false;
            this.textBox1.Name = "textBox1";
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Top = 0.4375F;
            this.textBox1.Width = 1.0625F;
            // 
            // textBox2
            // 
            this.textBox2.Border.BottomColor = System.Drawing.Color.Black;
            this.textBox2.Border.BottomStyle = BorderLineStyle.None;
            this.textBox2.Border.LeftColor = System.Drawing.Color.Black;
            this.textBox2.Border.LeftStyle = BorderLineStyle.None;
            this.textBox2.Border.RightColor = System.Drawing.Color.Black;
            this.textBox2.Border.RightStyle = BorderLineStyle.None;
            this.textBox2.Border.TopColor = System.Drawing.Color.Black;
            this.textBox2.Border.TopStyle = BorderLineStyle.None;
            this.textBox2.CanGrow = false;
            this.textBox2.DataField = "Type";
            this.textBox2.Height = 0.1875F;
            this.textBox2.Left = 0.125F;
            this.textBox2.MultiLine = false;
            this.textBox2.Name = "textBox2";
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Top = 0.625F;
            this.textBox2.Width = 1.0625F;
            // 
            // textBox3
            // 
            this.textBox3.Border.BottomColor = System.Drawing.Color.Black;
            this.textBox3.Border.BottomStyle = BorderLineStyle.None;
            this.textBox3.Border.LeftColor = System.Drawing.Color.Black;
            this.textBox3.Border.LeftStyle = BorderLineStyle.None;
            this.textBox3.Border.RightColor = System.Drawing.Color.Black;
            this.textBox3.Border.RightStyle = BorderLineStyle.None;
            this.textBox3.Border.TopColor = System.Drawing.Color.Black;
            this.textBox3.Border.TopStyle = BorderLineStyle.None;
            this.textBox3.CanGrow = false;
            this.textBox3.DataField = "Type";
            this.textBox3.Height = 0.1875F;
            this.textBox3.Left = 0.125F;
            this.textBox3.MultiLine = false;
            this.textBox3.Name = "textBox3";
            resources.ApplyResources(this.textBox3, "textBox3");
            this.textBox3.Top = 0.8125F;
            this.textBox3.Width = 1.0625F;
            // 
            // _obstructiveCountDay1
            // 
            this._obstructiveCountDay1.Border.BottomColor = System.Drawing.Color.Black;
            this._obstructiveCountDay1.Border.BottomStyle = BorderLineStyle.None;
            this._obstructiveCountDay1.Border.LeftColor = System.Drawing.Color.Black;
            this._obstructiveCountDay1.Border.LeftStyle = BorderLineStyle.None;
            this._obstructiveCountDay1.Border.RightColor = System.Drawing.Color.Black;
            this._obstructiveCountDay1.Border.RightStyle = BorderLineStyle.None;
            this._obstructiveCountDay1.Border.TopColor = System.Drawing.Color.Black;
            this._obstructiveCountDay1.Border.TopStyle = BorderLineStyle.None;
            this._obstructiveCountDay1.Height = 0.1875F;
            this._obstructiveCountDay1.Left = 1.1875F;
            this._obstructiveCountDay1.Name = "_obstructiveCountDay1";
            resources.ApplyResources(this._obstructiveCountDay1, "_obstructiveCountDay1");
            this._obstructiveCountDay1.Top = 0.25F;
            this._obstructiveCountDay1.Width = 0.5625F;
            // 
            // _mixedCountDay1
            // 
            this._mixedCountDay1.Border.BottomColor = System.Drawing.Color.Black;
            this._mixedCountDay1.Border.BottomStyle = BorderLineStyle.None;
            this._mixedCountDay1.Border.LeftColor = System.Drawing.Color.Black;
            this._mixedCountDay1.Border.LeftStyle = BorderLineStyle.None;
            this._mixedCountDay1.Border.RightColor = System.Drawing.Color.Black;
            this._mixedCountDay1.Border.RightStyle = BorderLineStyle.None;
            this._mixedCountDay1.Border.TopColor = System.Drawing.Color.Black;
            this._mixedCountDay1.Border.TopStyle = BorderLineStyle.None;
            this._mixedCountDay1.Height = 0.1875F;
            this._mixedCountDay1.Left = 1.1875F;
            this._mixedCountDay1.Name = "_mixedCountDay1";
            resources.ApplyResources(this._mixedCountDay1, "_mixedCountDay1");
            this._mixedCountDay1.Top = 0.4375F;
            this._mixedCountDay1.Width = 0.5625F;
            // 
            // _centralCountDay1
            // 
            this._centralCountDay1.Border.BottomColor = System.Drawing.Color.Black;
            this._centralCountDay1.Border.BottomStyle = BorderLineStyle.None;
            this._centralCountDay1.Border.LeftColor = System.Drawing.Color.Black;
            this._centralCountDay1.Border.LeftStyle = BorderLineStyle.None;
            this._centralCountDay1.Border.RightColor = System.Drawing.Color.Black;
            this._centralCountDay1.Border.RightStyle = BorderLineStyle.None;
            this._centralCountDay1.Border.TopColor = System.Drawing.Color.Black;
            this._centralCountDay1.Border.TopStyle = BorderLineStyle.None;
            this._centralCountDay1.Height = 0.1875F;
            this._centralCountDay1.Left = 1.1875F;
            this._centralCountDay1.Name = "_centralCountDay1";
            resources.ApplyResources(this._centralCountDay1, "_centralCountDay1");
            this._centralCountDay1.Top = 0.625F;
            this._centralCountDay1.Width = 0.5625F;
            // 
            // _hypopneaCountDay1
            // 
            this._hypopneaCountDay1.Border.BottomColor = System.Drawing.Color.Black;
            this._hypopneaCountDay1.Border.BottomStyle = BorderLineStyle.None;
            this._hypopneaCountDay1.Border.LeftColor = System.Drawing.Color.Black;
            this._hypopneaCountDay1.Border.LeftStyle = BorderLineStyle.None;
            this._hypopneaCountDay1.Border.RightColor = System.Drawing.Color.Black;
            this._hypopneaCountDay1.Border.RightStyle = BorderLineStyle.None;
            this._hypopneaCountDay1.Border.TopColor = System.Drawing.Color.Black;
            this._hypopneaCountDay1.Border.TopStyle = BorderLineStyle.None;
            this._hypopneaCountDay1.Height = 0.1875F;
            this._hypopneaCountDay1.Left = 1.1875F;
            this._hypopneaCountDay1.Name = "_hypopneaCountDay1";
            resources.ApplyResources(this._hypopneaCountDay1, "_hypopneaCountDay1");
            this._hypopneaCountDay1.Top = 0.8125F;
            this._hypopneaCountDay1.Width = 0.5625F;
            // 
            // _obstructiveCountDay2
            // 
            this._obstructiveCountDay2.Border.BottomColor = System.Drawing.Color.Black;
            this._obstructiveCountDay2.Border.BottomStyle = BorderLineStyle.None;
            this._obstructiveCountDay2.Border.LeftColor = System.Drawing.Color.Black;
            this._obstructiveCountDay2.Border.LeftStyle = BorderLineStyle.None;
            this._obstructiveCountDay2.Border.RightColor = System.Drawing.Color.Black;
            this._obstructiveCountDay2.Border.RightStyle = BorderLineStyle.None;
            this._obstructiveCountDay2.Border.TopColor = System.Drawing.Color.Black;
            this._obstructiveCountDay2.Border.TopStyle = BorderLineStyle.None;
            this._obstructiveCountDay2.Height = 0.1875F;
            this._obstructiveCountDay2.Left = 1.75F;
            this._obstructiveCountDay2.Name = "_obstructiveCountDay2";
            resources.ApplyResources(this._obstructiveCountDay2, "_obstructiveCountDay2");
            this._obstructiveCountDay2.Top = 0.25F;
            this._obstructiveCountDay2.Width = 0.5625F;
            // 
            // _mixedCountDay2
            // 
            this._mixedCountDay2.Border.BottomColor = System.Drawing.Color.Black;
            this._mixedCountDay2.Border.BottomStyle = BorderLineStyle.None;
            this._mixedCountDay2.Border.LeftColor = System.Drawing.Color.Black;
            this._mixedCountDay2.Border.LeftStyle = BorderLineStyle.None;
            this._mixedCountDay2.Border.RightColor = System.Drawing.Color.Black;
            this._mixedCountDay2.Border.RightStyle = BorderLineStyle.None;
            this._mixedCountDay2.Border.TopColor = System.Drawing.Color.Black;
            this._mixedCountDay2.Border.TopStyle = BorderLineStyle.None;
            this._mixedCountDay2.Height = 0.1875F;
            this._mixedCountDay2.Left = 1.75F;
            this._mixedCountDay2.Name = "_mixedCountDay2";
            resources.ApplyResources(this._mixedCountDay2, "_mixedCountDay2");
            this._mixedCountDay2.Top = 0.4375F;
            this._mixedCountDay2.Width = 0.5625F;
            // 
            // _centralCountDay2
            // 
            this._centralCountDay2.Border.BottomColor = System.Drawing.Color.Black;
            this._centralCountDay2.Border.BottomStyle = BorderLineStyle.None;
            this._centralCountDay2.Border.LeftColor = System.Drawing.Color.Black;
            this._centralCountDay2.Border.LeftStyle = BorderLineStyle.None;
            this._centralCountDay2.Border.RightColor = System.Drawing.Color.Black;
            this._centralCountDay2.Border.RightStyle = BorderLineStyle.None;
            this._centralCountDay2.Border.TopColor = System.Drawing.Color.Black;
            this._centralCountDay2.Border.TopStyle = BorderLineStyle.None;
            this._centralCountDay2.Height = 0.1875F;
            this._centralCountDay2.Left = 1.75F;
            this._centralCountDay2.Name = "_centralCountDay2";
            resources.ApplyResources(this._centralCountDay2, "_centralCountDay2");
            this._centralCountDay2.Top = 0.625F;
            this._centralCountDay2.Width = 0.5625F;
            // 
            // _hypopneaCountDay2
            // 
            this._hypopneaCountDay2.Border.BottomColor = System.Drawing.Color.Black;
            this._hypopneaCountDay2.Border.BottomStyle = BorderLineStyle.None;
            this._hypopneaCountDay2.Border.LeftColor = System.Drawing.Color.Black;
            this._hypopneaCountDay2.Border.LeftStyle = BorderLineStyle.None;
            this._hypopneaCountDay2.Border.RightColor = System.Drawing.Color.Black;
            this._hypopneaCountDay2.Border.RightStyle = BorderLineStyle.None;
            this._hypopneaCountDay2.Border.TopColor = System.Drawing.Color.Black;
            this._hypopneaCountDay2.Border.TopStyle = BorderLineStyle.None;
            this._hypopneaCountDay2.Height = 0.1875F;
            this._hypopneaCountDay2.Left = 1.75F;
            this._hypopneaCountDay2.Name = "_hypopneaCountDay2";
            resources.ApplyResources(this._hypopneaCountDay2, "_hypopneaCountDay2");
            this._hypopneaCountDay2.Top = 0.8125F;
            this._hypopneaCountDay2.Width = 0.5625F;
            // 
            // _obstructiveCountDay3
            // 
            this._obstructiveCountDay3.Border.BottomColor = System.Drawing.Color.Black;
            this._obstructiveCountDay3.Border.BottomStyle = BorderLineStyle.None;
            this._obstructiveCountDay3.Border.LeftColor = System.Drawing.Color.Black;
            this._obstructiveCountDay3.Border.LeftStyle = BorderLineStyle.None;
            this._obstructiveCountDay3.Border.RightColor = System.Drawing.Color.Black;
            this._obstructiveCountDay3.Border.RightStyle = BorderLineStyle.None;
            this._obstructiveCountDay3.Border.TopColor = System.Drawing.Color.Black;
            this._obstructiveCountDay3.Border.TopStyle = BorderLineStyle.None;
            this._obstructiveCountDay3.Height = 0.1875F;
            this._obstructiveCountDay3.Left = 2.3125F;
            this._obstructiveCountDay3.Name = "_obstructiveCountDay3";
            resources.ApplyResources(this._obstructiveCountDay3, "_obstructiveCountDay3");
            this._obstructiveCountDay3.Top = 0.25F;
            this._obstructiveCountDay3.Width = 0.5625F;
            // 
            // _mixedCountDay3
            // 
            this._mixedCountDay3.Border.BottomColor = System.Drawing.Color.Black;
            this._mixedCountDay3.Border.BottomStyle = BorderLineStyle.None;
            this._mixedCountDay3.Border.LeftColor = System.Drawing.Color.Black;
            this._mixedCountDay3.Border.LeftStyle = BorderLineStyle.None;
            this._mixedCountDay3.Border.RightColor = System.Drawing.Color.Black;
            this._mixedCountDay3.Border.RightStyle = BorderLineStyle.None;
            this._mixedCountDay3.Border.TopColor = System.Drawing.Color.Black;
            this._mixedCountDay3.Border.TopStyle = BorderLineStyle.None;
            this._mixedCountDay3.Height = 0.1875F;
            this._mixedCountDay3.Left = 2.3125F;
            this._mixedCountDay3.Name = "_mixedCountDay3";
            resources.ApplyResources(this._mixedCountDay3, "_mixedCountDay3");
            this._mixedCountDay3.Top = 0.4375F;
            this._mixedCountDay3.Width = 0.5625F;
            // 
            // _centralCountDay3
            // 
            this._centralCountDay3.Border.BottomColor = System.Drawing.Color.Black;
            this._centralCountDay3.Border.BottomStyle = BorderLineStyle.None;
            this._centralCountDay3.Border.LeftColor = System.Drawing.Color.Black;
            this._centralCountDay3.Border.LeftStyle = BorderLineStyle.None;
            this._centralCountDay3.Border.RightColor = System.Drawing.Color.Black;
            this._centralCountDay3.Border.RightStyle = BorderLineStyle.None;
            this._centralCountDay3.Border.TopColor = System.Drawing.Color.Black;
            this._centralCountDay3.Border.TopStyle = BorderLineStyle.None;
            this._centralCountDay3.Height = 0.1875F;
            this._centralCountDay3.Left = 2.3125F;
            this._centralCountDay3.Name = "_centralCountDay3";
            resources.ApplyResources(this._centralCountDay3, "_centralCountDay3");
            this._centralCountDay3.Top = 0.625F;
            this._centralCountDay3.Width = 0.5625F;
            // 
            // _hypopneaCountDay3
            // 
            this._hypopneaCountDay3.Border.BottomColor = System.Drawing.Color.Black;
            this._hypopneaCountDay3.Border.BottomStyle = BorderLineStyle.None;
            this._hypopneaCountDay3.Border.LeftColor = System.Drawing.Color.Black;
            this._hypopneaCountDay3.Border.LeftStyle = BorderLineStyle.None;
            this._hypopneaCountDay3.Border.RightColor = System.Drawing.Color.Black;
            this._hypopneaCountDay3.Border.RightStyle = BorderLineStyle.None;
            this._hypopneaCountDay3.Border.TopColor = System.Drawing.Color.Black;
            this._hypopneaCountDay3.Border.TopStyle = BorderLineStyle.None;
            this._hypopneaCountDay3.Height = 0.1875F;
            this._hypopneaCountDay3.Left = 2.3125F;
            this._hypopneaCountDay3.Name = "_hypopneaCountDay3";
            resources.ApplyResources(this._hypopneaCountDay3, "_hypopneaCountDay3");
            this._hypopneaCountDay3.Top = 0.8125F;
            this._hypopneaCountDay3.Width = 0.5625F;
            // 
            // line1
            // 
            this.line1.Border.BottomColor = System.Drawing.Color.Black;
            this.line1.Border.BottomStyle = BorderLineStyle.None;
            this.line1.Border.LeftColor = System.Drawing.Color.Black;
            this.line1.Border.LeftStyle = BorderLineStyle.None;
            this.line1.Border.RightColor = System.Drawing.Color.Black;
            this.line1.Border.RightStyle = BorderLineStyle.None;
            this.line1.Border.TopColor = System.Drawing.Color.Black;
            this.line1.Border.TopStyle = BorderLineStyle.None;
            this.line1.Height = 0F;
            this.line1.Left = 0.125F;
            this.line1.LineColor = System.Drawing.Color.LightGray;
            this.line1.LineWeight = 1F;
            this.line1.Name = "line1";
            this.line1.Top = 0.25F;
            this.line1.Width = 2.8125F;
            this.line1.X1 = 0.125F;
            this.line1.X2 = 2.9375F;
            this.line1.Y1 = 0.25F;
            this.line1.Y2 = 0.25F;
            // 
            // line2
            // 
            this.line2.Border.BottomColor = System.Drawing.Color.Black;
            this.line2.Border.BottomStyle = BorderLineStyle.None;
            this.line2.Border.LeftColor = System.Drawing.Color.Black;
            this.line2.Border.LeftStyle = BorderLineStyle.None;
            this.line2.Border.RightColor = System.Drawing.Color.Black;
            this.line2.Border.RightStyle = BorderLineStyle.None;
            this.line2.Border.TopColor = System.Drawing.Color.Black;
            this.line2.Border.TopStyle = BorderLineStyle.None;
            this.line2.Height = 1.125F;
            this.line2.Left = 1.1875F;
            this.line2.LineColor = System.Drawing.Color.LightGray;
            this.line2.LineWeight = 1F;
            this.line2.Name = "line2";
            this.line2.Top = 0.0625F;
            this.line2.Width = 0F;
            this.line2.X1 = 1.1875F;
            this.line2.X2 = 1.1875F;
            this.line2.Y1 = 0.0625F;
            this.line2.Y2 = 1.1875F;
            // 
            // label4
            // 
            this.label4.Border.BottomColor = System.Drawing.Color.Black;
            this.label4.Border.BottomStyle = BorderLineStyle.None;
            this.label4.Border.LeftColor = System.Drawing.Color.Black;
            this.label4.Border.LeftStyle = BorderLineStyle.None;
            this.label4.Border.RightColor = System.Drawing.Color.Black;
            this.label4.Border.RightStyle = BorderLineStyle.None;
            this.label4.Border.TopColor = System.Drawing.Color.Black;
            this.label4.Border.TopStyle = BorderLineStyle.None;
            this.label4.Height = 0.1875F;
            this.label4.HyperLink = null;
            this.label4.Left = 0.125F;
            this.label4.Name = "label4";
            resources.ApplyResources(this.label4, "label4");
            this.label4.Top = 1.375F;
            this.label4.Width = 1.0625F;
            // 
            // textBox16
            // 
            this.textBox16.Border.BottomColor = System.Drawing.Color.Black;
            this.textBox16.Border.BottomStyle = BorderLineStyle.None;
            this.textBox16.Border.LeftColor = System.Drawing.Color.Black;
            this.textBox16.Border.LeftStyle = BorderLineStyle.None;
            this.textBox16.Border.RightColor = System.Drawing.Color.Black;
            this.textBox16.Border.RightStyle = BorderLineStyle.None;
            this.textBox16.Border.TopColor = System.Drawing.Color.Black;
            this.textBox16.Border.TopStyle = BorderLineStyle.None;
            this.textBox16.CanGrow = false;
            this.textBox16.DataField = "Type";
            this.textBox16.Height = 0.1875F;
            this.textBox16.Left = 0.125F;
            this.textBox16.MultiLine = false;
            this.textBox16.Name = "textBox16";
            resources.ApplyResources(this.textBox16, "textBox16");
            this.textBox16.Top = 1.5625F;
            this.textBox16.Width = 1.0625F;
            // 
            // label5
            // 
            this.label5.Border.BottomColor = System.Drawing.Color.Black;
            this.label5.Border.BottomStyle = BorderLineStyle.None;
            this.label5.Border.LeftColor = System.Drawing.Color.Black;
            this.label5.Border.LeftStyle = BorderLineStyle.None;
            this.label5.Border.RightColor = System.Drawing.Color.Black;
            this.label5.Border.RightStyle = BorderLineStyle.None;
            this.label5.Border.TopColor = System.Drawing.Color.Black;
            this.label5.Border.TopStyle = BorderLineStyle.None;
            this.label5.Height = 0.1875F;
            this.label5.HyperLink = null;
            this.label5.Left = 1.1875F;
            this.label5.Name = "label5";
            resources.ApplyResources(this.label5, "label5");
            this.label5.Top = 1.375F;
            this.label5.Width = 0.5625F;
            // 
            // label6
            // 
            this.label6.Border.BottomColor = System.Drawing.Color.Black;
            this.label6.Border.BottomStyle = BorderLineStyle.None;
            this.label6.Border.LeftColor = System.Drawing.Color.Black;
            this.label6.Border.LeftStyle = BorderLineStyle.None;
            this.label6.Border.RightColor = System.Drawing.Color.Black;
            this.label6.Border.RightStyle = BorderLineStyle.None;
            this.label6.Border.TopColor = System.Drawing.Color.Black;
            this.label6.Border.TopStyle = BorderLineStyle.None;
            this.label6.Height = 0.1875F;
            this.label6.HyperLink = null;
            this.label6.Left = 1.75F;
            this.label6.Name = "label6";
            resources.ApplyResources(this.label6, "label6");
            this.label6.Top = 1.375F;
            this.label6.Width = 0.5625F;
            // 
            // label7
            // 
            this.label7.Border.BottomColor = System.Drawing.Color.Black;
            this.label7.Border.BottomStyle = BorderLineStyle.None;
            this.label7.Border.LeftColor = System.Drawing.Color.Black;
            this.label7.Border.LeftStyle = BorderLineStyle.None;
            this.label7.Border.RightColor = System.Drawing.Color.Black;
            this.label7.Border.RightStyle = BorderLineStyle.None;
            this.label7.Border.TopColor = System.Drawing.Color.Black;
            this.label7.Border.TopStyle = BorderLineStyle.None;
            this.label7.Height = 0.1875F;
            this.label7.HyperLink = null;
            this.label7.Left = 2.3125F;
            this.label7.Name = "label7";
            resources.ApplyResources(this.label7, "label7");
            this.label7.Top = 1.375F;
            this.label7.Width = 0.5625F;
            // 
            // textBox17
            // 
            this.textBox17.Border.BottomColor = System.Drawing.Color.Black;
            this.textBox17.Border.BottomStyle = BorderLineStyle.None;
            this.textBox17.Border.LeftColor = System.Drawing.Color.Black;
            this.textBox17.Border.LeftStyle = BorderLineStyle.None;
            this.textBox17.Border.RightColor = System.Drawing.Color.Black;
            this.textBox17.Border.RightStyle = BorderLineStyle.None;
            this.textBox17.Border.TopColor = System.Drawing.Color.Black;
            this.textBox17.Border.TopStyle = BorderLineStyle.None;
            this.textBox17.CanGrow = false;
            this.textBox17.DataField = "Type";
            this.textBox17.Height = 0.1875F;
            this.textBox17.Left = 0.125F;
            this.textBox17.MultiLine = false;
            this.textBox17.Name = "textBox17";
            resources.ApplyResources(this.textBox17, "textBox17");
            this.textBox17.Top = 1.75F;
            this.textBox17.Width = 1.0625F;
            // 
            // textBox18
            // 
            this.textBox18.Border.BottomColor = System.Drawing.Color.Black;
            this.textBox18.Border.BottomStyle = BorderLineStyle.None;
            this.textBox18.Border.LeftColor = System.Drawing.Color.Black;
            this.textBox18.Border.LeftStyle = BorderLineStyle.None;
            this.textBox18.Border.RightColor = System.Drawing.Color.Black;
            this.textBox18.Border.RightStyle = BorderLineStyle.None;
            this.textBox18.Border.TopColor = System.Drawing.Color.Black;
            this.textBox18.Border.TopStyle = BorderLineStyle.None;
            this.textBox18.CanGrow = false;
            this.textBox18.DataField = "Type";
            this.textBox18.Height = 0.1875F;
            this.textBox18.Left = 0.125F;
            this.textBox18.MultiLine = false;
            this.textBox18.Name = "textBox18";
            resources.ApplyResources(this.textBox18, "textBox18");
            this.textBox18.Top = 1.9375F;
            this.textBox18.Width = 1.0625F;
            // 
            // textBox19
            // 
            this.textBox19.Border.BottomColor = System.Drawing.Color.Black;
            this.textBox19.Border.BottomStyle = BorderLineStyle.None;
            this.textBox19.Border.LeftColor = System.Drawing.Color.Black;
            this.textBox19.Border.LeftStyle = BorderLineStyle.None;
            this.textBox19.Border.RightColor = System.Drawing.Color.Black;
            this.textBox19.Border.RightStyle = BorderLineStyle.None;
            this.textBox19.Border.TopColor = System.Drawing.Color.Black;
            this.textBox19.Border.TopStyle = BorderLineStyle.None;
            this.textBox19.CanGrow = false;
            this.textBox19.DataField = "Type";
            this.textBox19.Height = 0.1875F;
            this.textBox19.Left = 0.125F;
            this.textBox19.MultiLine = false;
            this.textBox19.Name = "textBox19";
            resources.ApplyResources(this.textBox19, "textBox19");
            this.textBox19.Top = 2.125F;
            this.textBox19.Width = 1.0625F;
            // 
            // _obstructiveIndexDay1
            // 
            this._obstructiveIndexDay1.Border.BottomColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay1.Border.BottomStyle = BorderLineStyle.None;
            this._obstructiveIndexDay1.Border.LeftColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay1.Border.LeftStyle = BorderLineStyle.None;
            this._obstructiveIndexDay1.Border.RightColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay1.Border.RightStyle = BorderLineStyle.None;
            this._obstructiveIndexDay1.Border.TopColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay1.Border.TopStyle = BorderLineStyle.None;
            this._obstructiveIndexDay1.Height = 0.1875F;
            this._obstructiveIndexDay1.Left = 1.1875F;
            this._obstructiveIndexDay1.Name = "_obstructiveIndexDay1";
            resources.ApplyResources(this._obstructiveIndexDay1, "_obstructiveIndexDay1");
            this._obstructiveIndexDay1.Top = 1.5625F;
            this._obstructiveIndexDay1.Width = 0.5625F;
            // 
            // _mixedIndexDay1
            // 
            this._mixedIndexDay1.Border.BottomColor = System.Drawing.Color.Black;
            this._mixedIndexDay1.Border.BottomStyle = BorderLineStyle.None;
            this._mixedIndexDay1.Border.LeftColor = System.Drawing.Color.Black;
            this._mixedIndexDay1.Border.LeftStyle = BorderLineStyle.None;
            this._mixedIndexDay1.Border.RightColor = System.Drawing.Color.Black;
            this._mixedIndexDay1.Border.RightStyle = BorderLineStyle.None;
            this._mixedIndexDay1.Border.TopColor = System.Drawing.Color.Black;
            this._mixedIndexDay1.Border.TopStyle = BorderLineStyle.None;
            this._mixedIndexDay1.Height = 0.1875F;
            this._mixedIndexDay1.Left = 1.1875F;
            this._mixedIndexDay1.Name = "_mixedIndexDay1";
            resources.ApplyResources(this._mixedIndexDay1, "_mixedIndexDay1");
            this._mixedIndexDay1.Top = 1.75F;
            this._mixedIndexDay1.Width = 0.5625F;
            // 
            // _centralIndexDay1
            // 
            this._centralIndexDay1.Border.BottomColor = System.Drawing.Color.Black;
            this._centralIndexDay1.Border.BottomStyle = BorderLineStyle.None;
            this._centralIndexDay1.Border.LeftColor = System.Drawing.Color.Black;
            this._centralIndexDay1.Border.LeftStyle = BorderLineStyle.None;
            this._centralIndexDay1.Border.RightColor = System.Drawing.Color.Black;
            this._centralIndexDay1.Border.RightStyle = BorderLineStyle.None;
            this._centralIndexDay1.Border.TopColor = System.Drawing.Color.Black;
            this._centralIndexDay1.Border.TopStyle = BorderLineStyle.None;
            this._centralIndexDay1.Height = 0.1875F;
            this._centralIndexDay1.Left = 1.1875F;
            this._centralIndexDay1.Name = "_centralIndexDay1";
            resources.ApplyResources(this._centralIndexDay1, "_centralIndexDay1");
            this._centralIndexDay1.Top = 1.9375F;
            this._centralIndexDay1.Width = 0.5625F;
            // 
            // _hypopneaIndexDay1
            // 
            this._hypopneaIndexDay1.Border.BottomColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay1.Border.BottomStyle = BorderLineStyle.None;
            this._hypopneaIndexDay1.Border.LeftColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay1.Border.LeftStyle = BorderLineStyle.None;
            this._hypopneaIndexDay1.Border.RightColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay1.Border.RightStyle = BorderLineStyle.None;
            this._hypopneaIndexDay1.Border.TopColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay1.Border.TopStyle = BorderLineStyle.None;
            this._hypopneaIndexDay1.Height = 0.1875F;
            this._hypopneaIndexDay1.Left = 1.1875F;
            this._hypopneaIndexDay1.Name = "_hypopneaIndexDay1";
            resources.ApplyResources(this._hypopneaIndexDay1, "_hypopneaIndexDay1");
            this._hypopneaIndexDay1.Top = 2.125F;
            this._hypopneaIndexDay1.Width = 0.5625F;
            // 
            // _obstructiveIndexDay2
            // 
            this._obstructiveIndexDay2.Border.BottomColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay2.Border.BottomStyle = BorderLineStyle.None;
            this._obstructiveIndexDay2.Border.LeftColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay2.Border.LeftStyle = BorderLineStyle.None;
            this._obstructiveIndexDay2.Border.RightColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay2.Border.RightStyle = BorderLineStyle.None;
            this._obstructiveIndexDay2.Border.TopColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay2.Border.TopStyle = BorderLineStyle.None;
            this._obstructiveIndexDay2.Height = 0.1875F;
            this._obstructiveIndexDay2.Left = 1.75F;
            this._obstructiveIndexDay2.Name = "_obstructiveIndexDay2";
            resources.ApplyResources(this._obstructiveIndexDay2, "_obstructiveIndexDay2");
            this._obstructiveIndexDay2.Top = 1.5625F;
            this._obstructiveIndexDay2.Width = 0.5625F;
            // 
            // _mixedIndexDay2
            // 
            this._mixedIndexDay2.Border.BottomColor = System.Drawing.Color.Black;
            this._mixedIndexDay2.Border.BottomStyle = BorderLineStyle.None;
            this._mixedIndexDay2.Border.LeftColor = System.Drawing.Color.Black;
            this._mixedIndexDay2.Border.LeftStyle = BorderLineStyle.None;
            this._mixedIndexDay2.Border.RightColor = System.Drawing.Color.Black;
            this._mixedIndexDay2.Border.RightStyle = BorderLineStyle.None;
            this._mixedIndexDay2.Border.TopColor = System.Drawing.Color.Black;
            this._mixedIndexDay2.Border.TopStyle = BorderLineStyle.None;
            this._mixedIndexDay2.Height = 0.1875F;
            this._mixedIndexDay2.Left = 1.75F;
            this._mixedIndexDay2.Name = "_mixedIndexDay2";
            resources.ApplyResources(this._mixedIndexDay2, "_mixedIndexDay2");
            this._mixedIndexDay2.Top = 1.75F;
            this._mixedIndexDay2.Width = 0.5625F;
            // 
            // _centralIndexDay2
            // 
            this._centralIndexDay2.Border.BottomColor = System.Drawing.Color.Black;
            this._centralIndexDay2.Border.BottomStyle = BorderLineStyle.None;
            this._centralIndexDay2.Border.LeftColor = System.Drawing.Color.Black;
            this._centralIndexDay2.Border.LeftStyle = BorderLineStyle.None;
            this._centralIndexDay2.Border.RightColor = System.Drawing.Color.Black;
            this._centralIndexDay2.Border.RightStyle = BorderLineStyle.None;
            this._centralIndexDay2.Border.TopColor = System.Drawing.Color.Black;
            this._centralIndexDay2.Border.TopStyle = BorderLineStyle.None;
            this._centralIndexDay2.Height = 0.1875F;
            this._centralIndexDay2.Left = 1.75F;
            this._centralIndexDay2.Name = "_centralIndexDay2";
            resources.ApplyResources(this._centralIndexDay2, "_centralIndexDay2");
            this._centralIndexDay2.Top = 1.9375F;
            this._centralIndexDay2.Width = 0.5625F;
            // 
            // _hypopneaIndexDay2
            // 
            this._hypopneaIndexDay2.Border.BottomColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay2.Border.BottomStyle = BorderLineStyle.None;
            this._hypopneaIndexDay2.Border.LeftColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay2.Border.LeftStyle = BorderLineStyle.None;
            this._hypopneaIndexDay2.Border.RightColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay2.Border.RightStyle = BorderLineStyle.None;
            this._hypopneaIndexDay2.Border.TopColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay2.Border.TopStyle = BorderLineStyle.None;
            this._hypopneaIndexDay2.Height = 0.1875F;
            this._hypopneaIndexDay2.Left = 1.75F;
            this._hypopneaIndexDay2.Name = "_hypopneaIndexDay2";
            resources.ApplyResources(this._hypopneaIndexDay2, "_hypopneaIndexDay2");
            this._hypopneaIndexDay2.Top = 2.125F;
            this._hypopneaIndexDay2.Width = 0.5625F;
            // 
            // _obstructiveIndexDay3
            // 
            this._obstructiveIndexDay3.Border.BottomColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay3.Border.BottomStyle = BorderLineStyle.None;
            this._obstructiveIndexDay3.Border.LeftColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay3.Border.LeftStyle = BorderLineStyle.None;
            this._obstructiveIndexDay3.Border.RightColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay3.Border.RightStyle = BorderLineStyle.None;
            this._obstructiveIndexDay3.Border.TopColor = System.Drawing.Color.Black;
            this._obstructiveIndexDay3.Border.TopStyle = BorderLineStyle.None;
            this._obstructiveIndexDay3.Height = 0.1875F;
            this._obstructiveIndexDay3.Left = 2.3125F;
            this._obstructiveIndexDay3.Name = "_obstructiveIndexDay3";
            resources.ApplyResources(this._obstructiveIndexDay3, "_obstructiveIndexDay3");
            this._obstructiveIndexDay3.Top = 1.5625F;
            this._obstructiveIndexDay3.Width = 0.5625F;
            // 
            // _mixedIndexDay3
            // 
            this._mixedIndexDay3.Border.BottomColor = System.Drawing.Color.Black;
            this._mixedIndexDay3.Border.BottomStyle = BorderLineStyle.None;
            this._mixedIndexDay3.Border.LeftColor = System.Drawing.Color.Black;
            this._mixedIndexDay3.Border.LeftStyle = BorderLineStyle.None;
            this._mixedIndexDay3.Border.RightColor = System.Drawing.Color.Black;
            this._mixedIndexDay3.Border.RightStyle = BorderLineStyle.None;
            this._mixedIndexDay3.Border.TopColor = System.Drawing.Color.Black;
            this._mixedIndexDay3.Border.TopStyle = BorderLineStyle.None;
            this._mixedIndexDay3.Height = 0.1875F;
            this._mixedIndexDay3.Left = 2.3125F;
            this._mixedIndexDay3.Name = "_mixedIndexDay3";
            resources.ApplyResources(this._mixedIndexDay3, "_mixedIndexDay3");
            this._mixedIndexDay3.Top = 1.75F;
            this._mixedIndexDay3.Width = 0.5625F;
            // 
            // _centralIndexDay3
            // 
            this._centralIndexDay3.Border.BottomColor = System.Drawing.Color.Black;
            this._centralIndexDay3.Border.BottomStyle = BorderLineStyle.None;
            this._centralIndexDay3.Border.LeftColor = System.Drawing.Color.Black;
            this._centralIndexDay3.Border.LeftStyle = BorderLineStyle.None;
            this._centralIndexDay3.Border.RightColor = System.Drawing.Color.Black;
            this._centralIndexDay3.Border.RightStyle = BorderLineStyle.None;
            this._centralIndexDay3.Border.TopColor = System.Drawing.Color.Black;
            this._centralIndexDay3.Border.TopStyle = BorderLineStyle.None;
            this._centralIndexDay3.Height = 0.1875F;
            this._centralIndexDay3.Left = 2.3125F;
            this._centralIndexDay3.Name = "_centralIndexDay3";
            resources.ApplyResources(this._centralIndexDay3, "_centralIndexDay3");
            this._centralIndexDay3.Top = 1.9375F;
            this._centralIndexDay3.Width = 0.5625F;
            // 
            // _hypopneaIndexDay3
            // 
            this._hypopneaIndexDay3.Border.BottomColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay3.Border.BottomStyle = BorderLineStyle.None;
            this._hypopneaIndexDay3.Border.LeftColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay3.Border.LeftStyle = BorderLineStyle.None;
            this._hypopneaIndexDay3.Border.RightColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay3.Border.RightStyle = BorderLineStyle.None;
            this._hypopneaIndexDay3.Border.TopColor = System.Drawing.Color.Black;
            this._hypopneaIndexDay3.Border.TopStyle = BorderLineStyle.None;
            this._hypopneaIndexDay3.Height = 0.1875F;
            this._hypopneaIndexDay3.Left = 2.3125F;
            this._hypopneaIndexDay3.Name = "_hypopneaIndexDay3";
            resources.ApplyResources(this._hypopneaIndexDay3, "_hypopneaIndexDay3");
            this._hypopneaIndexDay3.Top = 2.125F;
            this._hypopneaIndexDay3.Width = 0.5625F;
            // 
            // line4
            // 
            this.line4.Border.BottomColor = System.Drawing.Color.Black;
            this.line4.Border.BottomStyle = BorderLineStyle.None;
            this.line4.Border.LeftColor = System.Drawing.Color.Black;
            this.line4.Border.LeftStyle = BorderLineStyle.None;
            this.line4.Border.RightColor = System.Drawing.Color.Black;
            this.line4.Border.RightStyle = BorderLineStyle.None;
            this.line4.Border.TopColor = System.Drawing.Color.Black;
            this.line4.Border.TopStyle = BorderLineStyle.None;
            this.line4.Height = 0F;
            this.line4.Left = 0.125F;
            this.line4.LineColor = System.Drawing.Color.LightGray;
            this.line4.LineWeight = 1F;
            this.line4.Name = "line4";
            this.line4.Top = 1.5625F;
            this.line4.Width = 2.8125F;
            this.line4.X1 = 0.125F;
            this.line4.X2 = 2.9375F;
            this.line4.Y1 = 1.5625F;
            this.line4.Y2 = 1.5625F;
            // 
            // _totalDay2
            // 
            this._totalDay2.Border.BottomColor = System.Drawing.Color.Black;
            this._totalDay2.Border.BottomStyle = BorderLineStyle.None;
            this._totalDay2.Border.LeftColor = System.Drawing.Color.Black;
            this._totalDay2.Border.LeftStyle = BorderLineStyle.None;
            this._totalDay2.Border.RightColor = System.Drawing.Color.Black;
            this._totalDay2.Border.RightStyle = BorderLineStyle.None;
            this._totalDay2.Border.TopColor = System.Drawing.Color.Black;
            this._totalDay2.Border.TopStyle = BorderLineStyle.None;
            this._totalDay2.Height = 0.1875F;
            this._totalDay2.Left = 1.75F;
            this._totalDay2.Name = "_totalDay2";
            resources.ApplyResources(this._totalDay2, "_totalDay2");
            this._totalDay2.Top = 1F;
            this._totalDay2.Width = 0.5625F;
            // 
            // _totalDay3
            // 
            this._totalDay3.Border.BottomColor = System.Drawing.Color.Black;
            this._totalDay3.Border.BottomStyle = BorderLineStyle.None;
            this._totalDay3.Border.LeftColor = System.Drawing.Color.Black;
            this._totalDay3.Border.LeftStyle = BorderLineStyle.None;
            this._totalDay3.Border.RightColor = System.Drawing.Color.Black;
            this._totalDay3.Border.RightStyle = BorderLineStyle.None;
            this._totalDay3.Border.TopColor = System.Drawing.Color.Black;
            this._totalDay3.Border.TopStyle = BorderLineStyle.None;
            this._totalDay3.Height = 0.1875F;
            this._totalDay3.Left = 2.3125F;
            this._totalDay3.Name = "_totalDay3";
            resources.ApplyResources(this._totalDay3, "_totalDay3");
            this._totalDay3.Top = 1F;
            this._totalDay3.Width = 0.5625F;
            // 
            // line3
            // 
            this.line3.Border.BottomColor = System.Drawing.Color.Black;
            this.line3.Border.BottomStyle = BorderLineStyle.None;
            this.line3.Border.LeftColor = System.Drawing.Color.Black;
            this.line3.Border.LeftStyle = BorderLineStyle.None;
            this.line3.Border.RightColor = System.Drawing.Color.Black;
            this.line3.Border.RightStyle = BorderLineStyle.None;
            this.line3.Border.TopColor = System.Drawing.Color.Black;
            this.line3.Border.TopStyle = BorderLineStyle.None;
            this.line3.Height = 0F;
            this.line3.Left = 0.125F;
            this.line3.LineColor = System.Drawing.Color.LightGray;
            this.line3.LineWeight = 1F;
            this.line3.Name = "line3";
            this.line3.Top = 1.1875F;
            this.line3.Width = 2.8125F;
            this.line3.X1 = 0.125F;
            this.line3.X2 = 2.9375F;
            this.line3.Y1 = 1.1875F;
            this.line3.Y2 = 1.1875F;
            // 
            // textBox5
            // 
            this.textBox5.Border.BottomColor = System.Drawing.Color.Black;
            this.textBox5.Border.BottomStyle = BorderLineStyle.None;
            this.textBox5.Border.LeftColor = System.Drawing.Color.Black;
            this.textBox5.Border.LeftStyle = BorderLineStyle.None;
            this.textBox5.Border.RightColor = System.Drawing.Color.Black;
            this.textBox5.Border.RightStyle = BorderLineStyle.None;
            this.textBox5.Border.TopColor = System.Drawing.Color.Black;
            this.textBox5.Border.TopStyle = BorderLineStyle.None;
            this.textBox5.CanGrow = false;
            this.textBox5.DataField = "Type";
            this.textBox5.Height = 0.1875F;
            this.textBox5.Left = 0.125F;
            this.textBox5.MultiLine = false;
            this.textBox5.Name = "textBox5";
            resources.ApplyResources(this.textBox5, "textBox5");
            this.textBox5.Top = 2.125F;
            this.textBox5.Width = 1.0625F;
            // 
            // textBox9
            // 
            this.textBox9.Border.BottomColor = System.Drawing.Color.Black;
            this.textBox9.Border.BottomStyle = BorderLineStyle.None;
            this.textBox9.Border.LeftColor = System.Drawing.Color.Black;
            this.textBox9.Border.LeftStyle = BorderLineStyle.None;
            this.textBox9.Border.RightColor = System.Drawing.Color.Black;
            this.textBox9.Border.RightStyle = BorderLineStyle.None;
            this.textBox9.Border.TopColor = System.Drawing.Color.Black;
            this.textBox9.Border.TopStyle = BorderLineStyle.None;
            this.textBox9.CanGrow = false;
            this.textBox9.DataField = "Type";
            this.textBox9.Height = 0.1875F;
            this.textBox9.Left = 0.125F;
            this.textBox9.MultiLine = false;
            this.textBox9.Name = "textBox9";
            resources.ApplyResources(this.textBox9, "textBox9");
            this.textBox9.Top = 2.3125F;
            this.textBox9.Width = 1.0625F;
            // 
            // _totalIndexDay1
            // 
            this._totalIndexDay1.Border.BottomColor = System.Drawing.Color.Black;
            this._totalIndexDay1.Border.BottomStyle = BorderLineStyle.None;
            this._totalIndexDay1.Border.LeftColor = System.Drawing.Color.Black;
            this._totalIndexDay1.Border.LeftStyle = BorderLineStyle.None;
            this._totalIndexDay1.Border.RightColor = System.Drawing.Color.Black;
            this._totalIndexDay1.Border.RightStyle = BorderLineStyle.None;
            this._totalIndexDay1.Border.TopColor = System.Drawing.Color.Black;
            this._totalIndexDay1.Border.TopStyle = BorderLineStyle.None;
            this._totalIndexDay1.Height = 0.1875F;
            this._totalIndexDay1.Left = 1.1875F;
            this._totalIndexDay1.Name = "_totalIndexDay1";
            resources.ApplyResources(this._totalIndexDay1, "_totalIndexDay1");
            this._totalIndexDay1.Top = 2.3125F;
            this._totalIndexDay1.Width = 0.5625F;
            // 
            // _totalIndexDay2
            // 
            this._totalIndexDay2.Border.BottomColor = System.Drawing.Color.Black;
            this._totalIndexDay2.Border.BottomStyle = BorderLineStyle.None;
            this._totalIndexDay2.Border.LeftColor = System.Drawing.Color.Black;
            this._totalIndexDay2.Border.LeftStyle = BorderLineStyle.None;
            this._totalIndexDay2.Border.RightColor = System.Drawing.Color.Black;
            this._totalIndexDay2.Border.RightStyle = BorderLineStyle.None;
            this._totalIndexDay2.Border.TopColor = System.Drawing.Color.Black;
            this._totalIndexDay2.Border.TopStyle = BorderLineStyle.None;
            this._totalIndexDay2.Height = 0.1875F;
            this._totalIndexDay2.Left = 1.75F;
            this._totalIndexDay2.Name = "_totalIndexDay2";
            resources.ApplyResources(this._totalIndexDay2, "_totalIndexDay2");
            this._totalIndexDay2.Top = 2.3125F;
            this._totalIndexDay2.Width = 0.5625F;
            // 
            // _totalIndexDay3
            // 
            this._totalIndexDay3.Border.BottomColor = System.Drawing.Color.Black;
            this._totalIndexDay3.Border.BottomStyle = BorderLineStyle.None;
            this._totalIndexDay3.Border.LeftColor = System.Drawing.Color.Black;
            this._totalIndexDay3.Border.LeftStyle = BorderLineStyle.None;
            this._totalIndexDay3.Border.RightColor = System.Drawing.Color.Black;
            this._totalIndexDay3.Border.RightStyle = BorderLineStyle.None;
            this._totalIndexDay3.Border.TopColor = System.Drawing.Color.Black;
            this._totalIndexDay3.Border.TopStyle = BorderLineStyle.None;
            this._totalIndexDay3.Height = 0.1875F;
            this._totalIndexDay3.Left = 2.3125F;
            this._totalIndexDay3.Name = "_totalIndexDay3";
            resources.ApplyResources(this._totalIndexDay3, "_totalIndexDay3");
            this._totalIndexDay3.Top = 2.3125F;
            this._totalIndexDay3.Width = 0.5625F;
            // 
            // line6
            // 
            this.line6.Border.BottomColor = System.Drawing.Color.Black;
            this.line6.Border.BottomStyle = BorderLineStyle.None;
            this.line6.Border.LeftColor = System.Drawing.Color.Black;
            this.line6.Border.LeftStyle = BorderLineStyle.None;
            this.line6.Border.RightColor = System.Drawing.Color.Black;
            this.line6.Border.RightStyle = BorderLineStyle.None;
            this.line6.Border.TopColor = System.Drawing.Color.Black;
            this.line6.Border.TopStyle = BorderLineStyle.None;
            this.line6.Height = 0F;
            this.line6.Left = 0.0625F;
            this.line6.LineColor = System.Drawing.Color.LightGray;
            this.line6.LineWeight = 1F;
            this.line6.Name = "line6";
            this.line6.Top = 2.5F;
            this.line6.Width = 2.875F;
            this.line6.X1 = 0.0625F;
            this.line6.X2 = 2.9375F;
            this.line6.Y1 = 2.5F;
            this.line6.Y2 = 2.5F;
            // 
            // line5
            // 
            this.line5.Border.BottomColor = System.Drawing.Color.Black;
            this.line5.Border.BottomStyle = BorderLineStyle.None;
            this.line5.Border.LeftColor = System.Drawing.Color.Black;
            this.line5.Border.LeftStyle = BorderLineStyle.None;
            this.line5.Border.RightColor = System.Drawing.Color.Black;
            this.line5.Border.RightStyle = BorderLineStyle.None;
            this.line5.Border.TopColor = System.Drawing.Color.Black;
            this.line5.Border.TopStyle = BorderLineStyle.None;
            this.line5.Height = 1.125F;
            this.line5.Left = 1.1875F;
            this.line5.LineColor = System.Drawing.Color.LightGray;
            this.line5.LineWeight = 1F;
            this.line5.Name = "line5";
            this.line5.Top = 1.375F;
            this.line5.Width = 0F;
            this.line5.X1 = 1.1875F;
            this.line5.X2 = 1.1875F;
            this.line5.Y1 = 1.375F;
            this.line5.Y2 = 2.5F;
            // 
            // field1
            // 
            this.field1.DefaultValue = null;
            this.field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.Unknown;
            this.field1.Formula = null;
            this.field1.Name = "field1";
            this.field1.Tag = null;
            // 
            // field2
            // 
            this.field2.DefaultValue = null;
            this.field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.Unknown;
            this.field2.Formula = null;
            this.field2.Name = "field2";
            this.field2.Tag = null;
            // 
            // ApneaDaysReportPart
            // 
            this.MasterReport = false;
            this.CalculatedFields.Add(this.field1);
            this.CalculatedFields.Add(this.field2);
            this.PageSettings.PaperHeight = 10.5F;
            this.PageSettings.PaperWidth = 7.25F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; f" +
                        "ont-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic" +
                        "; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this._totalDay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._apneaCountChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._respirationLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._typeField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveCountDay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedCountDay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralCountDay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaCountDay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveCountDay2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedCountDay2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralCountDay2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaCountDay2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveCountDay3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedCountDay3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralCountDay3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaCountDay3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveIndexDay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedIndexDay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralIndexDay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaIndexDay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveIndexDay2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedIndexDay2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralIndexDay2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaIndexDay2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._obstructiveIndexDay3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mixedIndexDay3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._centralIndexDay3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._hypopneaIndexDay3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalDay2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalDay3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndexDay1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndexDay2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndexDay3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        /// <summary>
        /// Count total for the first day column, filled with the sum of that day's four counts.
        /// </summary>
        private TextBox _totalDay1;
        private TextBox textBox4;
        private Label _respirationLabel;
        private TextBox _typeField;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
        /// <summary>
        /// Count cells are named by event type and day column; detail_Format writes them from
        /// m_apneaCounts[day][type].
        /// </summary>
        private TextBox _obstructiveCountDay1;
        private TextBox _mixedCountDay1;
        private TextBox _centralCountDay1;
        private TextBox _hypopneaCountDay1;
        private TextBox _obstructiveCountDay2;
        private TextBox _mixedCountDay2;
        private TextBox _centralCountDay2;
        private TextBox _hypopneaCountDay2;
        private TextBox _obstructiveCountDay3;
        private TextBox _mixedCountDay3;
        private TextBox _centralCountDay3;
        private TextBox _hypopneaCountDay3;
        private Line line1;
        private Line line2;
        private Label label4;
        private TextBox textBox16;
        private Label label5;
        private Label label6;
        private Label label7;
        private TextBox textBox17;
        private TextBox textBox18;
        private TextBox textBox19;
        /// <summary>
        /// Per-hour rate cells, laid out like the count cells, filled from
        /// m_apneaIndices[day][type].
        /// </summary>
        private TextBox _obstructiveIndexDay1;
        private TextBox _mixedIndexDay1;
        private TextBox _centralIndexDay1;
        private TextBox _hypopneaIndexDay1;
        private TextBox _obstructiveIndexDay2;
        private TextBox _mixedIndexDay2;
        private TextBox _centralIndexDay2;
        private TextBox _hypopneaIndexDay2;
        private TextBox _obstructiveIndexDay3;
        private TextBox _mixedIndexDay3;
        private TextBox _centralIndexDay3;
        private TextBox _hypopneaIndexDay3;
        private Line line4;
        private TextBox _totalDay2;
        private TextBox _totalDay3;
        private Line line3;
        private TextBox textBox5;
        private TextBox textBox9;
        /// <summary>
        /// Rate totals for the three day columns, each the sum of that day's four per-hour rates.
        /// </summary>
        private TextBox _totalIndexDay1;
        private TextBox _totalIndexDay2;
        private TextBox _totalIndexDay3;
        /// <summary>
        /// Grey rule across the bottom of the rate table.
        /// </summary>
        private Line line6;
        private Line line5;
    }
}
