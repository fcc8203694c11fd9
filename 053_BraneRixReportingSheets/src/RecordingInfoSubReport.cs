/*
 * Fills one detail band of a subreport with the recording's start, stop and recorded time, plus
 * the active period's name and, when it differs from the recording, its start and duration. The
 * constructor builds and translates the controls. The detail section's Format event then runs
 * OnFormatSection, which reads everything through Context, so Context must be set before the
 * report runs.
 */
using System;
using System.Drawing;
using BraneRix.CommonStrings;
using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.Statistics;

namespace BraneRix.ReportingSheets
{
	public class RecordingInfoSubReport : ActiveReport, IReportPart
	{
		private IReportContext _context = null;

		private DataDynamics.ActiveReports.Detail detail;
        private System.ComponentModel.Container components;
        private TextBox _recordingStartTextBox;
        private TextBox _recordingStopTextBox;
        private TextBox _recordedTimeTextBox;
        private Label _activePeriodLabel;
        private TextBox _periodName;
        private Label _fromLabel;
        private Label _toLabel;
        private TextBox _periodFrom;
        private TextBox _periodDuration;

		public RecordingInfoSubReport()
		{
			InitializeComponent();
            // Must follow InitializeComponent, which is what fills detail.Controls.
            Utils.UpdateTranslations(detail.Controls);
		}

		public bool KeepWithNext
		{
			get {return false;}
		}

		private void OnFormatSection(object sender, EventArgs e)
		{
			// Any exception, including one from an unset Context, is caught and ignored, so
			// controls set before the failure keep their new values.
			try
			{
				_periodName.Text = Context.Period.Name;

				// A period matching the whole recording hides its from/duration rows; otherwise
				// those rows take values from Context.Statistics.Periods, not Context.Period.
				if(Context.Workspace.Recording.StartTime == Context.Period.From &&
					Context.Workspace.Recording.StopTime == Context.Period.To)
				{
					_periodFrom.Visible = false;
					_periodDuration.Visible = false;
					_fromLabel.Visible = false;
					_toLabel.Visible = false;
				}
				else
				{
					_periodFrom.Text = ReportFormat.DateTime(Context.Statistics.Periods.From);

					_periodDuration.Text = ReportFormat.Duration(Context.Statistics.Periods.TotalDuration);
				}

				_recordingStartTextBox.Value = string.Format(Strings.TimePlaceHolder, Strings.RecordingStart, ReportFormat.DateTime(Context.Workspace.Recording.StartTime));

				_recordingStopTextBox.Value = string.Format(Strings.TimePlaceHolder, Strings.RecordingStop, ReportFormat.DateTime(Context.Workspace.Recording.StopTime));

				_recordedTimeTextBox.Value = string.Format(Strings.TimePlaceHolder, Strings.RecordingTime, ReportFormat.Duration(Context.Workspace.Recording.Duration));
			}
			catch
			{
			}
		}

		public IReportContext Context
		{
			get {return _context;}
			set {_context = value;}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region ActiveReports Designer generated code

        /// <summary>
        /// Places the recording rows at left 3.5 and the period rows at 0.1875 and 1.625, with
        /// texts loaded from resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingInfoSubReport));
            this.detail = new DataDynamics.ActiveReports.Detail();
            this._recordingStartTextBox = new DataDynamics.ActiveReports.TextBox();
            this._recordingStopTextBox = new DataDynamics.ActiveReports.TextBox();
            this._recordedTimeTextBox = new DataDynamics.ActiveReports.TextBox();
            this._activePeriodLabel = new DataDynamics.ActiveReports.Label();
            this._periodName = new DataDynamics.ActiveReports.TextBox();
            this._fromLabel = new DataDynamics.ActiveReports.Label();
            this._toLabel = new DataDynamics.ActiveReports.Label();
            this._periodFrom = new DataDynamics.ActiveReports.TextBox();
            this._periodDuration = new DataDynamics.ActiveReports.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this._recordingStartTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordingStopTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordedTimeTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._activePeriodLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._periodName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._fromLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._toLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._periodFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._periodDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._recordingStartTextBox,
            this._recordingStopTextBox,
            this._recordedTimeTextBox,
            this._activePeriodLabel,
            this._periodName,
            this._fromLabel,
            this._toLabel,
            this._periodFrom,
            this._periodDuration});
            this.detail.Height = 0.6666667F;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.OnFormatSection);
            // 
            // _recordingStartTextBox
            // 
            this._recordingStartTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._recordingStartTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingStartTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._recordingStartTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingStartTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._recordingStartTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingStartTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._recordingStartTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingStartTextBox.Height = 0.1875F;
            this._recordingStartTextBox.Left = 3.5F;
            this._recordingStartTextBox.Name = "_recordingStartTextBox";
            resources.ApplyResources(this._recordingStartTextBox, "_recordingStartTextBox");
            this._recordingStartTextBox.Text = null;
            this._recordingStartTextBox.Top = 0.0625F;
            this._recordingStartTextBox.Width = 2.875F;
            // 
            // _recordingStopTextBox
            // 
            this._recordingStopTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._recordingStopTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingStopTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._recordingStopTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingStopTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._recordingStopTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingStopTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._recordingStopTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordingStopTextBox.Height = 0.1875F;
            this._recordingStopTextBox.Left = 3.5F;
            this._recordingStopTextBox.Name = "_recordingStopTextBox";
            resources.ApplyResources(this._recordingStopTextBox, "_recordingStopTextBox");
            this._recordingStopTextBox.Text = null;
            this._recordingStopTextBox.Top = 0.25F;
            this._recordingStopTextBox.Width = 2.875F;
            // 
            // _recordedTimeTextBox
            // 
            this._recordedTimeTextBox.Border.BottomColor = System.Drawing.Color.Black;
            this._recordedTimeTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordedTimeTextBox.Border.LeftColor = System.Drawing.Color.Black;
            this._recordedTimeTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordedTimeTextBox.Border.RightColor = System.Drawing.Color.Black;
            this._recordedTimeTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordedTimeTextBox.Border.TopColor = System.Drawing.Color.Black;
            this._recordedTimeTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._recordedTimeTextBox.Height = 0.1875F;
            this._recordedTimeTextBox.Left = 3.5F;
            this._recordedTimeTextBox.Name = "_recordedTimeTextBox";
            resources.ApplyResources(this._recordedTimeTextBox, "_recordedTimeTextBox");
            this._recordedTimeTextBox.Text = null;
            this._recordedTimeTextBox.Top = 0.4375F;
            this._recordedTimeTextBox.Width = 2.875F;
            // 
            // _activePeriodLabel
            // 
            this._activePeriodLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._activePeriodLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._activePeriodLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._activePeriodLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._activePeriodLabel.Border.RightColor = System.Drawing.Color.Black;
            this._activePeriodLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._activePeriodLabel.Border.TopColor = System.Drawing.Color.Black;
            this._activePeriodLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._activePeriodLabel.Height = 0.1875F;
            this._activePeriodLabel.HyperLink = null;
            this._activePeriodLabel.Left = 0.1875F;
            this._activePeriodLabel.Name = "_activePeriodLabel";
            resources.ApplyResources(this._activePeriodLabel, "_activePeriodLabel");
            this._activePeriodLabel.Top = 0.0625F;
            this._activePeriodLabel.Width = 1.375F;
            // 
            // _periodName
            // 
            this._periodName.Border.BottomColor = System.Drawing.Color.Black;
            this._periodName.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodName.Border.LeftColor = System.Drawing.Color.Black;
            this._periodName.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodName.Border.RightColor = System.Drawing.Color.Black;
            this._periodName.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodName.Border.TopColor = System.Drawing.Color.Black;
            this._periodName.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodName.Height = 0.1875F;
            this._periodName.Left = 1.625F;
            this._periodName.Name = "_periodName";
            resources.ApplyResources(this._periodName, "_periodName");
            this._periodName.Text = null;
            this._periodName.Top = 0.0625F;
            this._periodName.Width = 1.5625F;
            // 
            // _fromLabel
            // 
            this._fromLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._fromLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._fromLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._fromLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._fromLabel.Border.RightColor = System.Drawing.Color.Black;
            this._fromLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._fromLabel.Border.TopColor = System.Drawing.Color.Black;
            this._fromLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._fromLabel.Height = 0.1875F;
            this._fromLabel.HyperLink = null;
            this._fromLabel.Left = 0.1875F;
            this._fromLabel.Name = "_fromLabel";
            resources.ApplyResources(this._fromLabel, "_fromLabel");
            this._fromLabel.Top = 0.25F;
            this._fromLabel.Width = 0.6875F;
            // 
            // _toLabel
            // 
            this._toLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._toLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._toLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._toLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._toLabel.Border.RightColor = System.Drawing.Color.Black;
            this._toLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._toLabel.Border.TopColor = System.Drawing.Color.Black;
            this._toLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._toLabel.Height = 0.1875F;
            this._toLabel.HyperLink = null;
            this._toLabel.Left = 0.1875F;
            this._toLabel.Name = "_toLabel";
            resources.ApplyResources(this._toLabel, "_toLabel");
            this._toLabel.Top = 0.4375F;
            this._toLabel.Width = 0.6875F;
            // 
            // _periodFrom
            // 
            this._periodFrom.Border.BottomColor = System.Drawing.Color.Black;
            this._periodFrom.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodFrom.Border.LeftColor = System.Drawing.Color.Black;
            this._periodFrom.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodFrom.Border.RightColor = System.Drawing.Color.Black;
            this._periodFrom.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodFrom.Border.TopColor = System.Drawing.Color.Black;
            this._periodFrom.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodFrom.Height = 0.1875F;
            this._periodFrom.Left = 1.625F;
            this._periodFrom.Name = "_periodFrom";
            resources.ApplyResources(this._periodFrom, "_periodFrom");
            this._periodFrom.Text = null;
            this._periodFrom.Top = 0.25F;
            this._periodFrom.Width = 1.5625F;
            // 
            // _periodDuration
            // 
            this._periodDuration.Border.BottomColor = System.Drawing.Color.Black;
            this._periodDuration.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodDuration.Border.LeftColor = System.Drawing.Color.Black;
            this._periodDuration.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodDuration.Border.RightColor = System.Drawing.Color.Black;
            this._periodDuration.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodDuration.Border.TopColor = System.Drawing.Color.Black;
            this._periodDuration.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._periodDuration.Height = 0.1875F;
            this._periodDuration.Left = 1.625F;
            this._periodDuration.Name = "_periodDuration";
            resources.ApplyResources(this._periodDuration, "_periodDuration");
            this._periodDuration.Text = null;
            this._periodDuration.Top = 0.4375F;
            this._periodDuration.Width = 1.5625F;
            // 
            // RecordingInfoSubReport
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; fo" +
                        "nt-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic;" +
                        " ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this._recordingStartTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordingStopTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordedTimeTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._activePeriodLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._periodName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._fromLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._toLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._periodFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._periodDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

		#endregion
	}
}
