/*
 * Prints one detail section of recording and bed-time facts in an ActiveReports report. The
 * constructor builds the layout and swaps in localized label texts. detail_Format fills the value
 * boxes each time the section is formatted. It reads Context (workspace and period) and
 * StatsInPeriod, so both must be set before the report runs. Bed-time starts and ends are gathered
 * day by day from the workspace statistics, while the in-bed total comes from StatsInPeriod.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Threading;

using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;
using BraneRix.SignalProcessing;
using DataDynamics.ActiveReports.Document;
using BraneRix.Statistics;

namespace BraneRix.PSGReportParts {
	/// <summary>
	/// Summary description for RecordingInformationReportPart.
	/// </summary>
	public class RecordingInformationReportPart : DataDynamics.ActiveReports.ActiveReport, IReportPart, IReportPeriodsProvider {

        private IReportContext _context;

        /// <summary>
        /// Required for ActiveReport
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public RecordingInformationReportPart() {
            InitializeComponent();

            // Runs after InitializeComponent, so these strings replace both the designer text and
            // the values applied by ApplyResources.
            _analysisTimeLabel.Text = Strings.TimeInBed;
            _analysisStartLabel.Text = Strings.Report_BedTimeStarts;
            _analysisEndsLabel.Text = Strings.Report_BedTimeEnds;
            Utils.UpdateTranslations(detail.Controls);

        }

        public bool KeepWithNext {
            get { return false; }
        }

        /// <summary>
        /// When there is no loaded workspace nothing is written, and the value boxes keep the null
        /// text set by the designer.
        /// </summary>
        private void detail_Format(object sender, EventArgs e) {

            if (Context.Workspace != null && Context.Workspace.IsLoaded) {

                _recordingDateTextBox.Text = Context.Period.From.ToShortDateString();
                _recordingTimeTextBox.Text = Context.Period.From.ToShortTimeString();
                // With a recording, the duration spans its signals' periods; without one, the
                // report period's duration is used.
                if (Context.Workspace.Recording != null)
                    _recordingDurationTextBox.Text = ReportFormat.Duration(Context.Workspace.Recording.Signals.ToPeriods().Duration);
                else
                    _recordingDurationTextBox.Text = ReportFormat.Duration(Context.Period.Duration);

                // If this content is empty, all three bed-time boxes stay blank.
                Periods inBedPeriods = StatsInPeriod.InBed.Periods.Content;
                Periods tibPeriods = new Periods(inBedPeriods);
                string tibTexts = "";
                string toobTexts = "";
                if (inBedPeriods.Count > 0) {
                    // Each day adds the start and end of the span enclosing its in-bed periods.
                    // For two days the text grows to "22:30, 23:05, ", and the Trim below turns it
                    // into "22:30, 23:05".
                    foreach (var day in Context.Workspace.GetDays()) {

                        IStatsInPeriod stats = Context.Workspace.Statistics.In(day);
                        var inbedPeriodsForDay = stats.InBed.Periods.Content.Enclosing;

                        tibTexts += inbedPeriodsForDay.From.ToShortTimeString() + ", ";
                        toobTexts += inbedPeriodsForDay.To.ToShortTimeString() + ", ";
                    }
                    _tibTextBox.Text = tibTexts.Trim(new char[] { ',', ' ' });
                    _toobTextBox.Text = toobTexts.Trim(new char[] { ',', ' ' });
                    // Shows the total in-bed time as text plus minutes to one decimal place; a
                    // total of 7.5 hours gives "(450.0m)".
                    _dibTextBox.Text = string.Format("{0} ({1:F1}m)",Lorvitor.SystemUtilities.TimeSpanUtils.TimespanToFormatText(tibPeriods.Duration, false), tibPeriods.Duration.TotalMinutes);
                }


                // Takes the two-letter language prefix, so "zh-CN" yields "zh". For Chinese the
                // three left-hand labels are replaced.
                String langStr = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower().Substring(0, 2);
                if (langStr == "zh") {
                    label1.Text = Strings.RecordingDate;
                    label2.Text = Strings.Duration;
                    label4.Text = "录制时间";
                }
            }
        }

        #region IReportPart Member

        /// <summary>
        /// Provides the in-bed periods for the whole report period, from which the in-bed total is
        /// computed.
        /// </summary>
        public BraneRix.Statistics.StatsInPeriod StatsInPeriod {
            get;
            set;
        }

        public IReportContext Context {
            get { return _context; }
            set { _context = value; }
        }


        #endregion
       

		#region ActiveReport Designer generated code




		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out three rows at 0, 0.1875 and 0.375 inches. Labels sit at left offsets 0.125 and
		/// 3.125, and values at 1.75 and 4.875.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingInformationReportPart));
            this.label1 = new DataDynamics.ActiveReports.Label();
            this._recordingDateTextBox = new DataDynamics.ActiveReports.TextBox();
            this._analysisStartLabel = new DataDynamics.ActiveReports.Label();
            this.label2 = new DataDynamics.ActiveReports.Label();
            this._analysisTimeLabel = new DataDynamics.ActiveReports.Label();
            this.label4 = new DataDynamics.ActiveReports.Label();
            this._analysisEndsLabel = new DataDynamics.ActiveReports.Label();
            this._tibTextBox = new DataDynamics.ActiveReports.TextBox();
            this._recordingDurationTextBox = new DataDynamics.ActiveReports.TextBox();
            this._recordingTimeTextBox = new DataDynamics.ActiveReports.TextBox();
            this._dibTextBox = new DataDynamics.ActiveReports.TextBox();
            this._toobTextBox = new DataDynamics.ActiveReports.TextBox();
            this.detail = new DataDynamics.ActiveReports.Detail();
            this.field1 = new DataDynamics.ActiveReports.Field();
            this.field2 = new DataDynamics.ActiveReports.Field();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordingDateTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._analysisStartLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._analysisTimeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._analysisEndsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tibTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordingDurationTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordingTimeTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dibTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._toobTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // label1
            // 
            this.label1.Border.BottomColor = System.Drawing.Color.Black;
            this.label1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.LeftColor = System.Drawing.Color.Black;
            this.label1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.RightColor = System.Drawing.Color.Black;
            this.label1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.TopColor = System.Drawing.Color.Black;
            this.label1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Height = 0.1875F;
            this.label1.HyperLink = null;
            this.label1.Left = 0.125F;
            this.label1.Name = "label1";
            this.label1.Style = "";
            this.label1.Text = "Recording Date:";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Top = 0F;
            this.label1.Width = 1.625F;
            // 
            // _recordingDateTextBox
            // 
            this._recordingDateTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._recordingDateTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingDateTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._recordingDateTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingDateTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._recordingDateTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingDateTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._recordingDateTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingDateTextBox.Height = 0.1875F;
            this._recordingDateTextBox.Left = 1.75F;
            this._recordingDateTextBox.Name = "_recordingDateTextBox";
            this._recordingDateTextBox.Style = "ddo-char-set: 0; font-weight: bold; font-size: 9.75pt; ";
            this._recordingDateTextBox.Text = null;
            this._recordingDateTextBox.Top = 0F;
            this._recordingDateTextBox.Width = 1.25F;
            // 
            // _analysisStartLabel
            // 
            this._analysisStartLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._analysisStartLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisStartLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._analysisStartLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisStartLabel.Border.RightColor = System.Drawing.Color.Black;
            this._analysisStartLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisStartLabel.Border.TopColor = System.Drawing.Color.Black;
            this._analysisStartLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisStartLabel.Height = 0.1875F;
            this._analysisStartLabel.HyperLink = null;
            this._analysisStartLabel.Left = 3.125F;
            this._analysisStartLabel.Name = "_analysisStartLabel";
            this._analysisStartLabel.Style = "";
            this._analysisStartLabel.Text = "Bed Time Starts:";
            resources.ApplyResources(this._analysisStartLabel, "_analysisStartLabel");
            this._analysisStartLabel.Top = 0F;
            this._analysisStartLabel.Width = 1.6875F;
            // 
            // label2
            // 
            this.label2.Border.BottomColor = System.Drawing.Color.Black;
            this.label2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.LeftColor = System.Drawing.Color.Black;
            this.label2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.RightColor = System.Drawing.Color.Black;
            this.label2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.TopColor = System.Drawing.Color.Black;
            this.label2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Height = 0.1875F;
            this.label2.HyperLink = null;
            this.label2.Left = 0.125F;
            this.label2.Name = "label2";
            this.label2.Style = "";
            this.label2.Text = "Recording Duration:";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Top = 0.375F;
            this.label2.Width = 1.625F;
            // 
            // _analysisTimeLabel
            // 
            this._analysisTimeLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._analysisTimeLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisTimeLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._analysisTimeLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisTimeLabel.Border.RightColor = System.Drawing.Color.Black;
            this._analysisTimeLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisTimeLabel.Border.TopColor = System.Drawing.Color.Black;
            this._analysisTimeLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisTimeLabel.Height = 0.1875F;
            this._analysisTimeLabel.HyperLink = null;
            this._analysisTimeLabel.Left = 3.125F;
            this._analysisTimeLabel.Name = "_analysisTimeLabel";
            this._analysisTimeLabel.Style = "";
            this._analysisTimeLabel.Text = "Sleep Time";
            resources.ApplyResources(this._analysisTimeLabel, "_analysisTimeLabel");
            this._analysisTimeLabel.Top = 0.375F;
            this._analysisTimeLabel.Width = 1.6875F;
            // 
            // label4
            // 
            this.label4.Border.BottomColor = System.Drawing.Color.Black;
            this.label4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.LeftColor = System.Drawing.Color.Black;
            this.label4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.RightColor = System.Drawing.Color.Black;
            this.label4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.TopColor = System.Drawing.Color.Black;
            this.label4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Height = 0.1875F;
            this.label4.HyperLink = null;
            this.label4.Left = 0.125F;
            this.label4.Name = "label4";
            this.label4.Style = "";
            this.label4.Text = "Recording Time:";
            resources.ApplyResources(this.label4, "label4");
            this.label4.Top = 0.1875F;
            this.label4.Width = 1.625F;
            // 
            // _analysisEndsLabel
            // 
            this._analysisEndsLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._analysisEndsLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisEndsLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._analysisEndsLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisEndsLabel.Border.RightColor = System.Drawing.Color.Black;
            this._analysisEndsLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisEndsLabel.Border.TopColor = System.Drawing.Color.Black;
            this._analysisEndsLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._analysisEndsLabel.Height = 0.1875F;
            this._analysisEndsLabel.HyperLink = null;
            this._analysisEndsLabel.Left = 3.125F;
            this._analysisEndsLabel.Name = "_analysisEndsLabel";
            this._analysisEndsLabel.Style = "";
            this._analysisEndsLabel.Text = "Bed Time Ends:";
            resources.ApplyResources(this._analysisEndsLabel, "_analysisEndsLabel");
            this._analysisEndsLabel.Top = 0.1875F;
            this._analysisEndsLabel.Width = 1.6875F;
            // 
            // _tibTextBox
            // 
            this._tibTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._tibTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._tibTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._tibTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._tibTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._tibTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._tibTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._tibTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._tibTextBox.Height = 0.1875F;
            this._tibTextBox.Left = 4.875F;
            this._tibTextBox.Name = "_tibTextBox";
            this._tibTextBox.Style = "";
            this._tibTextBox.Text = null;
            this._tibTextBox.Top = 0F;
            this._tibTextBox.Width = 1.5F;
            // 
            // _recordingDurationTextBox
            // 
            this._recordingDurationTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._recordingDurationTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingDurationTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._recordingDurationTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingDurationTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._recordingDurationTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingDurationTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._recordingDurationTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingDurationTextBox.Height = 0.1875F;
            this._recordingDurationTextBox.Left = 1.75F;
            this._recordingDurationTextBox.Name = "_recordingDurationTextBox";
            this._recordingDurationTextBox.Style = "";
            this._recordingDurationTextBox.Text = null;
            this._recordingDurationTextBox.Top = 0.375F;
            this._recordingDurationTextBox.Width = 1.25F;
            // 
            // _recordingTimeTextBox
            // 
            this._recordingTimeTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._recordingTimeTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingTimeTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._recordingTimeTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingTimeTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._recordingTimeTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingTimeTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._recordingTimeTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingTimeTextBox.Height = 0.1875F;
            this._recordingTimeTextBox.Left = 1.75F;
            this._recordingTimeTextBox.Name = "_recordingTimeTextBox";
            this._recordingTimeTextBox.Style = "";
            this._recordingTimeTextBox.Text = null;
            this._recordingTimeTextBox.Top = 0.1875F;
            this._recordingTimeTextBox.Width = 1.25F;
            // 
            // _dibTextBox
            // 
            this._dibTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._dibTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._dibTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._dibTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._dibTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._dibTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._dibTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._dibTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._dibTextBox.Height = 0.1875F;
            this._dibTextBox.Left = 4.875F;
            this._dibTextBox.Name = "_dibTextBox";
            this._dibTextBox.Style = "";
            this._dibTextBox.Text = null;
            this._dibTextBox.Top = 0.375F;
            this._dibTextBox.Width = 1.5F;
            // 
            // _toobTextBox
            // 
            this._toobTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._toobTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._toobTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._toobTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._toobTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._toobTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._toobTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._toobTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._toobTextBox.Height = 0.1875F;
            this._toobTextBox.Left = 4.875F;
            this._toobTextBox.Name = "_toobTextBox";
            this._toobTextBox.Style = "";
            this._toobTextBox.Text = null;
            this._toobTextBox.Top = 0.1875F;
            this._toobTextBox.Width = 1.5F;
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.label1,
            this._recordingDateTextBox,
            this._analysisStartLabel,
            this._tibTextBox,
            this.label2,
            this._recordingDurationTextBox,
            this._analysisTimeLabel,
            this.label4,
            this._recordingTimeTextBox,
            this._dibTextBox,
            this._analysisEndsLabel,
            this._toobTextBox});
            this.detail.Height = 0.5833333F;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.detail_Format);
            // 
            // field1
            // 
            this.field1.DefaultValue = null;
            this.field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.Text;
            this.field1.Formula = null;
            this.field1.Name = "field1";
            this.field1.Tag = null;
            // 
            // field2
            // 
            this.field2.DefaultValue = null;
            this.field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.Text;
            this.field2.Formula = null;
            this.field2.Name = "field2";
            this.field2.Tag = null;
            // 
            // RecordingInformationReportPart
            // 
            this.MasterReport = false;
            this.CalculatedFields.Add(this.field1);
            this.CalculatedFields.Add(this.field2);
            this.PageSettings.PaperHeight = 10.5F;
            this.PageSettings.PaperWidth = 7.25F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; fon" +
                        "t-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-styl" +
                        "e: italic; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordingDateTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._analysisStartLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._analysisTimeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._analysisEndsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tibTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordingDurationTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordingTimeTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dibTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._toobTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}

		#endregion

   
        /// <summary>
        /// Holds all twelve controls and raises the Format event handled by detail_Format.
        /// </summary>
        DataDynamics.ActiveReports.Detail detail;
        private DataDynamics.ActiveReports.Field field1;
        private DataDynamics.ActiveReports.Field field2;
        private DataDynamics.ActiveReports.Label label1;
        private DataDynamics.ActiveReports.TextBox _recordingDateTextBox;
        private DataDynamics.ActiveReports.Label _analysisStartLabel;
        private DataDynamics.ActiveReports.TextBox _tibTextBox;
        private DataDynamics.ActiveReports.Label label2;
        private DataDynamics.ActiveReports.TextBox _recordingDurationTextBox;
        private DataDynamics.ActiveReports.Label _analysisTimeLabel;
        private DataDynamics.ActiveReports.Label label4;
        private DataDynamics.ActiveReports.TextBox _recordingTimeTextBox;
        private DataDynamics.ActiveReports.TextBox _dibTextBox;
        private DataDynamics.ActiveReports.Label _analysisEndsLabel;
        private DataDynamics.ActiveReports.TextBox _toobTextBox;
    }
}
