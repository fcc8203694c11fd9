/*
 * Lays out a report section showing the CPAP average, maximum, median and 95th-centile pressures
 * in cmH2O, each paired with a label and a unit. The constructor builds the controls, then
 * replaces the designer's label texts with strings from Strings. On each detail format pass,
 * detail_Format resets the four values to ReportFormat.Undefined. It then reads the workspace's
 * CPAP pressure signal, limited to StatsInPeriod.InBed periods, into a Histogram and writes the
 * statistics from it. Context and StatsInPeriod must be assigned before the report formats,
 * because detail_Format dereferences both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DataDynamics.ActiveReports;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;
using BraneRix.Statistics;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// The CPAP overview report part.
    /// </summary>
    public class CPAPOverviewReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        /// <summary>
        /// Backing field for Context, which is null until a caller assigns it.
        /// </summary>
        private IReportContext _context = null;
    

        /// <summary>
        /// Initializes a new instance of the <see cref="CPAPOverviewReportPart"/> class.
        /// </summary>
        public CPAPOverviewReportPart()
        {
            // Must run first: it creates the controls that the following lines assign text to.
            InitializeComponent();

            // The chained assignment gives all four unit labels the same localized unit text.
            _unitLabel1.Text = _unitLabel2.Text = _unitLabel3.Text = _unitLabel4.Text = Strings.Unit_cmH2O;
            _averagePressureLabel.Text = Strings.Report_PressureAverage;
            _maximumPressureLabel.Text = Strings.Report_Pressuremaximum;
            _medianPressureLabel.Text = Strings.Report_PressureMedian;
            _95thCentilePressureLabel.Text = Strings.Report_Pressure95Centile;
        }

        /// <summary>
        /// Gets a value indicating whether the part is kept with the next part.
        /// </summary>
        public bool KeepWithNext
        {
            // Always false, so the part is never forced onto the same page as the next part.
            get { return false; }
        }

        private void detail_Format(object sender, EventArgs e)
        {
            // Reset to the dash on every format pass so values from an earlier run never remain
            // when there is no loaded workspace, no signal or no data.
            _averagePressure.Text = ReportFormat.Undefined;
            _maximumPressure.Text = ReportFormat.Undefined;
            _medianPressure.Text = ReportFormat.Undefined;
            _95thCentilePressure.Text = ReportFormat.Undefined;

            // With no loaded workspace, the method returns and all four values stay as the
            // undefined placeholder.
            if ((Context.Workspace == null) || !Context.Workspace.IsLoaded)
            {
                return;
            }

            ISignal pressureSignal = SignalUtility.GetCPAPPressureSignal(Context.Workspace);
            if (pressureSignal != null)
            {
                Histogram histogram = new Histogram(4, 20, .1);
                // The signal is read only inside the in-bed periods' content.
                SignalReader reader = new SignalReader(pressureSignal, 10000, StatsInPeriod.InBed.Periods.Content);

                // The handler is subscribed before Read so that every chunk Read delivers reaches
                // the histogram.
                reader.ReceiveData += (s, args) => histogram.Add(args.Data);
                reader.Read();

                // An empty histogram leaves the placeholders in place, so no statistic is computed
                // from zero samples.
                if (!histogram.IsEmpty)
                {
                    _averagePressure.Text = ReportFormat.Value(histogram.Average);
                    // The maximum, median and centile each report the Range.Low of the histogram
                    // bin returned, while the average comes from histogram.Average.
                    _maximumPressure.Text = ReportFormat.Value(histogram.LastNonEmpty.Range.Low);
                    _medianPressure.Text = ReportFormat.Value(histogram.Median.Range.Low);
                    _95thCentilePressure.Text = ReportFormat.Value(histogram.Centile(0.95).Range.Low);
                }
            }
        }

        #region IReportPeriodsProvider Members

        /// <summary>
        /// Gets or sets the stats in period.
        /// </summary>
        /// <value>The stats in period.</value>
        public StatsInPeriod StatsInPeriod
        {
            get;
            // Read in detail_Format through InBed.Periods, so it must be non-null by then.
            set;
        }

        #endregion

        #region IReportPart Members

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>The context.</value>
        public IReportContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        #endregion

        #region Code to clean up unused resources

        private void CPAPOverviewReportPart_ReportStart(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Releases the unmanaged resources used by the report and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The disposing flag lets a finalizer-style call skip managed cleanup, and the null
            // check covers an unassigned container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Code for report designer

        /// <summary>
        /// Places the controls in two rows (tops 0.0625 and 0.3125) and two column groups, each of
        /// label, value and unit. It also hooks detail_Format to the detail section's Format event.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CPAPOverviewReportPart));
            this.detail = new DataDynamics.ActiveReports.Detail();
            this._averagePressureLabel = new DataDynamics.ActiveReports.Label();
            this._maximumPressureLabel = new DataDynamics.ActiveReports.Label();
            this._medianPressureLabel = new DataDynamics.ActiveReports.Label();
            this._95thCentilePressureLabel = new DataDynamics.ActiveReports.Label();
            this._averagePressure = new DataDynamics.ActiveReports.TextBox();
            this._maximumPressure = new DataDynamics.ActiveReports.TextBox();
            this._medianPressure = new DataDynamics.ActiveReports.TextBox();
            this._95thCentilePressure = new DataDynamics.ActiveReports.TextBox();
            this._unitLabel1 = new DataDynamics.ActiveReports.Label();
            this._unitLabel2 = new DataDynamics.ActiveReports.Label();
            this._unitLabel3 = new DataDynamics.ActiveReports.Label();
            this._unitLabel4 = new DataDynamics.ActiveReports.Label();
            this.field1 = new DataDynamics.ActiveReports.Field();
            this.field2 = new DataDynamics.ActiveReports.Field();
            ((System.ComponentModel.ISupportInitialize)(this._averagePressureLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maximumPressureLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._medianPressureLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._95thCentilePressureLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._averagePressure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maximumPressure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._medianPressure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._95thCentilePressure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._averagePressureLabel,
            this._maximumPressureLabel,
            this._medianPressureLabel,
            this._95thCentilePressureLabel,
            this._averagePressure,
            this._maximumPressure,
            this._medianPressure,
            this._95thCentilePressure,
            this._unitLabel1,
            this._unitLabel2,
            this._unitLabel3,
            this._unitLabel4});
            this.detail.Height = 0.5833333F;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.detail_Format);
            // 
            // _averagePressureLabel
            // 
            this._averagePressureLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._averagePressureLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averagePressureLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._averagePressureLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averagePressureLabel.Border.RightColor = System.Drawing.Color.Black;
            this._averagePressureLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averagePressureLabel.Border.TopColor = System.Drawing.Color.Black;
            this._averagePressureLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averagePressureLabel.Height = 0.1875F;
            this._averagePressureLabel.HyperLink = null;
            this._averagePressureLabel.Left = 0.0625F;
            this._averagePressureLabel.Name = "_averagePressureLabel";
            this._averagePressureLabel.Style = "text-align: right; ";
            this._averagePressureLabel.Text = "Average Pressure:";
            this._averagePressureLabel.Top = 0.0625F;
            this._averagePressureLabel.Width = 1.9375F;
            // 
            // _maximumPressureLabel
            // 
            this._maximumPressureLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._maximumPressureLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._maximumPressureLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._maximumPressureLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._maximumPressureLabel.Border.RightColor = System.Drawing.Color.Black;
            this._maximumPressureLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._maximumPressureLabel.Border.TopColor = System.Drawing.Color.Black;
            this._maximumPressureLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._maximumPressureLabel.Height = 0.1875F;
            this._maximumPressureLabel.HyperLink = null;
            this._maximumPressureLabel.Left = 0.0625F;
            this._maximumPressureLabel.Name = "_maximumPressureLabel";
            this._maximumPressureLabel.Style = "text-align: right; ";
            this._maximumPressureLabel.Text = "Maximum Pressure:";
            this._maximumPressureLabel.Top = 0.3125F;
            this._maximumPressureLabel.Width = 1.9375F;
            // 
            // _medianPressureLabel
            // 
            this._medianPressureLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._medianPressureLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._medianPressureLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._medianPressureLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._medianPressureLabel.Border.RightColor = System.Drawing.Color.Black;
            this._medianPressureLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._medianPressureLabel.Border.TopColor = System.Drawing.Color.Black;
            this._medianPressureLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._medianPressureLabel.Height = 0.1875F;
            this._medianPressureLabel.HyperLink = null;
            this._medianPressureLabel.Left = 3.3125F;
            this._medianPressureLabel.Name = "_medianPressureLabel";
            this._medianPressureLabel.Style = "text-align: right; ";
            this._medianPressureLabel.Text = "Median Pressure:";
            this._medianPressureLabel.Top = 0.0625F;
            this._medianPressureLabel.Width = 1.9375F;
            // 
            // _95thCentilePressureLabel
            // 
            this._95thCentilePressureLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._95thCentilePressureLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._95thCentilePressureLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._95thCentilePressureLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._95thCentilePressureLabel.Border.RightColor = System.Drawing.Color.Black;
            this._95thCentilePressureLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._95thCentilePressureLabel.Border.TopColor = System.Drawing.Color.Black;
            this._95thCentilePressureLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._95thCentilePressureLabel.Height = 0.1875F;
            this._95thCentilePressureLabel.HyperLink = null;
            this._95thCentilePressureLabel.Left = 3.3125F;
            this._95thCentilePressureLabel.Name = "_95thCentilePressureLabel";
            this._95thCentilePressureLabel.Style = "text-align: right; ";
            this._95thCentilePressureLabel.Text = "95th Centile Pressure:";
            this._95thCentilePressureLabel.Top = 0.3125F;
            this._95thCentilePressureLabel.Width = 1.9375F;
            // 
            // _averagePressure
            // 
            this._averagePressure.Border.BottomColor = System.Drawing.Color.Black;
            this._averagePressure.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averagePressure.Border.LeftColor = System.Drawing.Color.Black;
            this._averagePressure.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averagePressure.Border.RightColor = System.Drawing.Color.Black;
            this._averagePressure.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averagePressure.Border.TopColor = System.Drawing.Color.Black;
            this._averagePressure.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averagePressure.CanGrow = false;
            this._averagePressure.Height = 0.1875F;
            this._averagePressure.Left = 2F;
            this._averagePressure.MultiLine = false;
            this._averagePressure.Name = "_averagePressure";
            this._averagePressure.Style = "text-align: right; white-space: nowrap; ";
            this._averagePressure.Text = "-";
            this._averagePressure.Top = 0.0625F;
            this._averagePressure.Width = 0.5F;
            // 
            // _maximumPressure
            // 
            this._maximumPressure.Border.BottomColor = System.Drawing.Color.Black;
            this._maximumPressure.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._maximumPressure.Border.LeftColor = System.Drawing.Color.Black;
            this._maximumPressure.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._maximumPressure.Border.RightColor = System.Drawing.Color.Black;
            this._maximumPressure.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._maximumPressure.Border.TopColor = System.Drawing.Color.Black;
            this._maximumPressure.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._maximumPressure.CanGrow = false;
            this._maximumPressure.Height = 0.1875F;
            this._maximumPressure.Left = 2F;
            this._maximumPressure.MultiLine = false;
            this._maximumPressure.Name = "_maximumPressure";
            this._maximumPressure.Style = "text-align: right; white-space: nowrap; ";
            this._maximumPressure.Text = "-";
            this._maximumPressure.Top = 0.3125F;
            this._maximumPressure.Width = 0.5F;
            // 
            // _medianPressure
            // 
            this._medianPressure.Border.BottomColor = System.Drawing.Color.Black;
            this._medianPressure.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._medianPressure.Border.LeftColor = System.Drawing.Color.Black;
            this._medianPressure.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._medianPressure.Border.RightColor = System.Drawing.Color.Black;
            this._medianPressure.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._medianPressure.Border.TopColor = System.Drawing.Color.Black;
            this._medianPressure.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._medianPressure.CanGrow = false;
            this._medianPressure.Height = 0.1875F;
            this._medianPressure.Left = 5.25F;
            this._medianPressure.MultiLine = false;
            this._medianPressure.Name = "_medianPressure";
            this._medianPressure.Style = "text-align: right; white-space: nowrap; ";
            this._medianPressure.Text = "-";
            this._medianPressure.Top = 0.0625F;
            this._medianPressure.Width = 0.5F;
            // 
            // _95thCentilePressure
            // 
            this._95thCentilePressure.Border.BottomColor = System.Drawing.Color.Black;
            this._95thCentilePressure.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._95thCentilePressure.Border.LeftColor = System.Drawing.Color.Black;
            this._95thCentilePressure.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._95thCentilePressure.Border.RightColor = System.Drawing.Color.Black;
            this._95thCentilePressure.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._95thCentilePressure.Border.TopColor = System.Drawing.Color.Black;
            this._95thCentilePressure.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._95thCentilePressure.CanGrow = false;
            this._95thCentilePressure.Height = 0.1875F;
            this._95thCentilePressure.Left = 5.25F;
            this._95thCentilePressure.MultiLine = false;
            this._95thCentilePressure.Name = "_95thCentilePressure";
            this._95thCentilePressure.Style = "text-align: right; white-space: nowrap; ";
            this._95thCentilePressure.Text = "-";
            this._95thCentilePressure.Top = 0.3125F;
            this._95thCentilePressure.Width = 0.5F;
            // 
            // _unitLabel1
            // 
            this._unitLabel1.Border.BottomColor = System.Drawing.Color.Black;
            this._unitLabel1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel1.Border.LeftColor = System.Drawing.Color.Black;
            this._unitLabel1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel1.Border.RightColor = System.Drawing.Color.Black;
            this._unitLabel1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel1.Border.TopColor = System.Drawing.Color.Black;
            this._unitLabel1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel1.Height = 0.1875F;
            this._unitLabel1.HyperLink = null;
            this._unitLabel1.Left = 2.5625F;
            this._unitLabel1.Name = "_unitLabel1";
            this._unitLabel1.Style = "ddo-char-set: 0; font-size: 9pt; ";
            this._unitLabel1.Text = "cmH2O";
            this._unitLabel1.Top = 0.0625F;
            this._unitLabel1.Width = 0.5F;
            // 
            // _unitLabel2
            // 
            this._unitLabel2.Border.BottomColor = System.Drawing.Color.Black;
            this._unitLabel2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel2.Border.LeftColor = System.Drawing.Color.Black;
            this._unitLabel2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel2.Border.RightColor = System.Drawing.Color.Black;
            this._unitLabel2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel2.Border.TopColor = System.Drawing.Color.Black;
            this._unitLabel2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel2.Height = 0.1875F;
            this._unitLabel2.HyperLink = null;
            this._unitLabel2.Left = 2.5625F;
            this._unitLabel2.Name = "_unitLabel2";
            this._unitLabel2.Style = "ddo-char-set: 0; font-size: 9pt; ";
            this._unitLabel2.Text = "cmH2O";
            this._unitLabel2.Top = 0.3125F;
            this._unitLabel2.Width = 0.5F;
            // 
            // _unitLabel3
            // 
            this._unitLabel3.Border.BottomColor = System.Drawing.Color.Black;
            this._unitLabel3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel3.Border.LeftColor = System.Drawing.Color.Black;
            this._unitLabel3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel3.Border.RightColor = System.Drawing.Color.Black;
            this._unitLabel3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel3.Border.TopColor = System.Drawing.Color.Black;
            this._unitLabel3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel3.Height = 0.1875F;
            this._unitLabel3.HyperLink = null;
            this._unitLabel3.Left = 5.8125F;
            this._unitLabel3.Name = "_unitLabel3";
            this._unitLabel3.Style = "ddo-char-set: 0; font-size: 9pt; ";
            this._unitLabel3.Text = "cmH2O";
            this._unitLabel3.Top = 0.0625F;
            this._unitLabel3.Width = 0.5F;
            // 
            // _unitLabel4
            // 
            this._unitLabel4.Border.BottomColor = System.Drawing.Color.Black;
            this._unitLabel4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel4.Border.LeftColor = System.Drawing.Color.Black;
            this._unitLabel4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel4.Border.RightColor = System.Drawing.Color.Black;
            this._unitLabel4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel4.Border.TopColor = System.Drawing.Color.Black;
            this._unitLabel4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._unitLabel4.Height = 0.1875F;
            this._unitLabel4.HyperLink = null;
            this._unitLabel4.Left = 5.8125F;
            this._unitLabel4.Name = "_unitLabel4";
            this._unitLabel4.Style = "ddo-char-set: 0; font-size: 9pt; ";
            this._unitLabel4.Text = "cmH2O";
            this._unitLabel4.Top = 0.3125F;
            this._unitLabel4.Width = 0.5F;
            // 
            // field1
            // 
            this.field1.DefaultValue = null;
            this.field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.UnboundData;
            this.field1.Formula = null;
            this.field1.Name = "field1";
            this.field1.Tag = null;
            // 
            // field2
            // 
            this.field2.DefaultValue = null;
            this.field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.UnboundData;
            this.field2.Formula = null;
            this.field2.Name = "field2";
            this.field2.Tag = null;
            // 
            // CPAPOverviewReportPart
            // 
            this.MasterReport = false;
            this.CalculatedFields.Add(this.field1);
            this.CalculatedFields.Add(this.field2);
            this.PageSettings.PaperHeight = 10.5F;
            this.PageSettings.PaperWidth = 7.25F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; fo" +
                        "nt-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: ita" +
                        "lic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            this.ReportStart += new System.EventHandler(this.CPAPOverviewReportPart_ReportStart);
            ((System.ComponentModel.ISupportInitialize)(this._averagePressureLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maximumPressureLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._medianPressureLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._95thCentilePressureLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._averagePressure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maximumPressure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._medianPressure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._95thCentilePressure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._unitLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        #region Designer Variables

        private DataDynamics.ActiveReports.Detail detail;
        private System.ComponentModel.IContainer components;
        private DataDynamics.ActiveReports.Label _averagePressureLabel;
        private DataDynamics.ActiveReports.Label _maximumPressureLabel;
        private DataDynamics.ActiveReports.Label _medianPressureLabel;
        private DataDynamics.ActiveReports.Label _95thCentilePressureLabel;
        private DataDynamics.ActiveReports.TextBox _averagePressure;
        private DataDynamics.ActiveReports.TextBox _maximumPressure;
        private DataDynamics.ActiveReports.TextBox _medianPressure;
        private DataDynamics.ActiveReports.TextBox _95thCentilePressure;
        private DataDynamics.ActiveReports.Label _unitLabel1;
        private DataDynamics.ActiveReports.Label _unitLabel2;
        private DataDynamics.ActiveReports.Label _unitLabel3;
        private DataDynamics.ActiveReports.Label _unitLabel4;
        private DataDynamics.ActiveReports.Field field1;
        private DataDynamics.ActiveReports.Field field2;
        #endregion

    }
}
