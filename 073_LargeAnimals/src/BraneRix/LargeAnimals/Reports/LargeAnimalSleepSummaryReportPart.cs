/*
 * Fills a one-section ActiveReports report part with a sleep summary table. The table has one row
 * per measure and five columns: epoch count, minutes, and three percentage columns, each against a
 * different base duration. The caller assigns Context; the section's Format event then runs
 * detail_Format. That handler reads the workspace and statistics from the context, derives the
 * durations, and writes the formatted strings into the text boxes. InitializeComponent lays every
 * control out at fixed positions and wires that event, so it must run before the report is
 * rendered.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;

namespace BraneRix.LargeAnimals.Reports
{
	/// <summary>
	/// Used as one part inside a larger report through IReportPart; InitializeComponent sets
	/// MasterReport to false, so it is not a stand-alone master report.
	/// </summary>
	public class LargeAnimalSleepSummaryReportPart : DataDynamics.ActiveReports.ActiveReport3, IReportPart
	{
		/// <summary>
		/// After construction _context is still null, so Context must be assigned before the detail
		/// section formats, because detail_Format reads it without a null check.
		/// </summary>
		public LargeAnimalSleepSummaryReportPart()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Always false, so the report engine is never asked to keep this part on the same page as
		/// the part that follows.
		/// </summary>
		public bool KeepWithNext
		{
			get { return false; }
		}

		/// <summary>
		/// Runs each time the detail section formats and rewrites every computed cell from the
		/// current statistics, so reruns reflect the latest data.
		/// </summary>
		private void detail_Format(object sender, EventArgs e)
		{
			// With no workspace or an unloaded one, nothing is written and every box keeps the
			// text its resources gave it.
			if (Context.Workspace != null && Context.Workspace.IsLoaded)
			{
				// A fresh SleepStatistics is built from the context's statistics on each format
				// pass; nothing is cached between passes.
				var stats = new SleepStatistics(_context.Statistics);

				// Each NREM stage asks GetDuration for two sleep flags OR'd into one argument. The
				// NREM total is the plain sum of the three stages, so 30 + 120 + 45 minutes gives
				// 195 minutes.
				TimeSpan totalScoringDuration = stats.TotalScoringDuration,
				         sleepPeriodDuration = stats.PeriodAfterSleepOnsetDuration,
				         totalSleepDuration = stats.SleepDuration,
				         wakeTimeAfterSleepOnsetDuration = stats.WakeTimeAfterSleepOnsetDuration,
				         wakeTimeAfterFinalAwakening = stats.WakeTimeAfterFinalAwakening,
				         N1Duration =
				         	stats.GetDuration(
				         		FullTypes.Sleep.N1
				         		| FullTypes.Sleep.SWS1),
				         N2Duration =
				         	stats.GetDuration(
				         		FullTypes.Sleep.N2
				         		| FullTypes.Sleep.SWS2),
				         N3Duration =
				         	stats.GetDuration(
				         		FullTypes.Sleep.N3
				         		| FullTypes.Sleep.SWS),
				         remDuration =
				         	stats.GetDuration(FullTypes.Sleep.REM),
				         nremTotalDuration = N1Duration + N2Duration + N3Duration;

				// Epoch column: every row converts its duration with the same workspace EpochSize,
				// so changing that size changes every count in this column at once.
				_tbTSTEpochs.Text = ReportFormat.DurationEpochs(totalScoringDuration, _context.Workspace.EpochSize);
				_tbSPEpochs.Text = ReportFormat.DurationEpochs(sleepPeriodDuration, _context.Workspace.EpochSize);
				_tbTotalSleepTimeEpochs.Text = ReportFormat.DurationEpochs(totalSleepDuration,
				                                                                              _context.Workspace.EpochSize);
				_tbWASOEpochs.Text = ReportFormat.DurationEpochs(wakeTimeAfterSleepOnsetDuration,
				                                                                    _context.Workspace.EpochSize);
				_tbWAFAEpochs.Text = ReportFormat.DurationEpochs(wakeTimeAfterFinalAwakening,
				                                                                    _context.Workspace.EpochSize);
				_tbN1Epochs.Text = ReportFormat.DurationEpochs(N1Duration, _context.Workspace.EpochSize);
				_tbN2Epochs.Text = ReportFormat.DurationEpochs(N2Duration, _context.Workspace.EpochSize);
				_tbN3Epochs.Text = ReportFormat.DurationEpochs(N3Duration, _context.Workspace.EpochSize);
				_tbREMEpochs.Text = ReportFormat.DurationEpochs(remDuration, _context.Workspace.EpochSize);
				_tbNREMTotalEpochs.Text = ReportFormat.DurationEpochs(nremTotalDuration,
				                                                                     _context.Workspace.EpochSize);

				// Minutes column: each row formats its duration alone, with no epoch size
				// involved.
				_tbTSTMinutes.Text = ReportFormat.DurationMinutes(totalScoringDuration);
				_tbSPMinutes.Text = ReportFormat.DurationMinutes(sleepPeriodDuration);
				_tbTotalSleepTimeMin.Text = ReportFormat.DurationMinutes(totalSleepDuration);
				_tbWASOMinutes.Text = ReportFormat.DurationMinutes(wakeTimeAfterSleepOnsetDuration);
				_tbWAFAMinutes.Text = ReportFormat.DurationMinutes(wakeTimeAfterFinalAwakening);
				_tbN1Min.Text = ReportFormat.DurationMinutes(N1Duration);
				_tbN2Min.Text = ReportFormat.DurationMinutes(N2Duration);
				_tbN3Min.Text = ReportFormat.DurationMinutes(N3Duration);
				_tbREMMin.Text = ReportFormat.DurationMinutes(remDuration);
				_tbNREMTotalMin.Text = ReportFormat.DurationMinutes(nremTotalDuration);

				// First percentage column: the first argument is the row's duration and the second
				// is the base, here totalScoringDuration for every row. The TST row itself is not
				// written.
				_tbSPPercOfTST.Text = ReportFormat.PercentageOfTime(sleepPeriodDuration, totalScoringDuration);
				_tbTotalSleepTimPerOfTST.Text = ReportFormat.PercentageOfTime(totalSleepDuration, totalScoringDuration);
				_tbWASOPercOfTST.Text = ReportFormat.PercentageOfTime(wakeTimeAfterSleepOnsetDuration, totalScoringDuration);
				_tbWAFAPercOfTST.Text = ReportFormat.PercentageOfTime(wakeTimeAfterFinalAwakening, totalScoringDuration);
				_tbN1PercOfTST.Text = ReportFormat.PercentageOfTime(N1Duration, totalScoringDuration);
				_tbN2PercOfTST.Text = ReportFormat.PercentageOfTime(N2Duration, totalScoringDuration);
				_tbN3PercOfTST.Text = ReportFormat.PercentageOfTime(N3Duration, totalScoringDuration);
				_tbREMPerOfTST.Text = ReportFormat.PercentageOfTime(remDuration, totalScoringDuration);
				_tbNREMTotalPercOfTST.Text = ReportFormat.PercentageOfTime(nremTotalDuration, totalScoringDuration);

				// Second percentage column uses sleepPeriodDuration as its base; its TST and SP
				// rows are not written here.
				_tbTotalSleepTimPerOfSPT.Text = ReportFormat.PercentageOfTime(totalSleepDuration, sleepPeriodDuration);
				_tbWASOPercOfSPT.Text = ReportFormat.PercentageOfTime(wakeTimeAfterSleepOnsetDuration, sleepPeriodDuration);
				_tbWAFAOfSPT.Text = ReportFormat.PercentageOfTime(wakeTimeAfterFinalAwakening, sleepPeriodDuration);
				_tbN1PercOfSPT.Text = ReportFormat.PercentageOfTime(N1Duration, sleepPeriodDuration);
				_tbN2PercOfSPT.Text = ReportFormat.PercentageOfTime(N2Duration, sleepPeriodDuration);
				_tbN3PercOfSPT.Text = ReportFormat.PercentageOfTime(N3Duration, sleepPeriodDuration);
				_tbREMPerOfSPT.Text = ReportFormat.PercentageOfTime(remDuration, sleepPeriodDuration);
				_tbNREMTotalPercOfSPT.Text = ReportFormat.PercentageOfTime(nremTotalDuration, sleepPeriodDuration);

				// Third percentage column uses totalSleepDuration as its base and is written only
				// for the N1, N2, N3, REM and NREM total rows.
				_tbN1PercOfTSTD.Text = ReportFormat.PercentageOfTime(N1Duration, totalSleepDuration);
				_tbN2PercOfTSTD.Text = ReportFormat.PercentageOfTime(N2Duration, totalSleepDuration);
				_tbN3PercOfTSTD.Text = ReportFormat.PercentageOfTime(N3Duration, totalSleepDuration);
				_tbREMPerOfTSTD.Text = ReportFormat.PercentageOfTime(remDuration, totalSleepDuration);
				_tbNREMTotalPercOfTSTD.Text = ReportFormat.PercentageOfTime(nremTotalDuration, totalSleepDuration);
			}
		}

		#region Designer
		
		/// <summary>
		/// The report context holds the workspace and statistics that detail_Format reads; setting
		/// it has no other effect until the section formats.
		/// </summary>
		public IReportContext Context
		{
			get { return _context; }
			set { _context = value; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer container only on an explicit dispose, then lets the base
			// report release its own resources.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region ActiveReport Designer generated code
		private System.ComponentModel.IContainer components;
		private DataDynamics.ActiveReports.Detail detail;
		private DataDynamics.ActiveReports.Field _fldTimeInRoom;
		private DataDynamics.ActiveReports.Field _fldTimeInBed;
		private DataDynamics.ActiveReports.Label label1;
		private DataDynamics.ActiveReports.Label label2;
		private DataDynamics.ActiveReports.Label label3;
		private DataDynamics.ActiveReports.Label label4;
		private DataDynamics.ActiveReports.Label label5;
		private DataDynamics.ActiveReports.Label label6;
		private DataDynamics.ActiveReports.Label label7;
		private DataDynamics.ActiveReports.Label label8;
		private DataDynamics.ActiveReports.Label label9;
		private DataDynamics.ActiveReports.Label label10;
		private DataDynamics.ActiveReports.Label label11;
		private DataDynamics.ActiveReports.Label label12;
		private DataDynamics.ActiveReports.Label label13;
		private DataDynamics.ActiveReports.Label label14;
		private DataDynamics.ActiveReports.Label label15;
		private DataDynamics.ActiveReports.Line line1;
		private DataDynamics.ActiveReports.Line line2;
		private DataDynamics.ActiveReports.TextBox _tbTSTEpochs;
		private DataDynamics.ActiveReports.Line line3;
		private DataDynamics.ActiveReports.TextBox _tbSPEpochs;
		private DataDynamics.ActiveReports.TextBox _tbTotalSleepTimeEpochs;
		private DataDynamics.ActiveReports.TextBox _tbWASOEpochs;
		private DataDynamics.ActiveReports.TextBox _tbWAFAEpochs;
		private DataDynamics.ActiveReports.TextBox _tbN1Epochs;
		private DataDynamics.ActiveReports.TextBox _tbN2Epochs;
		private DataDynamics.ActiveReports.TextBox _tbN3Epochs;
		private DataDynamics.ActiveReports.TextBox _tbREMEpochs;
		private DataDynamics.ActiveReports.TextBox _tbNREMTotalEpochs;
		private DataDynamics.ActiveReports.TextBox _tbTSTMinutes;
		private DataDynamics.ActiveReports.TextBox _tbSPMinutes;
		private DataDynamics.ActiveReports.TextBox _tbTotalSleepTimeMin;
		private DataDynamics.ActiveReports.TextBox _tbWASOMinutes;
		private DataDynamics.ActiveReports.TextBox _tbWAFAMinutes;
		private DataDynamics.ActiveReports.TextBox _tbN1Min;
		private DataDynamics.ActiveReports.TextBox _tbN2Min;
		private DataDynamics.ActiveReports.TextBox _tbN3Min;
		private DataDynamics.ActiveReports.TextBox _tbREMMin;
		private DataDynamics.ActiveReports.TextBox _tbNREMTotalMin;
		private DataDynamics.ActiveReports.TextBox _tbTSTPercOfTST;
		private DataDynamics.ActiveReports.TextBox _tbSPPercOfTST;
		private DataDynamics.ActiveReports.TextBox _tbTotalSleepTimPerOfTST;
		private DataDynamics.ActiveReports.TextBox _tbWASOPercOfTST;
		private DataDynamics.ActiveReports.TextBox _tbWAFAPercOfTST;
		private DataDynamics.ActiveReports.TextBox _tbN1PercOfTST;
		private DataDynamics.ActiveReports.TextBox _tbN2PercOfTST;
		private DataDynamics.ActiveReports.TextBox _tbN3PercOfTST;
		private DataDynamics.ActiveReports.TextBox _tbREMPerOfTST;
		private DataDynamics.ActiveReports.TextBox _tbNREMTotalPercOfTST;
		private DataDynamics.ActiveReports.TextBox _tbTSTPercOfSPT;
		private DataDynamics.ActiveReports.TextBox _tbSPPercOfSPT;
		private DataDynamics.ActiveReports.TextBox _tbTotalSleepTimPerOfSPT;
		private DataDynamics.ActiveReports.TextBox _tbWASOPercOfSPT;
		private DataDynamics.ActiveReports.TextBox _tbWAFAOfSPT;
		private DataDynamics.ActiveReports.TextBox _tbN1PercOfSPT;
		private DataDynamics.ActiveReports.TextBox _tbN2PercOfSPT;
		private DataDynamics.ActiveReports.TextBox _tbN3PercOfSPT;
		private DataDynamics.ActiveReports.TextBox _tbREMPerOfSPT;
		private DataDynamics.ActiveReports.TextBox _tbNREMTotalPercOfSPT;
		private DataDynamics.ActiveReports.TextBox _tbTSTPercOfTSTD;
		private DataDynamics.ActiveReports.TextBox _tbSPPercOfTSTD;
		private DataDynamics.ActiveReports.TextBox _tbTotalSleepTimePercOfTSTD;
		private DataDynamics.ActiveReports.TextBox _tbWASOPercOfTSTD;
		private DataDynamics.ActiveReports.TextBox _tbWAFAPercOfTSTD;
		private DataDynamics.ActiveReports.TextBox _tbN1PercOfTSTD;
		private DataDynamics.ActiveReports.TextBox _tbN2PercOfTSTD;
		private DataDynamics.ActiveReports.TextBox _tbN3PercOfTSTD;
		private DataDynamics.ActiveReports.TextBox _tbREMPerOfTSTD;
		private DataDynamics.ActiveReports.TextBox _tbNREMTotalPercOfTSTD;

		#region ActiveReports Designer generated code
		/// <summary>
		/// Backing store for Context; detail_Format reads it both through the property and
		/// directly.
		/// </summary>
		private IReportContext _context;
		#endregion

		#endregion

		#region ActiveReport Designer generated code

		/// <summary>
		/// Creates every control and brackets their setup with BeginInit/EndInit. It sets sizes in
		/// inches and loads each control's text from resources by name. Rows sit 0.1875 apart
		/// starting at Top 0.25, so the tenth row is at 0.25 + 9 × 0.1875 = 1.9375. Columns start
		/// at Left 2.5625, 3.4375, 4.3125, 5 and 5.6875, and the last one ends at 6.375, where the
		/// horizontal rules end. It also hooks detail.Format to detail_Format, keeps the section
		/// together on one page, and adds the style sheet rules.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LargeAnimalSleepSummaryReportPart));
			this.label1 = new DataDynamics.ActiveReports.Label();
			this.label2 = new DataDynamics.ActiveReports.Label();
			this.label3 = new DataDynamics.ActiveReports.Label();
			this.label4 = new DataDynamics.ActiveReports.Label();
			this.label5 = new DataDynamics.ActiveReports.Label();
			this.label6 = new DataDynamics.ActiveReports.Label();
			this.label7 = new DataDynamics.ActiveReports.Label();
			this.label8 = new DataDynamics.ActiveReports.Label();
			this.label9 = new DataDynamics.ActiveReports.Label();
			this.label10 = new DataDynamics.ActiveReports.Label();
			this.label11 = new DataDynamics.ActiveReports.Label();
			this.label12 = new DataDynamics.ActiveReports.Label();
			this.label13 = new DataDynamics.ActiveReports.Label();
			this.label14 = new DataDynamics.ActiveReports.Label();
			this.label15 = new DataDynamics.ActiveReports.Label();
			this._tbTSTEpochs = new DataDynamics.ActiveReports.TextBox();
			this._tbSPEpochs = new DataDynamics.ActiveReports.TextBox();
			this._tbTotalSleepTimeEpochs = new DataDynamics.ActiveReports.TextBox();
			this._tbWASOEpochs = new DataDynamics.ActiveReports.TextBox();
			this._tbWAFAEpochs = new DataDynamics.ActiveReports.TextBox();
			this._tbN1Epochs = new DataDynamics.ActiveReports.TextBox();
			this._tbN2Epochs = new DataDynamics.ActiveReports.TextBox();
			this._tbN3Epochs = new DataDynamics.ActiveReports.TextBox();
			this._tbREMEpochs = new DataDynamics.ActiveReports.TextBox();
			this._tbNREMTotalEpochs = new DataDynamics.ActiveReports.TextBox();
			this._tbTSTMinutes = new DataDynamics.ActiveReports.TextBox();
			this._tbSPMinutes = new DataDynamics.ActiveReports.TextBox();
			this._tbTotalSleepTimeMin = new DataDynamics.ActiveReports.TextBox();
			this._tbWASOMinutes = new DataDynamics.ActiveReports.TextBox();
			this._tbWAFAMinutes = new DataDynamics.ActiveReports.TextBox();
			this._tbN1Min = new DataDynamics.ActiveReports.TextBox();
			this._tbN2Min = new DataDynamics.ActiveReports.TextBox();
			this._tbN3Min = new DataDynamics.ActiveReports.TextBox();
			this._tbREMMin = new DataDynamics.ActiveReports.TextBox();
			this._tbNREMTotalMin = new DataDynamics.ActiveReports.TextBox();
			this._tbTSTPercOfTST = new DataDynamics.ActiveReports.TextBox();
			this.detail = new DataDynamics.ActiveReports.Detail();
			this.line1 = new DataDynamics.ActiveReports.Line();
			this.line2 = new DataDynamics.ActiveReports.Line();
			this.line3 = new DataDynamics.ActiveReports.Line();
			this._fldTimeInRoom = new DataDynamics.ActiveReports.Field();
			this._fldTimeInBed = new DataDynamics.ActiveReports.Field();
			this._tbSPPercOfTST = new DataDynamics.ActiveReports.TextBox();
			this._tbTotalSleepTimPerOfTST = new DataDynamics.ActiveReports.TextBox();
			this._tbWASOPercOfTST = new DataDynamics.ActiveReports.TextBox();
			this._tbWAFAPercOfTST = new DataDynamics.ActiveReports.TextBox();
			this._tbN1PercOfTST = new DataDynamics.ActiveReports.TextBox();
			this._tbN2PercOfTST = new DataDynamics.ActiveReports.TextBox();
			this._tbN3PercOfTST = new DataDynamics.ActiveReports.TextBox();
			this._tbREMPerOfTST = new DataDynamics.ActiveReports.TextBox();
			this._tbNREMTotalPercOfTST = new DataDynamics.ActiveReports.TextBox();
			this._tbTSTPercOfSPT = new DataDynamics.ActiveReports.TextBox();
			this._tbSPPercOfSPT = new DataDynamics.ActiveReports.TextBox();
			this._tbTotalSleepTimPerOfSPT = new DataDynamics.ActiveReports.TextBox();
			this._tbWASOPercOfSPT = new DataDynamics.ActiveReports.TextBox();
			this._tbWAFAOfSPT = new DataDynamics.ActiveReports.TextBox();
			this._tbN1PercOfSPT = new DataDynamics.ActiveReports.TextBox();
			this._tbN2PercOfSPT = new DataDynamics.ActiveReports.TextBox();
			this._tbN3PercOfSPT = new DataDynamics.ActiveReports.TextBox();
			this._tbREMPerOfSPT = new DataDynamics.ActiveReports.TextBox();
			this._tbNREMTotalPercOfSPT = new DataDynamics.ActiveReports.TextBox();
			this._tbTSTPercOfTSTD = new DataDynamics.ActiveReports.TextBox();
			this._tbSPPercOfTSTD = new DataDynamics.ActiveReports.TextBox();
			this._tbTotalSleepTimePercOfTSTD = new DataDynamics.ActiveReports.TextBox();
			this._tbWASOPercOfTSTD = new DataDynamics.ActiveReports.TextBox();
			this._tbWAFAPercOfTSTD = new DataDynamics.ActiveReports.TextBox();
			this._tbN1PercOfTSTD = new DataDynamics.ActiveReports.TextBox();
			this._tbN2PercOfTSTD = new DataDynamics.ActiveReports.TextBox();
			this._tbN3PercOfTSTD = new DataDynamics.ActiveReports.TextBox();
			this._tbREMPerOfTSTD = new DataDynamics.ActiveReports.TextBox();
			this._tbNREMTotalPercOfTSTD = new DataDynamics.ActiveReports.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTSTEpochs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbSPEpochs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTotalSleepTimeEpochs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWASOEpochs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWAFAEpochs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN1Epochs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN2Epochs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN3Epochs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbREMEpochs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbNREMTotalEpochs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTSTMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbSPMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTotalSleepTimeMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWASOMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWAFAMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN1Min)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN2Min)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN3Min)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbREMMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbNREMTotalMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTSTPercOfTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbSPPercOfTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTotalSleepTimPerOfTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWASOPercOfTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWAFAPercOfTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN1PercOfTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN2PercOfTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN3PercOfTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbREMPerOfTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbNREMTotalPercOfTST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTSTPercOfSPT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbSPPercOfSPT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTotalSleepTimPerOfSPT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWASOPercOfSPT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWAFAOfSPT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN1PercOfSPT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN2PercOfSPT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN3PercOfSPT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbREMPerOfSPT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbNREMTotalPercOfSPT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTSTPercOfTSTD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbSPPercOfTSTD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTotalSleepTimePercOfTSTD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWASOPercOfTSTD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWAFAPercOfTSTD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN1PercOfTSTD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN2PercOfTSTD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN3PercOfTSTD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbREMPerOfTSTD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._tbNREMTotalPercOfTSTD)).BeginInit();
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
			this.label1.Left = 0.25F;
			this.label1.MultiLine = false;
			this.label1.Name = "label1";
			resources.ApplyResources(this.label1, "label1");
			this.label1.Top = 0.25F;
			this.label1.Width = 2.3125F;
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
			this.label2.Left = 0.25F;
			this.label2.MultiLine = false;
			this.label2.Name = "label2";
			resources.ApplyResources(this.label2, "label2");
			this.label2.Top = 0.4375F;
			this.label2.Width = 2.3125F;
			// 
			// label3
			// 
			this.label3.Border.BottomColor = System.Drawing.Color.Black;
			this.label3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Border.LeftColor = System.Drawing.Color.Black;
			this.label3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Border.RightColor = System.Drawing.Color.Black;
			this.label3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Border.TopColor = System.Drawing.Color.Black;
			this.label3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Height = 0.1875F;
			this.label3.HyperLink = null;
			this.label3.Left = 0.25F;
			this.label3.MultiLine = false;
			this.label3.Name = "label3";
			resources.ApplyResources(this.label3, "label3");
			this.label3.Top = 0.625F;
			this.label3.Width = 2.3125F;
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
			this.label4.Left = 0.25F;
			this.label4.MultiLine = false;
			this.label4.Name = "label4";
			resources.ApplyResources(this.label4, "label4");
			this.label4.Top = 0.8125F;
			this.label4.Width = 2.3125F;
			// 
			// label5
			// 
			this.label5.Border.BottomColor = System.Drawing.Color.Black;
			this.label5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Border.LeftColor = System.Drawing.Color.Black;
			this.label5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Border.RightColor = System.Drawing.Color.Black;
			this.label5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Border.TopColor = System.Drawing.Color.Black;
			this.label5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Height = 0.1875F;
			this.label5.HyperLink = null;
			this.label5.Left = 0.25F;
			this.label5.MultiLine = false;
			this.label5.Name = "label5";
			resources.ApplyResources(this.label5, "label5");
			this.label5.Top = 1F;
			this.label5.Width = 2.3125F;
			// 
			// label6
			// 
			this.label6.Border.BottomColor = System.Drawing.Color.Black;
			this.label6.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Border.LeftColor = System.Drawing.Color.Black;
			this.label6.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Border.RightColor = System.Drawing.Color.Black;
			this.label6.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Border.TopColor = System.Drawing.Color.Black;
			this.label6.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Height = 0.1875F;
			this.label6.HyperLink = null;
			this.label6.Left = 0.25F;
			this.label6.MultiLine = false;
			this.label6.Name = "label6";
			resources.ApplyResources(this.label6, "label6");
			this.label6.Top = 1.1875F;
			this.label6.Width = 2.3125F;
			// 
			// label7
			// 
			this.label7.Border.BottomColor = System.Drawing.Color.Black;
			this.label7.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label7.Border.LeftColor = System.Drawing.Color.Black;
			this.label7.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label7.Border.RightColor = System.Drawing.Color.Black;
			this.label7.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label7.Border.TopColor = System.Drawing.Color.Black;
			this.label7.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label7.Height = 0.1875F;
			this.label7.HyperLink = null;
			this.label7.Left = 0.25F;
			this.label7.MultiLine = false;
			this.label7.Name = "label7";
			resources.ApplyResources(this.label7, "label7");
			this.label7.Top = 1.375F;
			this.label7.Width = 2.3125F;
			// 
			// label8
			// 
			this.label8.Border.BottomColor = System.Drawing.Color.Black;
			this.label8.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label8.Border.LeftColor = System.Drawing.Color.Black;
			this.label8.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label8.Border.RightColor = System.Drawing.Color.Black;
			this.label8.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label8.Border.TopColor = System.Drawing.Color.Black;
			this.label8.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label8.Height = 0.1875F;
			this.label8.HyperLink = null;
			this.label8.Left = 0.25F;
			this.label8.MultiLine = false;
			this.label8.Name = "label8";
			resources.ApplyResources(this.label8, "label8");
			this.label8.Top = 1.5625F;
			this.label8.Width = 2.3125F;
			// 
			// label9
			// 
			this.label9.Border.BottomColor = System.Drawing.Color.Black;
			this.label9.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label9.Border.LeftColor = System.Drawing.Color.Black;
			this.label9.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label9.Border.RightColor = System.Drawing.Color.Black;
			this.label9.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label9.Border.TopColor = System.Drawing.Color.Black;
			this.label9.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label9.Height = 0.1875F;
			this.label9.HyperLink = null;
			this.label9.Left = 0.25F;
			this.label9.MultiLine = false;
			this.label9.Name = "label9";
			resources.ApplyResources(this.label9, "label9");
			this.label9.Top = 1.75F;
			this.label9.Width = 2.3125F;
			// 
			// label10
			// 
			this.label10.Border.BottomColor = System.Drawing.Color.Black;
			this.label10.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label10.Border.LeftColor = System.Drawing.Color.Black;
			this.label10.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label10.Border.RightColor = System.Drawing.Color.Black;
			this.label10.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label10.Border.TopColor = System.Drawing.Color.Black;
			this.label10.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label10.Height = 0.1875F;
			this.label10.HyperLink = null;
			this.label10.Left = 0.25F;
			this.label10.MultiLine = false;
			this.label10.Name = "label10";
			resources.ApplyResources(this.label10, "label10");
			this.label10.Top = 1.9375F;
			this.label10.Width = 2.3125F;
			// 
			// label11
			// 
			this.label11.Border.BottomColor = System.Drawing.Color.Black;
			this.label11.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label11.Border.LeftColor = System.Drawing.Color.Black;
			this.label11.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label11.Border.RightColor = System.Drawing.Color.Black;
			this.label11.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label11.Border.TopColor = System.Drawing.Color.Black;
			this.label11.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label11.Height = 0.1875F;
			this.label11.HyperLink = null;
			this.label11.Left = 2.5625F;
			this.label11.MultiLine = false;
			this.label11.Name = "label11";
			resources.ApplyResources(this.label11, "label11");
			this.label11.Top = 0.0625F;
			this.label11.Width = 0.875F;
			// 
			// label12
			// 
			this.label12.Border.BottomColor = System.Drawing.Color.Black;
			this.label12.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label12.Border.LeftColor = System.Drawing.Color.Black;
			this.label12.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label12.Border.RightColor = System.Drawing.Color.Black;
			this.label12.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label12.Border.TopColor = System.Drawing.Color.Black;
			this.label12.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label12.Height = 0.1875F;
			this.label12.HyperLink = null;
			this.label12.Left = 3.4375F;
			this.label12.MultiLine = false;
			this.label12.Name = "label12";
			resources.ApplyResources(this.label12, "label12");
			this.label12.Top = 0.0625F;
			this.label12.Width = 0.875F;
			// 
			// label13
			// 
			this.label13.Border.BottomColor = System.Drawing.Color.Black;
			this.label13.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label13.Border.LeftColor = System.Drawing.Color.Black;
			this.label13.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label13.Border.RightColor = System.Drawing.Color.Black;
			this.label13.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label13.Border.TopColor = System.Drawing.Color.Black;
			this.label13.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label13.Height = 0.1875F;
			this.label13.HyperLink = null;
			this.label13.Left = 4.3125F;
			this.label13.MultiLine = false;
			this.label13.Name = "label13";
			resources.ApplyResources(this.label13, "label13");
			this.label13.Top = 0.0625F;
			this.label13.Width = 0.6875F;
			// 
			// label14
			// 
			this.label14.Border.BottomColor = System.Drawing.Color.Black;
			this.label14.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label14.Border.LeftColor = System.Drawing.Color.Black;
			this.label14.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label14.Border.RightColor = System.Drawing.Color.Black;
			this.label14.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label14.Border.TopColor = System.Drawing.Color.Black;
			this.label14.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label14.Height = 0.1875F;
			this.label14.HyperLink = null;
			this.label14.Left = 5F;
			this.label14.MultiLine = false;
			this.label14.Name = "label14";
			resources.ApplyResources(this.label14, "label14");
			this.label14.Top = 0.0625F;
			this.label14.Width = 0.6875F;
			// 
			// label15
			// 
			this.label15.Border.BottomColor = System.Drawing.Color.Black;
			this.label15.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label15.Border.LeftColor = System.Drawing.Color.Black;
			this.label15.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label15.Border.RightColor = System.Drawing.Color.Black;
			this.label15.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label15.Border.TopColor = System.Drawing.Color.Black;
			this.label15.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label15.Height = 0.1875F;
			this.label15.HyperLink = null;
			this.label15.Left = 5.6875F;
			this.label15.MultiLine = false;
			this.label15.Name = "label15";
			resources.ApplyResources(this.label15, "label15");
			this.label15.Top = 0.0625F;
			this.label15.Width = 0.6875F;
			// 
			// _tbTSTEpochs
			// 
			this._tbTSTEpochs.Border.BottomColor = System.Drawing.Color.Black;
			this._tbTSTEpochs.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTEpochs.Border.LeftColor = System.Drawing.Color.Black;
			this._tbTSTEpochs.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTEpochs.Border.RightColor = System.Drawing.Color.Black;
			this._tbTSTEpochs.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTEpochs.Border.TopColor = System.Drawing.Color.Black;
			this._tbTSTEpochs.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTEpochs.Height = 0.1875F;
			this._tbTSTEpochs.Left = 2.5625F;
			this._tbTSTEpochs.Name = "_tbTSTEpochs";
			resources.ApplyResources(this._tbTSTEpochs, "_tbTSTEpochs");
			this._tbTSTEpochs.Top = 0.25F;
			this._tbTSTEpochs.Width = 0.875F;
			// 
			// _tbSPEpochs
			// 
			this._tbSPEpochs.Border.BottomColor = System.Drawing.Color.Black;
			this._tbSPEpochs.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPEpochs.Border.LeftColor = System.Drawing.Color.Black;
			this._tbSPEpochs.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPEpochs.Border.RightColor = System.Drawing.Color.Black;
			this._tbSPEpochs.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPEpochs.Border.TopColor = System.Drawing.Color.Black;
			this._tbSPEpochs.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPEpochs.Height = 0.1875F;
			this._tbSPEpochs.Left = 2.5625F;
			this._tbSPEpochs.Name = "_tbSPEpochs";
			resources.ApplyResources(this._tbSPEpochs, "_tbSPEpochs");
			this._tbSPEpochs.Top = 0.4375F;
			this._tbSPEpochs.Width = 0.875F;
			// 
			// _tbTotalSleepTimeEpochs
			// 
			this._tbTotalSleepTimeEpochs.Border.BottomColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimeEpochs.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimeEpochs.Border.LeftColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimeEpochs.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimeEpochs.Border.RightColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimeEpochs.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimeEpochs.Border.TopColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimeEpochs.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimeEpochs.Height = 0.1875F;
			this._tbTotalSleepTimeEpochs.Left = 2.5625F;
			this._tbTotalSleepTimeEpochs.Name = "_tbTotalSleepTimeEpochs";
			resources.ApplyResources(this._tbTotalSleepTimeEpochs, "_tbTotalSleepTimeEpochs");
			this._tbTotalSleepTimeEpochs.Top = 0.625F;
			this._tbTotalSleepTimeEpochs.Width = 0.875F;
			// 
			// _tbWASOEpochs
			// 
			this._tbWASOEpochs.Border.BottomColor = System.Drawing.Color.Black;
			this._tbWASOEpochs.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOEpochs.Border.LeftColor = System.Drawing.Color.Black;
			this._tbWASOEpochs.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOEpochs.Border.RightColor = System.Drawing.Color.Black;
			this._tbWASOEpochs.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOEpochs.Border.TopColor = System.Drawing.Color.Black;
			this._tbWASOEpochs.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOEpochs.Height = 0.1875F;
			this._tbWASOEpochs.Left = 2.5625F;
			this._tbWASOEpochs.Name = "_tbWASOEpochs";
			resources.ApplyResources(this._tbWASOEpochs, "_tbWASOEpochs");
			this._tbWASOEpochs.Top = 0.8125F;
			this._tbWASOEpochs.Width = 0.875F;
			// 
			// _tbWAFAEpochs
			// 
			this._tbWAFAEpochs.Border.BottomColor = System.Drawing.Color.Black;
			this._tbWAFAEpochs.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAEpochs.Border.LeftColor = System.Drawing.Color.Black;
			this._tbWAFAEpochs.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAEpochs.Border.RightColor = System.Drawing.Color.Black;
			this._tbWAFAEpochs.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAEpochs.Border.TopColor = System.Drawing.Color.Black;
			this._tbWAFAEpochs.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAEpochs.Height = 0.1875F;
			this._tbWAFAEpochs.Left = 2.5625F;
			this._tbWAFAEpochs.Name = "_tbWAFAEpochs";
			resources.ApplyResources(this._tbWAFAEpochs, "_tbWAFAEpochs");
			this._tbWAFAEpochs.Top = 1F;
			this._tbWAFAEpochs.Width = 0.875F;
			// 
			// _tbN1Epochs
			// 
			this._tbN1Epochs.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN1Epochs.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1Epochs.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN1Epochs.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1Epochs.Border.RightColor = System.Drawing.Color.Black;
			this._tbN1Epochs.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1Epochs.Border.TopColor = System.Drawing.Color.Black;
			this._tbN1Epochs.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1Epochs.Height = 0.1875F;
			this._tbN1Epochs.Left = 2.5625F;
			this._tbN1Epochs.Name = "_tbN1Epochs";
			resources.ApplyResources(this._tbN1Epochs, "_tbN1Epochs");
			this._tbN1Epochs.Top = 1.1875F;
			this._tbN1Epochs.Width = 0.875F;
			// 
			// _tbN2Epochs
			// 
			this._tbN2Epochs.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN2Epochs.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2Epochs.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN2Epochs.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2Epochs.Border.RightColor = System.Drawing.Color.Black;
			this._tbN2Epochs.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2Epochs.Border.TopColor = System.Drawing.Color.Black;
			this._tbN2Epochs.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2Epochs.Height = 0.1875F;
			this._tbN2Epochs.Left = 2.5625F;
			this._tbN2Epochs.Name = "_tbN2Epochs";
			resources.ApplyResources(this._tbN2Epochs, "_tbN2Epochs");
			this._tbN2Epochs.Top = 1.375F;
			this._tbN2Epochs.Width = 0.875F;
			// 
			// _tbN3Epochs
			// 
			this._tbN3Epochs.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN3Epochs.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3Epochs.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN3Epochs.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3Epochs.Border.RightColor = System.Drawing.Color.Black;
			this._tbN3Epochs.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3Epochs.Border.TopColor = System.Drawing.Color.Black;
			this._tbN3Epochs.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3Epochs.Height = 0.1875F;
			this._tbN3Epochs.Left = 2.5625F;
			this._tbN3Epochs.Name = "_tbN3Epochs";
			resources.ApplyResources(this._tbN3Epochs, "_tbN3Epochs");
			this._tbN3Epochs.Top = 1.5625F;
			this._tbN3Epochs.Width = 0.875F;
			// 
			// _tbREMEpochs
			// 
			this._tbREMEpochs.Border.BottomColor = System.Drawing.Color.Black;
			this._tbREMEpochs.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMEpochs.Border.LeftColor = System.Drawing.Color.Black;
			this._tbREMEpochs.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMEpochs.Border.RightColor = System.Drawing.Color.Black;
			this._tbREMEpochs.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMEpochs.Border.TopColor = System.Drawing.Color.Black;
			this._tbREMEpochs.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMEpochs.Height = 0.1875F;
			this._tbREMEpochs.Left = 2.5625F;
			this._tbREMEpochs.Name = "_tbREMEpochs";
			resources.ApplyResources(this._tbREMEpochs, "_tbREMEpochs");
			this._tbREMEpochs.Top = 1.75F;
			this._tbREMEpochs.Width = 0.875F;
			// 
			// _tbNREMTotalEpochs
			// 
			this._tbNREMTotalEpochs.Border.BottomColor = System.Drawing.Color.Black;
			this._tbNREMTotalEpochs.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalEpochs.Border.LeftColor = System.Drawing.Color.Black;
			this._tbNREMTotalEpochs.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalEpochs.Border.RightColor = System.Drawing.Color.Black;
			this._tbNREMTotalEpochs.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalEpochs.Border.TopColor = System.Drawing.Color.Black;
			this._tbNREMTotalEpochs.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalEpochs.Height = 0.1875F;
			this._tbNREMTotalEpochs.Left = 2.5625F;
			this._tbNREMTotalEpochs.Name = "_tbNREMEpochs";
			resources.ApplyResources(this._tbNREMTotalEpochs, "_tbNREMEpochs");
			this._tbNREMTotalEpochs.Top = 1.9375F;
			this._tbNREMTotalEpochs.Width = 0.875F;
			// 
			// _tbTSTMinutes
			// 
			this._tbTSTMinutes.Border.BottomColor = System.Drawing.Color.Black;
			this._tbTSTMinutes.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTMinutes.Border.LeftColor = System.Drawing.Color.Black;
			this._tbTSTMinutes.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTMinutes.Border.RightColor = System.Drawing.Color.Black;
			this._tbTSTMinutes.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTMinutes.Border.TopColor = System.Drawing.Color.Black;
			this._tbTSTMinutes.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTMinutes.Height = 0.1875F;
			this._tbTSTMinutes.Left = 3.4375F;
			this._tbTSTMinutes.Name = "_tbTSTMinutes";
			resources.ApplyResources(this._tbTSTMinutes, "_tbTSTMinutes");
			this._tbTSTMinutes.Top = 0.25F;
			this._tbTSTMinutes.Width = 0.875F;
			// 
			// _tbSPMinutes
			// 
			this._tbSPMinutes.Border.BottomColor = System.Drawing.Color.Black;
			this._tbSPMinutes.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPMinutes.Border.LeftColor = System.Drawing.Color.Black;
			this._tbSPMinutes.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPMinutes.Border.RightColor = System.Drawing.Color.Black;
			this._tbSPMinutes.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPMinutes.Border.TopColor = System.Drawing.Color.Black;
			this._tbSPMinutes.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPMinutes.Height = 0.1875F;
			this._tbSPMinutes.Left = 3.4375F;
			this._tbSPMinutes.Name = "_tbSPMinutes";
			resources.ApplyResources(this._tbSPMinutes, "_tbSPMinutes");
			this._tbSPMinutes.Top = 0.4375F;
			this._tbSPMinutes.Width = 0.875F;
			// 
			// _tbTotalSleepTimeMin
			// 
			this._tbTotalSleepTimeMin.Border.BottomColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimeMin.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimeMin.Border.LeftColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimeMin.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimeMin.Border.RightColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimeMin.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimeMin.Border.TopColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimeMin.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimeMin.Height = 0.1875F;
			this._tbTotalSleepTimeMin.Left = 3.4375F;
			this._tbTotalSleepTimeMin.Name = "_tbTotalSleepTimeMin";
			resources.ApplyResources(this._tbTotalSleepTimeMin, "_tbTotalSleepTimeMin");
			this._tbTotalSleepTimeMin.Top = 0.625F;
			this._tbTotalSleepTimeMin.Width = 0.875F;
			// 
			// _tbWASOMinutes
			// 
			this._tbWASOMinutes.Border.BottomColor = System.Drawing.Color.Black;
			this._tbWASOMinutes.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOMinutes.Border.LeftColor = System.Drawing.Color.Black;
			this._tbWASOMinutes.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOMinutes.Border.RightColor = System.Drawing.Color.Black;
			this._tbWASOMinutes.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOMinutes.Border.TopColor = System.Drawing.Color.Black;
			this._tbWASOMinutes.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOMinutes.Height = 0.1875F;
			this._tbWASOMinutes.Left = 3.4375F;
			this._tbWASOMinutes.Name = "_tbWASOMinutes";
			resources.ApplyResources(this._tbWASOMinutes, "_tbWASOMinutes");
			this._tbWASOMinutes.Top = 0.8125F;
			this._tbWASOMinutes.Width = 0.875F;
			// 
			// _tbWAFAMinutes
			// 
			this._tbWAFAMinutes.Border.BottomColor = System.Drawing.Color.Black;
			this._tbWAFAMinutes.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAMinutes.Border.LeftColor = System.Drawing.Color.Black;
			this._tbWAFAMinutes.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAMinutes.Border.RightColor = System.Drawing.Color.Black;
			this._tbWAFAMinutes.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAMinutes.Border.TopColor = System.Drawing.Color.Black;
			this._tbWAFAMinutes.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAMinutes.Height = 0.1875F;
			this._tbWAFAMinutes.Left = 3.4375F;
			this._tbWAFAMinutes.Name = "_tbWAFAMinutes";
			resources.ApplyResources(this._tbWAFAMinutes, "_tbWAFAMinutes");
			this._tbWAFAMinutes.Top = 1F;
			this._tbWAFAMinutes.Width = 0.875F;
			// 
			// _tbN1Min
			// 
			this._tbN1Min.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN1Min.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1Min.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN1Min.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1Min.Border.RightColor = System.Drawing.Color.Black;
			this._tbN1Min.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1Min.Border.TopColor = System.Drawing.Color.Black;
			this._tbN1Min.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1Min.Height = 0.1875F;
			this._tbN1Min.Left = 3.4375F;
			this._tbN1Min.Name = "_tbN1Min";
			resources.ApplyResources(this._tbN1Min, "_tbN1Min");
			this._tbN1Min.Top = 1.1875F;
			this._tbN1Min.Width = 0.875F;
			// 
			// _tbN2Min
			// 
			this._tbN2Min.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN2Min.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2Min.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN2Min.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2Min.Border.RightColor = System.Drawing.Color.Black;
			this._tbN2Min.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2Min.Border.TopColor = System.Drawing.Color.Black;
			this._tbN2Min.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2Min.Height = 0.1875F;
			this._tbN2Min.Left = 3.4375F;
			this._tbN2Min.Name = "_tbN2Min";
			resources.ApplyResources(this._tbN2Min, "_tbN2Min");
			this._tbN2Min.Top = 1.375F;
			this._tbN2Min.Width = 0.875F;
			// 
			// _tbN3Min
			// 
			this._tbN3Min.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN3Min.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3Min.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN3Min.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3Min.Border.RightColor = System.Drawing.Color.Black;
			this._tbN3Min.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3Min.Border.TopColor = System.Drawing.Color.Black;
			this._tbN3Min.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3Min.Height = 0.1875F;
			this._tbN3Min.Left = 3.4375F;
			this._tbN3Min.Name = "_tbN3Min";
			resources.ApplyResources(this._tbN3Min, "_tbN3Min");
			this._tbN3Min.Top = 1.5625F;
			this._tbN3Min.Width = 0.875F;
			// 
			// _tbREMMin
			// 
			this._tbREMMin.Border.BottomColor = System.Drawing.Color.Black;
			this._tbREMMin.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMMin.Border.LeftColor = System.Drawing.Color.Black;
			this._tbREMMin.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMMin.Border.RightColor = System.Drawing.Color.Black;
			this._tbREMMin.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMMin.Border.TopColor = System.Drawing.Color.Black;
			this._tbREMMin.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMMin.Height = 0.1875F;
			this._tbREMMin.Left = 3.4375F;
			this._tbREMMin.Name = "_tbREMMin";
			resources.ApplyResources(this._tbREMMin, "_tbREMMin");
			this._tbREMMin.Top = 1.75F;
			this._tbREMMin.Width = 0.875F;
			// 
			// _tbNREMTotalMin
			// 
			this._tbNREMTotalMin.Border.BottomColor = System.Drawing.Color.Black;
			this._tbNREMTotalMin.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalMin.Border.LeftColor = System.Drawing.Color.Black;
			this._tbNREMTotalMin.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalMin.Border.RightColor = System.Drawing.Color.Black;
			this._tbNREMTotalMin.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalMin.Border.TopColor = System.Drawing.Color.Black;
			this._tbNREMTotalMin.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalMin.Height = 0.1875F;
			this._tbNREMTotalMin.Left = 3.4375F;
			this._tbNREMTotalMin.Name = "_tbNREMTotalMin";
			resources.ApplyResources(this._tbNREMTotalMin, "_tbNREMTotalMin");
			this._tbNREMTotalMin.Top = 1.9375F;
			this._tbNREMTotalMin.Width = 0.875F;
			// 
			// _tbTSTPercOfTST
			// 
			this._tbTSTPercOfTST.Border.BottomColor = System.Drawing.Color.Black;
			this._tbTSTPercOfTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfTST.Border.LeftColor = System.Drawing.Color.Black;
			this._tbTSTPercOfTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfTST.Border.RightColor = System.Drawing.Color.Black;
			this._tbTSTPercOfTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfTST.Border.TopColor = System.Drawing.Color.Black;
			this._tbTSTPercOfTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfTST.Height = 0.1875F;
			this._tbTSTPercOfTST.Left = 4.3125F;
			this._tbTSTPercOfTST.Name = "_tbTSTPercOfTST";
			resources.ApplyResources(this._tbTSTPercOfTST, "_tbTSTPercOfTST");
			this._tbTSTPercOfTST.Top = 0.25F;
			this._tbTSTPercOfTST.Width = 0.6875F;
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
						this.label1,
						this.label2,
						this.label3,
						this.label4,
						this.label5,
						this.label6,
						this.label7,
						this.label8,
						this.label9,
						this.label10,
						this.label11,
						this.label12,
						this.label13,
						this.label14,
						this.label15,
						this._tbTSTEpochs,
						this._tbSPEpochs,
						this._tbTotalSleepTimeEpochs,
						this._tbWASOEpochs,
						this._tbWAFAEpochs,
						this._tbN1Epochs,
						this._tbN2Epochs,
						this._tbN3Epochs,
						this._tbREMEpochs,
						this._tbNREMTotalEpochs,
						this._tbTSTMinutes,
						this._tbSPMinutes,
						this._tbTotalSleepTimeMin,
						this._tbWASOMinutes,
						this._tbWAFAMinutes,
						this._tbN1Min,
						this._tbN2Min,
						this._tbN3Min,
						this._tbREMMin,
						this._tbNREMTotalMin,
						this._tbTSTPercOfTST,
						this._tbSPPercOfTST,
						this._tbTotalSleepTimPerOfTST,
						this._tbWASOPercOfTST,
						this._tbWAFAPercOfTST,
						this._tbN1PercOfTST,
						this._tbN2PercOfTST,
						this._tbN3PercOfTST,
						this._tbREMPerOfTST,
						this._tbNREMTotalPercOfTST,
						this._tbTSTPercOfSPT,
						this._tbSPPercOfSPT,
						this._tbTotalSleepTimPerOfSPT,
						this._tbWASOPercOfSPT,
						this._tbWAFAOfSPT,
						this._tbN1PercOfSPT,
						this._tbN2PercOfSPT,
						this._tbN3PercOfSPT,
						this._tbREMPerOfSPT,
						this._tbNREMTotalPercOfSPT,
						this._tbTSTPercOfTSTD,
						this._tbSPPercOfTSTD,
						this._tbTotalSleepTimePercOfTSTD,
						this._tbWASOPercOfTSTD,
						this._tbWAFAPercOfTSTD,
						this._tbN1PercOfTSTD,
						this._tbN2PercOfTSTD,
						this._tbN3PercOfTSTD,
						this._tbREMPerOfTSTD,
						this._tbNREMTotalPercOfTSTD,
						this.line2,
						this.line1,
						this.line3});
			this.detail.Height = 2.1875F;
			this.detail.KeepTogether = true;
			this.detail.Name = "detail";
			this.detail.Format += new System.EventHandler(this.detail_Format);
			// 
			// line1
			// 
			this.line1.Border.BottomColor = System.Drawing.Color.Black;
			this.line1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line1.Border.LeftColor = System.Drawing.Color.Black;
			this.line1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line1.Border.RightColor = System.Drawing.Color.Black;
			this.line1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line1.Border.TopColor = System.Drawing.Color.Black;
			this.line1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line1.Height = 0F;
			this.line1.Left = 0.1875F;
			this.line1.LineWeight = 1F;
			this.line1.Name = "line1";
			this.line1.Top = 0.25F;
			this.line1.Width = 6.1875F;
			this.line1.X1 = 0.1875F;
			this.line1.X2 = 6.375F;
			this.line1.Y1 = 0.25F;
			this.line1.Y2 = 0.25F;
			// 
			// line2
			// 
			this.line2.Border.BottomColor = System.Drawing.Color.Black;
			this.line2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line2.Border.LeftColor = System.Drawing.Color.Black;
			this.line2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line2.Border.RightColor = System.Drawing.Color.Black;
			this.line2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line2.Border.TopColor = System.Drawing.Color.Black;
			this.line2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line2.Height = 2.0625F;
			this.line2.Left = 2.5625F;
			this.line2.LineWeight = 1F;
			this.line2.Name = "line2";
			this.line2.Top = 0.0625F;
			this.line2.Width = 0F;
			this.line2.X1 = 2.5625F;
			this.line2.X2 = 2.5625F;
			this.line2.Y1 = 0.0625F;
			this.line2.Y2 = 2.125F;
			// 
			// line3
			// 
			this.line3.Border.BottomColor = System.Drawing.Color.Black;
			this.line3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line3.Border.LeftColor = System.Drawing.Color.Black;
			this.line3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line3.Border.RightColor = System.Drawing.Color.Black;
			this.line3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line3.Border.TopColor = System.Drawing.Color.Black;
			this.line3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.line3.Height = 0F;
			this.line3.Left = 0.1875F;
			this.line3.LineWeight = 1F;
			this.line3.Name = "line3";
			this.line3.Top = 2.125F;
			this.line3.Width = 6.1875F;
			this.line3.X1 = 0.1875F;
			this.line3.X2 = 6.375F;
			this.line3.Y1 = 2.125F;
			this.line3.Y2 = 2.125F;
			// 
			// _fldTimeInRoom
			// 
			this._fldTimeInRoom.DefaultValue = null;
			this._fldTimeInRoom.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
			this._fldTimeInRoom.Formula = null;
			this._fldTimeInRoom.Name = "_fldTimeInRoom";
			this._fldTimeInRoom.Tag = null;
			// 
			// _fldTimeInBed
			// 
			this._fldTimeInBed.DefaultValue = null;
			this._fldTimeInBed.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
			this._fldTimeInBed.Formula = null;
			this._fldTimeInBed.Name = "_fldTimeInBed";
			this._fldTimeInBed.Tag = null;
			// 
			// _tbSPPercOfTST
			// 
			this._tbSPPercOfTST.Border.BottomColor = System.Drawing.Color.Black;
			this._tbSPPercOfTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfTST.Border.LeftColor = System.Drawing.Color.Black;
			this._tbSPPercOfTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfTST.Border.RightColor = System.Drawing.Color.Black;
			this._tbSPPercOfTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfTST.Border.TopColor = System.Drawing.Color.Black;
			this._tbSPPercOfTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfTST.Height = 0.1875F;
			this._tbSPPercOfTST.Left = 4.3125F;
			this._tbSPPercOfTST.Name = "_tbSPPercOfTST";
			resources.ApplyResources(this._tbSPPercOfTST, "_tbSPPercOfTST");
			this._tbSPPercOfTST.Top = 0.4375F;
			this._tbSPPercOfTST.Width = 0.6875F;
			// 
			// _tbTotalSleepTimPerOfTST
			// 
			this._tbTotalSleepTimPerOfTST.Border.BottomColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimPerOfTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimPerOfTST.Border.LeftColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimPerOfTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimPerOfTST.Border.RightColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimPerOfTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimPerOfTST.Border.TopColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimPerOfTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimPerOfTST.Height = 0.1875F;
			this._tbTotalSleepTimPerOfTST.Left = 4.3125F;
			this._tbTotalSleepTimPerOfTST.Name = "_tbTotalSleepTimPerOfTST";
			resources.ApplyResources(this._tbTotalSleepTimPerOfTST, "_tbTotalSleepTimPerOfTST");
			this._tbTotalSleepTimPerOfTST.Top = 0.625F;
			this._tbTotalSleepTimPerOfTST.Width = 0.6875F;
			// 
			// _tbWASOPercOfTST
			// 
			this._tbWASOPercOfTST.Border.BottomColor = System.Drawing.Color.Black;
			this._tbWASOPercOfTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfTST.Border.LeftColor = System.Drawing.Color.Black;
			this._tbWASOPercOfTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfTST.Border.RightColor = System.Drawing.Color.Black;
			this._tbWASOPercOfTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfTST.Border.TopColor = System.Drawing.Color.Black;
			this._tbWASOPercOfTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfTST.Height = 0.1875F;
			this._tbWASOPercOfTST.Left = 4.3125F;
			this._tbWASOPercOfTST.Name = "_tbWASOPercOfTST";
			resources.ApplyResources(this._tbWASOPercOfTST, "_tbWASOPercOfTST");
			this._tbWASOPercOfTST.Top = 0.8125F;
			this._tbWASOPercOfTST.Width = 0.6875F;
			// 
			// _tbWAFAPercOfTST
			// 
			this._tbWAFAPercOfTST.Border.BottomColor = System.Drawing.Color.Black;
			this._tbWAFAPercOfTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAPercOfTST.Border.LeftColor = System.Drawing.Color.Black;
			this._tbWAFAPercOfTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAPercOfTST.Border.RightColor = System.Drawing.Color.Black;
			this._tbWAFAPercOfTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAPercOfTST.Border.TopColor = System.Drawing.Color.Black;
			this._tbWAFAPercOfTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAPercOfTST.Height = 0.1875F;
			this._tbWAFAPercOfTST.Left = 4.3125F;
			this._tbWAFAPercOfTST.Name = "_tbWAFAPercOfTST";
			resources.ApplyResources(this._tbWAFAPercOfTST, "_tbWAFAPercOfTST");
			this._tbWAFAPercOfTST.Top = 1F;
			this._tbWAFAPercOfTST.Width = 0.6875F;
			// 
			// _tbN1PercOfTST
			// 
			this._tbN1PercOfTST.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN1PercOfTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfTST.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN1PercOfTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfTST.Border.RightColor = System.Drawing.Color.Black;
			this._tbN1PercOfTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfTST.Border.TopColor = System.Drawing.Color.Black;
			this._tbN1PercOfTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfTST.Height = 0.1875F;
			this._tbN1PercOfTST.Left = 4.3125F;
			this._tbN1PercOfTST.Name = "_tbN1PercOfTST";
			resources.ApplyResources(this._tbN1PercOfTST, "_tbN1PercOfTST");
			this._tbN1PercOfTST.Top = 1.1875F;
			this._tbN1PercOfTST.Width = 0.6875F;
			// 
			// _tbN2PercOfTST
			// 
			this._tbN2PercOfTST.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN2PercOfTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfTST.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN2PercOfTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfTST.Border.RightColor = System.Drawing.Color.Black;
			this._tbN2PercOfTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfTST.Border.TopColor = System.Drawing.Color.Black;
			this._tbN2PercOfTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfTST.Height = 0.1875F;
			this._tbN2PercOfTST.Left = 4.3125F;
			this._tbN2PercOfTST.Name = "_tbN2PercOfTST";
			resources.ApplyResources(this._tbN2PercOfTST, "_tbN2PercOfTST");
			this._tbN2PercOfTST.Top = 1.375F;
			this._tbN2PercOfTST.Width = 0.6875F;
			// 
			// _tbN3PercOfTST
			// 
			this._tbN3PercOfTST.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN3PercOfTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfTST.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN3PercOfTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfTST.Border.RightColor = System.Drawing.Color.Black;
			this._tbN3PercOfTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfTST.Border.TopColor = System.Drawing.Color.Black;
			this._tbN3PercOfTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfTST.Height = 0.1875F;
			this._tbN3PercOfTST.Left = 4.3125F;
			this._tbN3PercOfTST.Name = "_tbN3PercOfTST";
			resources.ApplyResources(this._tbN3PercOfTST, "_tbN3PercOfTST");
			this._tbN3PercOfTST.Top = 1.5625F;
			this._tbN3PercOfTST.Width = 0.6875F;
			// 
			// _tbREMPerOfTST
			// 
			this._tbREMPerOfTST.Border.BottomColor = System.Drawing.Color.Black;
			this._tbREMPerOfTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfTST.Border.LeftColor = System.Drawing.Color.Black;
			this._tbREMPerOfTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfTST.Border.RightColor = System.Drawing.Color.Black;
			this._tbREMPerOfTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfTST.Border.TopColor = System.Drawing.Color.Black;
			this._tbREMPerOfTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfTST.Height = 0.1875F;
			this._tbREMPerOfTST.Left = 4.3125F;
			this._tbREMPerOfTST.Name = "_tbREMPerOfTST";
			resources.ApplyResources(this._tbREMPerOfTST, "_tbREMPerOfTST");
			this._tbREMPerOfTST.Top = 1.75F;
			this._tbREMPerOfTST.Width = 0.6875F;
			// 
			// _tbNREMTotalPercOfTST
			// 
			this._tbNREMTotalPercOfTST.Border.BottomColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfTST.Border.LeftColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfTST.Border.RightColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfTST.Border.TopColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfTST.Height = 0.1875F;
			this._tbNREMTotalPercOfTST.Left = 4.3125F;
			this._tbNREMTotalPercOfTST.Name = "_tbNREMTotalPercOfTST";
			resources.ApplyResources(this._tbNREMTotalPercOfTST, "_tbNREMTotalPercOfTST");
			this._tbNREMTotalPercOfTST.Top = 1.9375F;
			this._tbNREMTotalPercOfTST.Width = 0.6875F;
			// 
			// _tbTSTPercOfSPT
			// 
			this._tbTSTPercOfSPT.Border.BottomColor = System.Drawing.Color.Black;
			this._tbTSTPercOfSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfSPT.Border.LeftColor = System.Drawing.Color.Black;
			this._tbTSTPercOfSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfSPT.Border.RightColor = System.Drawing.Color.Black;
			this._tbTSTPercOfSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfSPT.Border.TopColor = System.Drawing.Color.Black;
			this._tbTSTPercOfSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfSPT.Height = 0.1875F;
			this._tbTSTPercOfSPT.Left = 5F;
			this._tbTSTPercOfSPT.Name = "_tbTSTPercOfSPT";
			resources.ApplyResources(this._tbTSTPercOfSPT, "_tbTSTPercOfSPT");
			this._tbTSTPercOfSPT.Top = 0.25F;
			this._tbTSTPercOfSPT.Width = 0.6875F;
			// 
			// _tbSPPercOfSPT
			// 
			this._tbSPPercOfSPT.Border.BottomColor = System.Drawing.Color.Black;
			this._tbSPPercOfSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfSPT.Border.LeftColor = System.Drawing.Color.Black;
			this._tbSPPercOfSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfSPT.Border.RightColor = System.Drawing.Color.Black;
			this._tbSPPercOfSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfSPT.Border.TopColor = System.Drawing.Color.Black;
			this._tbSPPercOfSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfSPT.Height = 0.1875F;
			this._tbSPPercOfSPT.Left = 5F;
			this._tbSPPercOfSPT.Name = "_tbSPPercOfSPT";
			resources.ApplyResources(this._tbSPPercOfSPT, "_tbSPPercOfSPT");
			this._tbSPPercOfSPT.Top = 0.4375F;
			this._tbSPPercOfSPT.Width = 0.6875F;
			// 
			// _tbTotalSleepTimPerOfSPT
			// 
			this._tbTotalSleepTimPerOfSPT.Border.BottomColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimPerOfSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimPerOfSPT.Border.LeftColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimPerOfSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimPerOfSPT.Border.RightColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimPerOfSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimPerOfSPT.Border.TopColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimPerOfSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimPerOfSPT.Height = 0.1875F;
			this._tbTotalSleepTimPerOfSPT.Left = 5F;
			this._tbTotalSleepTimPerOfSPT.Name = "_tbTotalSleepTimePerOfSPT";
			resources.ApplyResources(this._tbTotalSleepTimPerOfSPT, "_tbTotalSleepTimePerOfSPT");
			this._tbTotalSleepTimPerOfSPT.Top = 0.625F;
			this._tbTotalSleepTimPerOfSPT.Width = 0.6875F;
			// 
			// _tbWASOPercOfSPT
			// 
			this._tbWASOPercOfSPT.Border.BottomColor = System.Drawing.Color.Black;
			this._tbWASOPercOfSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfSPT.Border.LeftColor = System.Drawing.Color.Black;
			this._tbWASOPercOfSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfSPT.Border.RightColor = System.Drawing.Color.Black;
			this._tbWASOPercOfSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfSPT.Border.TopColor = System.Drawing.Color.Black;
			this._tbWASOPercOfSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfSPT.Height = 0.1875F;
			this._tbWASOPercOfSPT.Left = 5F;
			this._tbWASOPercOfSPT.Name = "_tbWASOPercOfSPT";
			resources.ApplyResources(this._tbWASOPercOfSPT, "_tbWASOPercOfSPT");
			this._tbWASOPercOfSPT.Top = 0.8125F;
			this._tbWASOPercOfSPT.Width = 0.6875F;
			// 
			// _tbWAFAOfSPT
			// 
			this._tbWAFAOfSPT.Border.BottomColor = System.Drawing.Color.Black;
			this._tbWAFAOfSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAOfSPT.Border.LeftColor = System.Drawing.Color.Black;
			this._tbWAFAOfSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAOfSPT.Border.RightColor = System.Drawing.Color.Black;
			this._tbWAFAOfSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAOfSPT.Border.TopColor = System.Drawing.Color.Black;
			this._tbWAFAOfSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAOfSPT.Height = 0.1875F;
			this._tbWAFAOfSPT.Left = 5F;
			this._tbWAFAOfSPT.Name = "_tbWAFAOfSPT";
			resources.ApplyResources(this._tbWAFAOfSPT, "_tbWAFAOfSPT");
			this._tbWAFAOfSPT.Top = 1F;
			this._tbWAFAOfSPT.Width = 0.6875F;
			// 
			// _tbN1PercOfSPT
			// 
			this._tbN1PercOfSPT.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN1PercOfSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfSPT.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN1PercOfSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfSPT.Border.RightColor = System.Drawing.Color.Black;
			this._tbN1PercOfSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfSPT.Border.TopColor = System.Drawing.Color.Black;
			this._tbN1PercOfSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfSPT.Height = 0.1875F;
			this._tbN1PercOfSPT.Left = 5F;
			this._tbN1PercOfSPT.Name = "_tbN1PercOfSPT";
			resources.ApplyResources(this._tbN1PercOfSPT, "_tbN1PercOfSPT");
			this._tbN1PercOfSPT.Top = 1.1875F;
			this._tbN1PercOfSPT.Width = 0.6875F;
			// 
			// _tbN2PercOfSPT
			// 
			this._tbN2PercOfSPT.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN2PercOfSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfSPT.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN2PercOfSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfSPT.Border.RightColor = System.Drawing.Color.Black;
			this._tbN2PercOfSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfSPT.Border.TopColor = System.Drawing.Color.Black;
			this._tbN2PercOfSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfSPT.Height = 0.1875F;
			this._tbN2PercOfSPT.Left = 5F;
			this._tbN2PercOfSPT.Name = "_tbN2PercOfSPT";
			resources.ApplyResources(this._tbN2PercOfSPT, "_tbN2PercOfSPT");
			this._tbN2PercOfSPT.Top = 1.375F;
			this._tbN2PercOfSPT.Width = 0.6875F;
			// 
			// _tbN3PercOfSPT
			// 
			this._tbN3PercOfSPT.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN3PercOfSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfSPT.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN3PercOfSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfSPT.Border.RightColor = System.Drawing.Color.Black;
			this._tbN3PercOfSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfSPT.Border.TopColor = System.Drawing.Color.Black;
			this._tbN3PercOfSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfSPT.Height = 0.1875F;
			this._tbN3PercOfSPT.Left = 5F;
			this._tbN3PercOfSPT.Name = "_tbN3PercOfSPT";
			resources.ApplyResources(this._tbN3PercOfSPT, "_tbN3PercOfSPT");
			this._tbN3PercOfSPT.Top = 1.5625F;
			this._tbN3PercOfSPT.Width = 0.6875F;
			// 
			// _tbREMPerOfSPT
			// 
			this._tbREMPerOfSPT.Border.BottomColor = System.Drawing.Color.Black;
			this._tbREMPerOfSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfSPT.Border.LeftColor = System.Drawing.Color.Black;
			this._tbREMPerOfSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfSPT.Border.RightColor = System.Drawing.Color.Black;
			this._tbREMPerOfSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfSPT.Border.TopColor = System.Drawing.Color.Black;
			this._tbREMPerOfSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfSPT.Height = 0.1875F;
			this._tbREMPerOfSPT.Left = 5F;
			this._tbREMPerOfSPT.Name = "_tbREMPercOfSPT";
			resources.ApplyResources(this._tbREMPerOfSPT, "_tbREMPercOfSPT");
			this._tbREMPerOfSPT.Top = 1.75F;
			this._tbREMPerOfSPT.Width = 0.6875F;
			// 
			// _tbNREMTotalPercOfSPT
			// 
			this._tbNREMTotalPercOfSPT.Border.BottomColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfSPT.Border.LeftColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfSPT.Border.RightColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfSPT.Border.TopColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfSPT.Height = 0.1875F;
			this._tbNREMTotalPercOfSPT.Left = 5F;
			this._tbNREMTotalPercOfSPT.Name = "_tbNREMTotalPercOfSPT";
			resources.ApplyResources(this._tbNREMTotalPercOfSPT, "_tbNREMTotalPercOfSPT");
			this._tbNREMTotalPercOfSPT.Top = 1.9375F;
			this._tbNREMTotalPercOfSPT.Width = 0.6875F;
			// 
			// _tbTSTPercOfTSTD
			// 
			this._tbTSTPercOfTSTD.Border.BottomColor = System.Drawing.Color.Black;
			this._tbTSTPercOfTSTD.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfTSTD.Border.LeftColor = System.Drawing.Color.Black;
			this._tbTSTPercOfTSTD.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfTSTD.Border.RightColor = System.Drawing.Color.Black;
			this._tbTSTPercOfTSTD.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfTSTD.Border.TopColor = System.Drawing.Color.Black;
			this._tbTSTPercOfTSTD.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTSTPercOfTSTD.Height = 0.1875F;
			this._tbTSTPercOfTSTD.Left = 5.6875F;
			this._tbTSTPercOfTSTD.Name = "_tbTSTPercOfTSTD";
			resources.ApplyResources(this._tbTSTPercOfTSTD, "_tbTSTPercOfTSTD");
			this._tbTSTPercOfTSTD.Top = 0.25F;
			this._tbTSTPercOfTSTD.Width = 0.6875F;
			// 
			// _tbSPPercOfTSTD
			// 
			this._tbSPPercOfTSTD.Border.BottomColor = System.Drawing.Color.Black;
			this._tbSPPercOfTSTD.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfTSTD.Border.LeftColor = System.Drawing.Color.Black;
			this._tbSPPercOfTSTD.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfTSTD.Border.RightColor = System.Drawing.Color.Black;
			this._tbSPPercOfTSTD.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfTSTD.Border.TopColor = System.Drawing.Color.Black;
			this._tbSPPercOfTSTD.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbSPPercOfTSTD.Height = 0.1875F;
			this._tbSPPercOfTSTD.Left = 5.6875F;
			this._tbSPPercOfTSTD.Name = "_tbSPPercOfTSTD";
			resources.ApplyResources(this._tbSPPercOfTSTD, "_tbSPPercOfTSTD");
			this._tbSPPercOfTSTD.Top = 0.4375F;
			this._tbSPPercOfTSTD.Width = 0.6875F;
			// 
			// _tbTotalSleepTimePercOfTSTD
			// 
			this._tbTotalSleepTimePercOfTSTD.Border.BottomColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimePercOfTSTD.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimePercOfTSTD.Border.LeftColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimePercOfTSTD.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimePercOfTSTD.Border.RightColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimePercOfTSTD.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimePercOfTSTD.Border.TopColor = System.Drawing.Color.Black;
			this._tbTotalSleepTimePercOfTSTD.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbTotalSleepTimePercOfTSTD.Height = 0.1875F;
			this._tbTotalSleepTimePercOfTSTD.Left = 5.6875F;
			this._tbTotalSleepTimePercOfTSTD.Name = "_tbTotalSleepTimePercOfTSTD";
			resources.ApplyResources(this._tbTotalSleepTimePercOfTSTD, "_tbTotalSleepTimePercOfTSTD");
			this._tbTotalSleepTimePercOfTSTD.Top = 0.625F;
			this._tbTotalSleepTimePercOfTSTD.Width = 0.6875F;
			// 
			// _tbWASOPercOfTSTD
			// 
			this._tbWASOPercOfTSTD.Border.BottomColor = System.Drawing.Color.Black;
			this._tbWASOPercOfTSTD.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfTSTD.Border.LeftColor = System.Drawing.Color.Black;
			this._tbWASOPercOfTSTD.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfTSTD.Border.RightColor = System.Drawing.Color.Black;
			this._tbWASOPercOfTSTD.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfTSTD.Border.TopColor = System.Drawing.Color.Black;
			this._tbWASOPercOfTSTD.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWASOPercOfTSTD.Height = 0.1875F;
			this._tbWASOPercOfTSTD.Left = 5.6875F;
			this._tbWASOPercOfTSTD.Name = "_tbWASOPercOfTSTD";
			resources.ApplyResources(this._tbWASOPercOfTSTD, "_tbWASOPercOfTSTD");
			this._tbWASOPercOfTSTD.Top = 0.8125F;
			this._tbWASOPercOfTSTD.Width = 0.6875F;
			// 
			// _tbWAFAPercOfTSTD
			// 
			this._tbWAFAPercOfTSTD.Border.BottomColor = System.Drawing.Color.Black;
			this._tbWAFAPercOfTSTD.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAPercOfTSTD.Border.LeftColor = System.Drawing.Color.Black;
			this._tbWAFAPercOfTSTD.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAPercOfTSTD.Border.RightColor = System.Drawing.Color.Black;
			this._tbWAFAPercOfTSTD.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAPercOfTSTD.Border.TopColor = System.Drawing.Color.Black;
			this._tbWAFAPercOfTSTD.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbWAFAPercOfTSTD.Height = 0.1875F;
			this._tbWAFAPercOfTSTD.Left = 5.6875F;
			this._tbWAFAPercOfTSTD.Name = "_tbWAFAPercOfTSTD";
			resources.ApplyResources(this._tbWAFAPercOfTSTD, "_tbWAFAPercOfTSTD");
			this._tbWAFAPercOfTSTD.Top = 1F;
			this._tbWAFAPercOfTSTD.Width = 0.6875F;
			// 
			// _tbN1PercOfTSTD
			// 
			this._tbN1PercOfTSTD.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN1PercOfTSTD.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfTSTD.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN1PercOfTSTD.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfTSTD.Border.RightColor = System.Drawing.Color.Black;
			this._tbN1PercOfTSTD.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfTSTD.Border.TopColor = System.Drawing.Color.Black;
			this._tbN1PercOfTSTD.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN1PercOfTSTD.Height = 0.1875F;
			this._tbN1PercOfTSTD.Left = 5.6875F;
			this._tbN1PercOfTSTD.Name = "_tbN1PercOfTSTD";
			resources.ApplyResources(this._tbN1PercOfTSTD, "_tbN1PercOfTSTD");
			this._tbN1PercOfTSTD.Top = 1.1875F;
			this._tbN1PercOfTSTD.Width = 0.6875F;
			// 
			// _tbN2PercOfTSTD
			// 
			this._tbN2PercOfTSTD.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN2PercOfTSTD.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfTSTD.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN2PercOfTSTD.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfTSTD.Border.RightColor = System.Drawing.Color.Black;
			this._tbN2PercOfTSTD.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfTSTD.Border.TopColor = System.Drawing.Color.Black;
			this._tbN2PercOfTSTD.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN2PercOfTSTD.Height = 0.1875F;
			this._tbN2PercOfTSTD.Left = 5.6875F;
			this._tbN2PercOfTSTD.Name = "_tbN2PercOfTSTD";
			resources.ApplyResources(this._tbN2PercOfTSTD, "_tbN2PercOfTSTD");
			this._tbN2PercOfTSTD.Top = 1.375F;
			this._tbN2PercOfTSTD.Width = 0.6875F;
			// 
			// _tbN3PercOfTSTD
			// 
			this._tbN3PercOfTSTD.Border.BottomColor = System.Drawing.Color.Black;
			this._tbN3PercOfTSTD.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfTSTD.Border.LeftColor = System.Drawing.Color.Black;
			this._tbN3PercOfTSTD.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfTSTD.Border.RightColor = System.Drawing.Color.Black;
			this._tbN3PercOfTSTD.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfTSTD.Border.TopColor = System.Drawing.Color.Black;
			this._tbN3PercOfTSTD.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbN3PercOfTSTD.Height = 0.1875F;
			this._tbN3PercOfTSTD.Left = 5.6875F;
			this._tbN3PercOfTSTD.Name = "_tbN3PercOfTSTD";
			resources.ApplyResources(this._tbN3PercOfTSTD, "_tbN3PercOfTSTD");
			this._tbN3PercOfTSTD.Top = 1.5625F;
			this._tbN3PercOfTSTD.Width = 0.6875F;
			// 
			// _tbREMPerOfTSTD
			// 
			this._tbREMPerOfTSTD.Border.BottomColor = System.Drawing.Color.Black;
			this._tbREMPerOfTSTD.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfTSTD.Border.LeftColor = System.Drawing.Color.Black;
			this._tbREMPerOfTSTD.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfTSTD.Border.RightColor = System.Drawing.Color.Black;
			this._tbREMPerOfTSTD.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfTSTD.Border.TopColor = System.Drawing.Color.Black;
			this._tbREMPerOfTSTD.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbREMPerOfTSTD.Height = 0.1875F;
			this._tbREMPerOfTSTD.Left = 5.6875F;
			this._tbREMPerOfTSTD.Name = "_tbREMPercOfTSTD";
			resources.ApplyResources(this._tbREMPerOfTSTD, "_tbREMPercOfTSTD");
			this._tbREMPerOfTSTD.Top = 1.75F;
			this._tbREMPerOfTSTD.Width = 0.6875F;
			// 
			// _tbNREMTotalPercOfTSTD
			// 
			this._tbNREMTotalPercOfTSTD.Border.BottomColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfTSTD.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfTSTD.Border.LeftColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfTSTD.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfTSTD.Border.RightColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfTSTD.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfTSTD.Border.TopColor = System.Drawing.Color.Black;
			this._tbNREMTotalPercOfTSTD.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._tbNREMTotalPercOfTSTD.Height = 0.1875F;
			this._tbNREMTotalPercOfTSTD.Left = 5.6875F;
			this._tbNREMTotalPercOfTSTD.Name = "_tbNREMTotalPercOfTSTD";
			resources.ApplyResources(this._tbNREMTotalPercOfTSTD, "_tbNREMTotalPercOfTSTD");
			this._tbNREMTotalPercOfTSTD.Top = 1.9375F;
			this._tbNREMTotalPercOfTSTD.Width = 0.6875F;
			// 
			// LargeAnimalSleepSummaryReportPart
			// 
			this.MasterReport = false;
			this.CalculatedFields.Add(this._fldTimeInRoom);
			this.CalculatedFields.Add(this._fldTimeInBed);
			this.PageSettings.PaperHeight = 10.5F;
			this.PageSettings.PaperWidth = 7.25F;
			this.Sections.Add(this.detail);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 8pt; font-weight: normal; font-style: normal; text-decoration: none; fo" +
				"nt-family: Times New Roman; vertical-align: top; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("vertical-align: middle; font-weight: bold; font-style: oblique; text-align: cente" +
				"r; font-size: 8.25pt; font-family: Arial; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-weight: bold; font-style: oblique; font-size: 8.25pt; font-family: Arial; ", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("text-align: left; ", "Heading1.Heading2", "Normal"));
			((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTSTEpochs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbSPEpochs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTotalSleepTimeEpochs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWASOEpochs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWAFAEpochs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN1Epochs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN2Epochs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN3Epochs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbREMEpochs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbNREMTotalEpochs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTSTMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbSPMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTotalSleepTimeMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWASOMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWAFAMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN1Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN2Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN3Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbREMMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbNREMTotalMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTSTPercOfTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbSPPercOfTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTotalSleepTimPerOfTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWASOPercOfTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWAFAPercOfTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN1PercOfTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN2PercOfTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN3PercOfTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbREMPerOfTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbNREMTotalPercOfTST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTSTPercOfSPT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbSPPercOfSPT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTotalSleepTimPerOfSPT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWASOPercOfSPT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWAFAOfSPT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN1PercOfSPT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN2PercOfSPT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN3PercOfSPT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbREMPerOfSPT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbNREMTotalPercOfSPT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTSTPercOfTSTD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbSPPercOfTSTD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbTotalSleepTimePercOfTSTD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWASOPercOfTSTD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbWAFAPercOfTSTD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN1PercOfTSTD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN2PercOfTSTD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbN3PercOfTSTD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbREMPerOfTSTD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._tbNREMTotalPercOfTSTD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion
		#endregion
	}
}
