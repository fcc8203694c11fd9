/*
 * Fills a table of sleep durations in an ActiveReports detail section each time that section is
 * formatted. InitializeComponent places labels, text boxes and lines on a fixed grid and
 * subscribes detail_Format to the section's Format event. The constructor then runs
 * Utils.UpdateTranslations over the detail controls. The host must assign Context before
 * rendering, because detail_Format reads its Workspace and Statistics to build a SleepStatistics.
 * Each duration is written as epochs, as minutes and as percentages against three different bases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using DataDynamics.ActiveReports;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
namespace BraneRix.PSGReportParts
{
  /// <summary>
  /// Summary description for SleepSummaryReportPart.
  /// </summary>
  public class SleepSummaryReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
  {
    /// <summary>
    /// Backing store for Context; null until the host assigns it. detail_Format dereferences
    /// Context.Workspace without checking Context itself.
    /// </summary>
    private IReportContext _context = null;

    public SleepSummaryReportPart()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
 
      // Runs after InitializeComponent because detail and its Controls collection exist only once
      // that method has built them.
      Utils.UpdateTranslations(detail.Controls);
    }

    /// <summary>
    /// Always false for this part.
    /// </summary>
    public bool KeepWithNext
    { get { return false; } }

    /// <summary>
    /// Does nothing unless a workspace is present and loaded, so an unloaded workspace leaves every
    /// text box with the text it already had. The getter Context and the field _context are the
    /// same reference, so the mixed use below reads one object.
    /// </summary>
    private void detail_Format(object sender, EventArgs eArgs)
    {
      if ((Context.Workspace != null) && Context.Workspace.IsLoaded)
      {
        // All figures below come from this one wrapper over _context.Statistics, so every column
        // describes the same data.
        SleepStatistics stats = new SleepStatistics(_context.Statistics);

        TimeSpan totalScoringDuration = stats.TotalScoringDuration;
        TimeSpan sleepPeriodTimeDuration = stats.PeriodAfterSleepOnsetDuration;
        TimeSpan totalSleepTimeDuration = stats.SleepDuration;
        TimeSpan wakeAfterSleepFastDuration = stats.WakeTimeAfterSleepOnsetDuration;
        TimeSpan wakeAfterSleepEndDuration = stats.WakeTimeAfterFinalAwakening;
        // Each stage sum passes one Expression that joins two FullTypes.Sleep members with |, so
        // time tagged with either member counts once toward the row; REM passes a single member.
        TimeSpan n1Duration = stats.GetDuration((Expression)FullTypes.Sleep.N1 | FullTypes.Sleep.SWS1);
        TimeSpan n2Duration = stats.GetDuration((Expression)FullTypes.Sleep.N2 | FullTypes.Sleep.SWS2);
        TimeSpan n3Duration = stats.GetDuration((Expression)FullTypes.Sleep.N3 | FullTypes.Sleep.SWS);
        TimeSpan remDuration = stats.GetDuration((Expression)FullTypes.Sleep.REM);
        // NREM is the sum of the three stage totals, not a separate query; for example, 30 + 200 +
        // 60 minutes gives 290 minutes.
        TimeSpan nremDuration = n1Duration + n2Duration + n3Duration;

        // Epoch counts depend on the workspace EpochSize, so the same duration shows different
        // counts for different epoch sizes.
        _epochsTScT.Text = ReportFormat.DurationEpochs(totalScoringDuration, _context.Workspace.EpochSize);
        _epochsSPT.Text = ReportFormat.DurationEpochs(sleepPeriodTimeDuration, _context.Workspace.EpochSize);
        _epochsTST.Text = ReportFormat.DurationEpochs(totalSleepTimeDuration, _context.Workspace.EpochSize);
        _epochsWASO.Text = ReportFormat.DurationEpochs(wakeAfterSleepFastDuration, _context.Workspace.EpochSize);
        _epochsWAFA.Text = ReportFormat.DurationEpochs(wakeAfterSleepEndDuration, _context.Workspace.EpochSize);
        _epochsN1.Text = ReportFormat.DurationEpochs(n1Duration, _context.Workspace.EpochSize);
        _epochsN2.Text = ReportFormat.DurationEpochs(n2Duration, _context.Workspace.EpochSize);
        _epochsN3.Text = ReportFormat.DurationEpochs(n3Duration, _context.Workspace.EpochSize);
        _epochsREM.Text = ReportFormat.DurationEpochs(remDuration, _context.Workspace.EpochSize);
        _epochsNREM.Text = ReportFormat.DurationEpochs(nremDuration, _context.Workspace.EpochSize);

        _minutesTScT.Text = ReportFormat.DurationMinutes(totalScoringDuration);
        _minutesSPT.Text = ReportFormat.DurationMinutes(sleepPeriodTimeDuration);
        _minutesTST.Text = ReportFormat.DurationMinutes(totalSleepTimeDuration);
        _minutesWASO.Text = ReportFormat.DurationMinutes(wakeAfterSleepFastDuration);
        _minutesWAFA.Text = ReportFormat.DurationMinutes(wakeAfterSleepEndDuration);
        _minutesN1.Text = ReportFormat.DurationMinutes(n1Duration);
        _minutesN2.Text = ReportFormat.DurationMinutes(n2Duration);
        _minutesN3.Text = ReportFormat.DurationMinutes(n3Duration);
        _minutesREM.Text = ReportFormat.DurationMinutes(remDuration);
        _minutesNREM.Text = ReportFormat.DurationMinutes(nremDuration);

        // First percentage column: every measure divided by total scoring time. For example, 360
        // minutes of sleep over 480 minutes scored passes the ratio 360/480.
        _p1SPT.Text = ReportFormat.PercentageOfTime(sleepPeriodTimeDuration, totalScoringDuration);
        _p1TST.Text = ReportFormat.PercentageOfTime(totalSleepTimeDuration, totalScoringDuration);
        _p1WASO.Text = ReportFormat.PercentageOfTime(wakeAfterSleepFastDuration, totalScoringDuration);
        _p1WAFA.Text = ReportFormat.PercentageOfTime(wakeAfterSleepEndDuration, totalScoringDuration);
        _p1N1.Text = ReportFormat.PercentageOfTime(n1Duration, totalScoringDuration);
        _p1N2.Text = ReportFormat.PercentageOfTime(n2Duration, totalScoringDuration);
        _p1N3.Text = ReportFormat.PercentageOfTime(n3Duration, totalScoringDuration);
        _p1REM.Text = ReportFormat.PercentageOfTime(remDuration, totalScoringDuration);
        _p1NREM.Text = ReportFormat.PercentageOfTime(nremDuration, totalScoringDuration);

        // Second percentage column uses sleep period time as the base, so its rows begin at total
        // sleep time.
        _p2TST.Text = ReportFormat.PercentageOfTime(totalSleepTimeDuration, sleepPeriodTimeDuration);
        _p2WASO.Text = ReportFormat.PercentageOfTime(wakeAfterSleepFastDuration, sleepPeriodTimeDuration);
        _p2WAFA.Text = ReportFormat.PercentageOfTime(wakeAfterSleepEndDuration, sleepPeriodTimeDuration);
        _p2N1.Text = ReportFormat.PercentageOfTime(n1Duration, sleepPeriodTimeDuration);
        _p2N2.Text = ReportFormat.PercentageOfTime(n2Duration, sleepPeriodTimeDuration);
        _p2N3.Text = ReportFormat.PercentageOfTime(n3Duration, sleepPeriodTimeDuration);
        _p2REM.Text = ReportFormat.PercentageOfTime(remDuration, sleepPeriodTimeDuration);
        _p2NREM.Text = ReportFormat.PercentageOfTime(nremDuration, sleepPeriodTimeDuration);

        // Third percentage column uses total sleep time as the base and covers only the stage
        // rows.
        _p3N1.Text = ReportFormat.PercentageOfTime(n1Duration, totalSleepTimeDuration);
        _p3N2.Text = ReportFormat.PercentageOfTime(n2Duration, totalSleepTimeDuration);
        _p3N3.Text = ReportFormat.PercentageOfTime(n3Duration, totalSleepTimeDuration);
        _p3REM.Text = ReportFormat.PercentageOfTime(remDuration, totalSleepTimeDuration);
        _p3NREM.Text = ReportFormat.PercentageOfTime(nremDuration, totalSleepTimeDuration);
      }
    }

    #region IReportPeriodsProvider Members

    /// <summary>
    /// Auto-property required by IReportPeriodsProvider; nothing in this class reads it.
    /// </summary>
    public StatsInPeriod StatsInPeriod { get; set; }
    #endregion

    #region IReportPart Members

    /// <summary>
    /// Must be set before the report runs, since detail_Format reads it on every format pass.
    /// </summary>
    public IReportContext Context
    {
      get { return _context; }
      set { _context = value; }
    }
    #endregion

    #region Generated Sections Designs
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes components only on an explicit dispose, and only when the field is non-null; the
      // base class is disposed in both cases.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

   
    #region ActiveReport Designer generated code

    /// <summary>
    /// The grid uses fixed inch positions. Columns start at Left 2.5625, 3.4375, 4.3125, 5 and
    /// 5.6875. Row n sits at Top 0.25 + 0.1875·n, so the tenth row (n = 9, the NREM row) lands at
    /// 1.9375. Each BeginInit is paired with an EndInit at the end.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SleepSummaryReportPart));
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
      this._epochsTScT = new DataDynamics.ActiveReports.TextBox();
      this._epochsSPT = new DataDynamics.ActiveReports.TextBox();
      this._epochsTST = new DataDynamics.ActiveReports.TextBox();
      this._epochsWASO = new DataDynamics.ActiveReports.TextBox();
      this._epochsWAFA = new DataDynamics.ActiveReports.TextBox();
      this._epochsN1 = new DataDynamics.ActiveReports.TextBox();
      this._epochsN2 = new DataDynamics.ActiveReports.TextBox();
      this._epochsN3 = new DataDynamics.ActiveReports.TextBox();
      this._epochsREM = new DataDynamics.ActiveReports.TextBox();
      this._epochsNREM = new DataDynamics.ActiveReports.TextBox();
      this._minutesTScT = new DataDynamics.ActiveReports.TextBox();
      this._minutesSPT = new DataDynamics.ActiveReports.TextBox();
      this._minutesTST = new DataDynamics.ActiveReports.TextBox();
      this._minutesWASO = new DataDynamics.ActiveReports.TextBox();
      this._minutesWAFA = new DataDynamics.ActiveReports.TextBox();
      this._minutesN1 = new DataDynamics.ActiveReports.TextBox();
      this._minutesN2 = new DataDynamics.ActiveReports.TextBox();
      this._minutesN3 = new DataDynamics.ActiveReports.TextBox();
      this._minutesREM = new DataDynamics.ActiveReports.TextBox();
      this._minutesNREM = new DataDynamics.ActiveReports.TextBox();
      this._p1TScT = new DataDynamics.ActiveReports.TextBox();
      this.detail = new DataDynamics.ActiveReports.Detail();
      this.line1 = new DataDynamics.ActiveReports.Line();
      this.line2 = new DataDynamics.ActiveReports.Line();
      this.line3 = new DataDynamics.ActiveReports.Line();
      this.field1 = new DataDynamics.ActiveReports.Field();
      this.field2 = new DataDynamics.ActiveReports.Field();
      this._p1SPT = new DataDynamics.ActiveReports.TextBox();
      this._p1TST = new DataDynamics.ActiveReports.TextBox();
      this._p1WASO = new DataDynamics.ActiveReports.TextBox();
      this._p1WAFA = new DataDynamics.ActiveReports.TextBox();
      this._p1N1 = new DataDynamics.ActiveReports.TextBox();
      this._p1N2 = new DataDynamics.ActiveReports.TextBox();
      this._p1N3 = new DataDynamics.ActiveReports.TextBox();
      this._p1REM = new DataDynamics.ActiveReports.TextBox();
      this._p1NREM = new DataDynamics.ActiveReports.TextBox();
      this._p2TScT = new DataDynamics.ActiveReports.TextBox();
      this._p2SPT = new DataDynamics.ActiveReports.TextBox();
      this._p2TST = new DataDynamics.ActiveReports.TextBox();
      this._p2WASO = new DataDynamics.ActiveReports.TextBox();
      this._p2WAFA = new DataDynamics.ActiveReports.TextBox();
      this._p2N1 = new DataDynamics.ActiveReports.TextBox();
      this._p2N2 = new DataDynamics.ActiveReports.TextBox();
      this._p2N3 = new DataDynamics.ActiveReports.TextBox();
      this._p2REM = new DataDynamics.ActiveReports.TextBox();
      this._p2NREM = new DataDynamics.ActiveReports.TextBox();
      this._p3TScT = new DataDynamics.ActiveReports.TextBox();
      this._p3SPT = new DataDynamics.ActiveReports.TextBox();
      this._p3TST = new DataDynamics.ActiveReports.TextBox();
      this._p3WASO = new DataDynamics.ActiveReports.TextBox();
      this._p3WAFA = new DataDynamics.ActiveReports.TextBox();
      this._p3N1 = new DataDynamics.ActiveReports.TextBox();
      this._p3N2 = new DataDynamics.ActiveReports.TextBox();
      this._p3N3 = new DataDynamics.ActiveReports.TextBox();
      this._p3REM = new DataDynamics.ActiveReports.TextBox();
      this._p3NREM = new DataDynamics.ActiveReports.TextBox();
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
      ((System.ComponentModel.ISupportInitialize)(this._epochsTScT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsSPT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsTST)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsWASO)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsWAFA)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsN1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsN2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsN3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsREM)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsNREM)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesTScT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesSPT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesTST)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesWASO)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesWAFA)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesN1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesN2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesN3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesREM)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesNREM)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1TScT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1SPT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1TST)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1WASO)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1WAFA)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1N1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1N2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1N3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1REM)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1NREM)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2TScT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2SPT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2TST)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2WASO)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2WAFA)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2N1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2N2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2N3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2REM)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2NREM)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3TScT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3SPT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3TST)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3WASO)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3WAFA)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3N1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3N2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3N3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3REM)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3NREM)).BeginInit();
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
      // _epochsTScT
      // 
      this._epochsTScT.Border.BottomColor = System.Drawing.Color.Black;
      this._epochsTScT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsTScT.Border.LeftColor = System.Drawing.Color.Black;
      this._epochsTScT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsTScT.Border.RightColor = System.Drawing.Color.Black;
      this._epochsTScT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsTScT.Border.TopColor = System.Drawing.Color.Black;
      this._epochsTScT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsTScT.Height = 0.1875F;
      this._epochsTScT.Left = 2.5625F;
      this._epochsTScT.Name = "_epochsTScT";
      resources.ApplyResources(this._epochsTScT, "_epochsTScT");
      this._epochsTScT.Top = 0.25F;
      this._epochsTScT.Width = 0.875F;
      // 
      // _epochsSPT
      // 
      this._epochsSPT.Border.BottomColor = System.Drawing.Color.Black;
      this._epochsSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsSPT.Border.LeftColor = System.Drawing.Color.Black;
      this._epochsSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsSPT.Border.RightColor = System.Drawing.Color.Black;
      this._epochsSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsSPT.Border.TopColor = System.Drawing.Color.Black;
      this._epochsSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsSPT.Height = 0.1875F;
      this._epochsSPT.Left = 2.5625F;
      this._epochsSPT.Name = "_epochsSPT";
      resources.ApplyResources(this._epochsSPT, "_epochsSPT");
      this._epochsSPT.Top = 0.4375F;
      this._epochsSPT.Width = 0.875F;
      // 
      // _epochsTST
      // 
      this._epochsTST.Border.BottomColor = System.Drawing.Color.Black;
      this._epochsTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsTST.Border.LeftColor = System.Drawing.Color.Black;
      this._epochsTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsTST.Border.RightColor = System.Drawing.Color.Black;
      this._epochsTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsTST.Border.TopColor = System.Drawing.Color.Black;
      this._epochsTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsTST.Height = 0.1875F;
      this._epochsTST.Left = 2.5625F;
      this._epochsTST.Name = "_epochsTST";
      resources.ApplyResources(this._epochsTST, "_epochsTST");
      this._epochsTST.Top = 0.625F;
      this._epochsTST.Width = 0.875F;
      // 
      // _epochsWASO
      // 
      this._epochsWASO.Border.BottomColor = System.Drawing.Color.Black;
      this._epochsWASO.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsWASO.Border.LeftColor = System.Drawing.Color.Black;
      this._epochsWASO.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsWASO.Border.RightColor = System.Drawing.Color.Black;
      this._epochsWASO.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsWASO.Border.TopColor = System.Drawing.Color.Black;
      this._epochsWASO.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsWASO.Height = 0.1875F;
      this._epochsWASO.Left = 2.5625F;
      this._epochsWASO.Name = "_epochsWASO";
      resources.ApplyResources(this._epochsWASO, "_epochsWASO");
      this._epochsWASO.Top = 0.8125F;
      this._epochsWASO.Width = 0.875F;
      // 
      // _epochsWAFA
      // 
      this._epochsWAFA.Border.BottomColor = System.Drawing.Color.Black;
      this._epochsWAFA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsWAFA.Border.LeftColor = System.Drawing.Color.Black;
      this._epochsWAFA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsWAFA.Border.RightColor = System.Drawing.Color.Black;
      this._epochsWAFA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsWAFA.Border.TopColor = System.Drawing.Color.Black;
      this._epochsWAFA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsWAFA.Height = 0.1875F;
      this._epochsWAFA.Left = 2.5625F;
      this._epochsWAFA.Name = "_epochsWAFA";
      resources.ApplyResources(this._epochsWAFA, "_epochsWAFA");
      this._epochsWAFA.Top = 1F;
      this._epochsWAFA.Width = 0.875F;
      // 
      // _epochsN1
      // 
      this._epochsN1.Border.BottomColor = System.Drawing.Color.Black;
      this._epochsN1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN1.Border.LeftColor = System.Drawing.Color.Black;
      this._epochsN1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN1.Border.RightColor = System.Drawing.Color.Black;
      this._epochsN1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN1.Border.TopColor = System.Drawing.Color.Black;
      this._epochsN1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN1.Height = 0.1875F;
      this._epochsN1.Left = 2.5625F;
      this._epochsN1.Name = "_epochsN1";
      resources.ApplyResources(this._epochsN1, "_epochsN1");
      this._epochsN1.Top = 1.1875F;
      this._epochsN1.Width = 0.875F;
      // 
      // _epochsN2
      // 
      this._epochsN2.Border.BottomColor = System.Drawing.Color.Black;
      this._epochsN2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN2.Border.LeftColor = System.Drawing.Color.Black;
      this._epochsN2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN2.Border.RightColor = System.Drawing.Color.Black;
      this._epochsN2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN2.Border.TopColor = System.Drawing.Color.Black;
      this._epochsN2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN2.Height = 0.1875F;
      this._epochsN2.Left = 2.5625F;
      this._epochsN2.Name = "_epochsN2";
      resources.ApplyResources(this._epochsN2, "_epochsN2");
      this._epochsN2.Top = 1.375F;
      this._epochsN2.Width = 0.875F;
      // 
      // _epochsN3
      // 
      this._epochsN3.Border.BottomColor = System.Drawing.Color.Black;
      this._epochsN3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN3.Border.LeftColor = System.Drawing.Color.Black;
      this._epochsN3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN3.Border.RightColor = System.Drawing.Color.Black;
      this._epochsN3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN3.Border.TopColor = System.Drawing.Color.Black;
      this._epochsN3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsN3.Height = 0.1875F;
      this._epochsN3.Left = 2.5625F;
      this._epochsN3.Name = "_epochsN3";
      resources.ApplyResources(this._epochsN3, "_epochsN3");
      this._epochsN3.Top = 1.5625F;
      this._epochsN3.Width = 0.875F;
      // 
      // _epochsREM
      // 
      this._epochsREM.Border.BottomColor = System.Drawing.Color.Black;
      this._epochsREM.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsREM.Border.LeftColor = System.Drawing.Color.Black;
      this._epochsREM.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsREM.Border.RightColor = System.Drawing.Color.Black;
      this._epochsREM.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsREM.Border.TopColor = System.Drawing.Color.Black;
      this._epochsREM.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsREM.Height = 0.1875F;
      this._epochsREM.Left = 2.5625F;
      this._epochsREM.Name = "_epochsREM";
      resources.ApplyResources(this._epochsREM, "_epochsREM");
      this._epochsREM.Top = 1.75F;
      this._epochsREM.Width = 0.875F;
      // 
      // _epochsNREM
      // 
      this._epochsNREM.Border.BottomColor = System.Drawing.Color.Black;
      this._epochsNREM.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsNREM.Border.LeftColor = System.Drawing.Color.Black;
      this._epochsNREM.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsNREM.Border.RightColor = System.Drawing.Color.Black;
      this._epochsNREM.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsNREM.Border.TopColor = System.Drawing.Color.Black;
      this._epochsNREM.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._epochsNREM.Height = 0.1875F;
      this._epochsNREM.Left = 2.5625F;
      this._epochsNREM.Name = "_epochsNREM";
      resources.ApplyResources(this._epochsNREM, "_epochsNREM");
      this._epochsNREM.Top = 1.9375F;
      this._epochsNREM.Width = 0.875F;
      // 
      // _minutesTScT
      // 
      this._minutesTScT.Border.BottomColor = System.Drawing.Color.Black;
      this._minutesTScT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesTScT.Border.LeftColor = System.Drawing.Color.Black;
      this._minutesTScT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesTScT.Border.RightColor = System.Drawing.Color.Black;
      this._minutesTScT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesTScT.Border.TopColor = System.Drawing.Color.Black;
      this._minutesTScT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesTScT.Height = 0.1875F;
      this._minutesTScT.Left = 3.4375F;
      this._minutesTScT.Name = "_minutesTScT";
      resources.ApplyResources(this._minutesTScT, "_minutesTScT");
      this._minutesTScT.Top = 0.25F;
      this._minutesTScT.Width = 0.875F;
      // 
      // _minutesSPT
      // 
      this._minutesSPT.Border.BottomColor = System.Drawing.Color.Black;
      this._minutesSPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesSPT.Border.LeftColor = System.Drawing.Color.Black;
      this._minutesSPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesSPT.Border.RightColor = System.Drawing.Color.Black;
      this._minutesSPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesSPT.Border.TopColor = System.Drawing.Color.Black;
      this._minutesSPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesSPT.Height = 0.1875F;
      this._minutesSPT.Left = 3.4375F;
      this._minutesSPT.Name = "_minutesSPT";
      resources.ApplyResources(this._minutesSPT, "_minutesSPT");
      this._minutesSPT.Top = 0.4375F;
      this._minutesSPT.Width = 0.875F;
      // 
      // _minutesTST
      // 
      this._minutesTST.Border.BottomColor = System.Drawing.Color.Black;
      this._minutesTST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesTST.Border.LeftColor = System.Drawing.Color.Black;
      this._minutesTST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesTST.Border.RightColor = System.Drawing.Color.Black;
      this._minutesTST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesTST.Border.TopColor = System.Drawing.Color.Black;
      this._minutesTST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesTST.Height = 0.1875F;
      this._minutesTST.Left = 3.4375F;
      this._minutesTST.Name = "_minutesTST";
      resources.ApplyResources(this._minutesTST, "_minutesTST");
      this._minutesTST.Top = 0.625F;
      this._minutesTST.Width = 0.875F;
      // 
      // _minutesWASO
      // 
      this._minutesWASO.Border.BottomColor = System.Drawing.Color.Black;
      this._minutesWASO.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesWASO.Border.LeftColor = System.Drawing.Color.Black;
      this._minutesWASO.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesWASO.Border.RightColor = System.Drawing.Color.Black;
      this._minutesWASO.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesWASO.Border.TopColor = System.Drawing.Color.Black;
      this._minutesWASO.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesWASO.Height = 0.1875F;
      this._minutesWASO.Left = 3.4375F;
      this._minutesWASO.Name = "_minutesWASO";
      resources.ApplyResources(this._minutesWASO, "_minutesWASO");
      this._minutesWASO.Top = 0.8125F;
      this._minutesWASO.Width = 0.875F;
      // 
      // _minutesWAFA
      // 
      this._minutesWAFA.Border.BottomColor = System.Drawing.Color.Black;
      this._minutesWAFA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesWAFA.Border.LeftColor = System.Drawing.Color.Black;
      this._minutesWAFA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesWAFA.Border.RightColor = System.Drawing.Color.Black;
      this._minutesWAFA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesWAFA.Border.TopColor = System.Drawing.Color.Black;
      this._minutesWAFA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesWAFA.Height = 0.1875F;
      this._minutesWAFA.Left = 3.4375F;
      this._minutesWAFA.Name = "_minutesWAFA";
      resources.ApplyResources(this._minutesWAFA, "_minutesWAFA");
      this._minutesWAFA.Top = 1F;
      this._minutesWAFA.Width = 0.875F;
      // 
      // _minutesN1
      // 
      this._minutesN1.Border.BottomColor = System.Drawing.Color.Black;
      this._minutesN1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN1.Border.LeftColor = System.Drawing.Color.Black;
      this._minutesN1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN1.Border.RightColor = System.Drawing.Color.Black;
      this._minutesN1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN1.Border.TopColor = System.Drawing.Color.Black;
      this._minutesN1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN1.Height = 0.1875F;
      this._minutesN1.Left = 3.4375F;
      this._minutesN1.Name = "_minutesN1";
      resources.ApplyResources(this._minutesN1, "_minutesN1");
      this._minutesN1.Top = 1.1875F;
      this._minutesN1.Width = 0.875F;
      // 
      // _minutesN2
      // 
      this._minutesN2.Border.BottomColor = System.Drawing.Color.Black;
      this._minutesN2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN2.Border.LeftColor = System.Drawing.Color.Black;
      this._minutesN2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN2.Border.RightColor = System.Drawing.Color.Black;
      this._minutesN2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN2.Border.TopColor = System.Drawing.Color.Black;
      this._minutesN2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN2.Height = 0.1875F;
      this._minutesN2.Left = 3.4375F;
      this._minutesN2.Name = "_minutesN2";
      resources.ApplyResources(this._minutesN2, "_minutesN2");
      this._minutesN2.Top = 1.375F;
      this._minutesN2.Width = 0.875F;
      // 
      // _minutesN3
      // 
      this._minutesN3.Border.BottomColor = System.Drawing.Color.Black;
      this._minutesN3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN3.Border.LeftColor = System.Drawing.Color.Black;
      this._minutesN3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN3.Border.RightColor = System.Drawing.Color.Black;
      this._minutesN3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN3.Border.TopColor = System.Drawing.Color.Black;
      this._minutesN3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesN3.Height = 0.1875F;
      this._minutesN3.Left = 3.4375F;
      this._minutesN3.Name = "_minutesN3";
      resources.ApplyResources(this._minutesN3, "_minutesN3");
      this._minutesN3.Top = 1.5625F;
      this._minutesN3.Width = 0.875F;
      // 
      // _minutesREM
      // 
      this._minutesREM.Border.BottomColor = System.Drawing.Color.Black;
      this._minutesREM.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesREM.Border.LeftColor = System.Drawing.Color.Black;
      this._minutesREM.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesREM.Border.RightColor = System.Drawing.Color.Black;
      this._minutesREM.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesREM.Border.TopColor = System.Drawing.Color.Black;
      this._minutesREM.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesREM.Height = 0.1875F;
      this._minutesREM.Left = 3.4375F;
      this._minutesREM.Name = "_minutesREM";
      resources.ApplyResources(this._minutesREM, "_minutesREM");
      this._minutesREM.Top = 1.75F;
      this._minutesREM.Width = 0.875F;
      // 
      // _minutesNREM
      // 
      this._minutesNREM.Border.BottomColor = System.Drawing.Color.Black;
      this._minutesNREM.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesNREM.Border.LeftColor = System.Drawing.Color.Black;
      this._minutesNREM.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesNREM.Border.RightColor = System.Drawing.Color.Black;
      this._minutesNREM.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesNREM.Border.TopColor = System.Drawing.Color.Black;
      this._minutesNREM.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._minutesNREM.Height = 0.1875F;
      this._minutesNREM.Left = 3.4375F;
      this._minutesNREM.Name = "_minutesNREM";
      resources.ApplyResources(this._minutesNREM, "_minutesNREM");
      this._minutesNREM.Top = 1.9375F;
      this._minutesNREM.Width = 0.875F;
      // 
      // _p1TScT
      // 
      this._p1TScT.Border.BottomColor = System.Drawing.Color.Black;
      this._p1TScT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1TScT.Border.LeftColor = System.Drawing.Color.Black;
      this._p1TScT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1TScT.Border.RightColor = System.Drawing.Color.Black;
      this._p1TScT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1TScT.Border.TopColor = System.Drawing.Color.Black;
      this._p1TScT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1TScT.Height = 0.1875F;
      this._p1TScT.Left = 4.3125F;
      this._p1TScT.Name = "_p1TScT";
      resources.ApplyResources(this._p1TScT, "_p1TScT");
      this._p1TScT.Top = 0.25F;
      this._p1TScT.Width = 0.6875F;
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
            this._epochsTScT,
            this._epochsSPT,
            this._epochsTST,
            this._epochsWASO,
            this._epochsWAFA,
            this._epochsN1,
            this._epochsN2,
            this._epochsN3,
            this._epochsREM,
            this._epochsNREM,
            this._minutesTScT,
            this._minutesSPT,
            this._minutesTST,
            this._minutesWASO,
            this._minutesWAFA,
            this._minutesN1,
            this._minutesN2,
            this._minutesN3,
            this._minutesREM,
            this._minutesNREM,
            this._p1TScT,
            this._p1SPT,
            this._p1TST,
            this._p1WASO,
            this._p1WAFA,
            this._p1N1,
            this._p1N2,
            this._p1N3,
            this._p1REM,
            this._p1NREM,
            this._p2TScT,
            this._p2SPT,
            this._p2TST,
            this._p2WASO,
            this._p2WAFA,
            this._p2N1,
            this._p2N2,
            this._p2N3,
            this._p2REM,
            this._p2NREM,
            this._p3TScT,
            this._p3SPT,
            this._p3TST,
            this._p3WASO,
            this._p3WAFA,
            this._p3N1,
            this._p3N2,
            this._p3N3,
            this._p3REM,
            this._p3NREM,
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
      // field1
      // 
      this.field1.DefaultValue = null;
      this.field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
      this.field1.Formula = null;
      this.field1.Name = "field1";
      this.field1.Tag = null;
      // 
      // field2
      // 
      this.field2.DefaultValue = null;
      this.field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
      this.field2.Formula = null;
      this.field2.Name = "field2";
      this.field2.Tag = null;
      // 
      // _p1SPT
      // 
      this._p1SPT.Border.BottomColor = System.Drawing.Color.Black;
      this._p1SPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1SPT.Border.LeftColor = System.Drawing.Color.Black;
      this._p1SPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1SPT.Border.RightColor = System.Drawing.Color.Black;
      this._p1SPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1SPT.Border.TopColor = System.Drawing.Color.Black;
      this._p1SPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1SPT.Height = 0.1875F;
      this._p1SPT.Left = 4.3125F;
      this._p1SPT.Name = "_p1SPT";
      resources.ApplyResources(this._p1SPT, "_p1SPT");
      this._p1SPT.Top = 0.4375F;
      this._p1SPT.Width = 0.6875F;
      // 
      // _p1TST
      // 
      this._p1TST.Border.BottomColor = System.Drawing.Color.Black;
      this._p1TST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1TST.Border.LeftColor = System.Drawing.Color.Black;
      this._p1TST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1TST.Border.RightColor = System.Drawing.Color.Black;
      this._p1TST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1TST.Border.TopColor = System.Drawing.Color.Black;
      this._p1TST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1TST.Height = 0.1875F;
      this._p1TST.Left = 4.3125F;
      this._p1TST.Name = "_p1TST";
      resources.ApplyResources(this._p1TST, "_p1TST");
      this._p1TST.Top = 0.625F;
      this._p1TST.Width = 0.6875F;
      // 
      // _p1WASO
      // 
      this._p1WASO.Border.BottomColor = System.Drawing.Color.Black;
      this._p1WASO.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1WASO.Border.LeftColor = System.Drawing.Color.Black;
      this._p1WASO.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1WASO.Border.RightColor = System.Drawing.Color.Black;
      this._p1WASO.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1WASO.Border.TopColor = System.Drawing.Color.Black;
      this._p1WASO.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1WASO.Height = 0.1875F;
      this._p1WASO.Left = 4.3125F;
      this._p1WASO.Name = "_p1WASO";
      resources.ApplyResources(this._p1WASO, "_p1WASO");
      this._p1WASO.Top = 0.8125F;
      this._p1WASO.Width = 0.6875F;
      // 
      // _p1WAFA
      // 
      this._p1WAFA.Border.BottomColor = System.Drawing.Color.Black;
      this._p1WAFA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1WAFA.Border.LeftColor = System.Drawing.Color.Black;
      this._p1WAFA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1WAFA.Border.RightColor = System.Drawing.Color.Black;
      this._p1WAFA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1WAFA.Border.TopColor = System.Drawing.Color.Black;
      this._p1WAFA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1WAFA.Height = 0.1875F;
      this._p1WAFA.Left = 4.3125F;
      this._p1WAFA.Name = "_p1WAFA";
      resources.ApplyResources(this._p1WAFA, "_p1WAFA");
      this._p1WAFA.Top = 1F;
      this._p1WAFA.Width = 0.6875F;
      // 
      // _p1N1
      // 
      this._p1N1.Border.BottomColor = System.Drawing.Color.Black;
      this._p1N1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N1.Border.LeftColor = System.Drawing.Color.Black;
      this._p1N1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N1.Border.RightColor = System.Drawing.Color.Black;
      this._p1N1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N1.Border.TopColor = System.Drawing.Color.Black;
      this._p1N1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N1.Height = 0.1875F;
      this._p1N1.Left = 4.3125F;
      this._p1N1.Name = "_p1N1";
      resources.ApplyResources(this._p1N1, "_p1N1");
      this._p1N1.Top = 1.1875F;
      this._p1N1.Width = 0.6875F;
      // 
      // _p1N2
      // 
      this._p1N2.Border.BottomColor = System.Drawing.Color.Black;
      this._p1N2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N2.Border.LeftColor = System.Drawing.Color.Black;
      this._p1N2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N2.Border.RightColor = System.Drawing.Color.Black;
      this._p1N2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N2.Border.TopColor = System.Drawing.Color.Black;
      this._p1N2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N2.Height = 0.1875F;
      this._p1N2.Left = 4.3125F;
      this._p1N2.Name = "_p1N2";
      resources.ApplyResources(this._p1N2, "_p1N2");
      this._p1N2.Top = 1.375F;
      this._p1N2.Width = 0.6875F;
      // 
      // _p1N3
      // 
      this._p1N3.Border.BottomColor = System.Drawing.Color.Black;
      this._p1N3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N3.Border.LeftColor = System.Drawing.Color.Black;
      this._p1N3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N3.Border.RightColor = System.Drawing.Color.Black;
      this._p1N3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N3.Border.TopColor = System.Drawing.Color.Black;
      this._p1N3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1N3.Height = 0.1875F;
      this._p1N3.Left = 4.3125F;
      this._p1N3.Name = "_p1N3";
      resources.ApplyResources(this._p1N3, "_p1N3");
      this._p1N3.Top = 1.5625F;
      this._p1N3.Width = 0.6875F;
      // 
      // _p1REM
      // 
      this._p1REM.Border.BottomColor = System.Drawing.Color.Black;
      this._p1REM.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1REM.Border.LeftColor = System.Drawing.Color.Black;
      this._p1REM.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1REM.Border.RightColor = System.Drawing.Color.Black;
      this._p1REM.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1REM.Border.TopColor = System.Drawing.Color.Black;
      this._p1REM.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1REM.Height = 0.1875F;
      this._p1REM.Left = 4.3125F;
      this._p1REM.Name = "_p1REM";
      resources.ApplyResources(this._p1REM, "_p1REM");
      this._p1REM.Top = 1.75F;
      this._p1REM.Width = 0.6875F;
      // 
      // _p1NREM
      // 
      this._p1NREM.Border.BottomColor = System.Drawing.Color.Black;
      this._p1NREM.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1NREM.Border.LeftColor = System.Drawing.Color.Black;
      this._p1NREM.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1NREM.Border.RightColor = System.Drawing.Color.Black;
      this._p1NREM.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1NREM.Border.TopColor = System.Drawing.Color.Black;
      this._p1NREM.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p1NREM.Height = 0.1875F;
      this._p1NREM.Left = 4.3125F;
      this._p1NREM.Name = "_p1NREM";
      resources.ApplyResources(this._p1NREM, "_p1NREM");
      this._p1NREM.Top = 1.9375F;
      this._p1NREM.Width = 0.6875F;
      // 
      // _p2TScT
      // 
      this._p2TScT.Border.BottomColor = System.Drawing.Color.Black;
      this._p2TScT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2TScT.Border.LeftColor = System.Drawing.Color.Black;
      this._p2TScT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2TScT.Border.RightColor = System.Drawing.Color.Black;
      this._p2TScT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2TScT.Border.TopColor = System.Drawing.Color.Black;
      this._p2TScT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2TScT.Height = 0.1875F;
      this._p2TScT.Left = 5F;
      this._p2TScT.Name = "_p2TScT";
      resources.ApplyResources(this._p2TScT, "_p2TScT");
      this._p2TScT.Top = 0.25F;
      this._p2TScT.Width = 0.6875F;
      // 
      // _p2SPT
      // 
      this._p2SPT.Border.BottomColor = System.Drawing.Color.Black;
      this._p2SPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2SPT.Border.LeftColor = System.Drawing.Color.Black;
      this._p2SPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2SPT.Border.RightColor = System.Drawing.Color.Black;
      this._p2SPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2SPT.Border.TopColor = System.Drawing.Color.Black;
      this._p2SPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2SPT.Height = 0.1875F;
      this._p2SPT.Left = 5F;
      this._p2SPT.Name = "_p2SPT";
      resources.ApplyResources(this._p2SPT, "_p2SPT");
      this._p2SPT.Top = 0.4375F;
      this._p2SPT.Width = 0.6875F;
      // 
      // _p2TST
      // 
      this._p2TST.Border.BottomColor = System.Drawing.Color.Black;
      this._p2TST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2TST.Border.LeftColor = System.Drawing.Color.Black;
      this._p2TST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2TST.Border.RightColor = System.Drawing.Color.Black;
      this._p2TST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2TST.Border.TopColor = System.Drawing.Color.Black;
      this._p2TST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2TST.Height = 0.1875F;
      this._p2TST.Left = 5F;
      this._p2TST.Name = "_p2TST";
      resources.ApplyResources(this._p2TST, "_p2TST");
      this._p2TST.Top = 0.625F;
      this._p2TST.Width = 0.6875F;
      // 
      // _p2WASO
      // 
      this._p2WASO.Border.BottomColor = System.Drawing.Color.Black;
      this._p2WASO.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2WASO.Border.LeftColor = System.Drawing.Color.Black;
      this._p2WASO.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2WASO.Border.RightColor = System.Drawing.Color.Black;
      this._p2WASO.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2WASO.Border.TopColor = System.Drawing.Color.Black;
      this._p2WASO.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2WASO.Height = 0.1875F;
      this._p2WASO.Left = 5F;
      this._p2WASO.Name = "_p2WASO";
      resources.ApplyResources(this._p2WASO, "_p2WASO");
      this._p2WASO.Top = 0.8125F;
      this._p2WASO.Width = 0.6875F;
      // 
      // _p2WAFA
      // 
      this._p2WAFA.Border.BottomColor = System.Drawing.Color.Black;
      this._p2WAFA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2WAFA.Border.LeftColor = System.Drawing.Color.Black;
      this._p2WAFA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2WAFA.Border.RightColor = System.Drawing.Color.Black;
      this._p2WAFA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2WAFA.Border.TopColor = System.Drawing.Color.Black;
      this._p2WAFA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2WAFA.Height = 0.1875F;
      this._p2WAFA.Left = 5F;
      this._p2WAFA.Name = "_p2WAFA";
      resources.ApplyResources(this._p2WAFA, "_p2WAFA");
      this._p2WAFA.Top = 1F;
      this._p2WAFA.Width = 0.6875F;
      // 
      // _p2N1
      // 
      this._p2N1.Border.BottomColor = System.Drawing.Color.Black;
      this._p2N1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N1.Border.LeftColor = System.Drawing.Color.Black;
      this._p2N1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N1.Border.RightColor = System.Drawing.Color.Black;
      this._p2N1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N1.Border.TopColor = System.Drawing.Color.Black;
      this._p2N1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N1.Height = 0.1875F;
      this._p2N1.Left = 5F;
      this._p2N1.Name = "_p2N1";
      resources.ApplyResources(this._p2N1, "_p2N1");
      this._p2N1.Top = 1.1875F;
      this._p2N1.Width = 0.6875F;
      // 
      // _p2N2
      // 
      this._p2N2.Border.BottomColor = System.Drawing.Color.Black;
      this._p2N2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N2.Border.LeftColor = System.Drawing.Color.Black;
      this._p2N2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N2.Border.RightColor = System.Drawing.Color.Black;
      this._p2N2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N2.Border.TopColor = System.Drawing.Color.Black;
      this._p2N2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N2.Height = 0.1875F;
      this._p2N2.Left = 5F;
      this._p2N2.Name = "_p2N2";
      resources.ApplyResources(this._p2N2, "_p2N2");
      this._p2N2.Top = 1.375F;
      this._p2N2.Width = 0.6875F;
      // 
      // _p2N3
      // 
      this._p2N3.Border.BottomColor = System.Drawing.Color.Black;
      this._p2N3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N3.Border.LeftColor = System.Drawing.Color.Black;
      this._p2N3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N3.Border.RightColor = System.Drawing.Color.Black;
      this._p2N3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N3.Border.TopColor = System.Drawing.Color.Black;
      this._p2N3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2N3.Height = 0.1875F;
      this._p2N3.Left = 5F;
      this._p2N3.Name = "_p2N3";
      resources.ApplyResources(this._p2N3, "_p2N3");
      this._p2N3.Top = 1.5625F;
      this._p2N3.Width = 0.6875F;
      // 
      // _p2REM
      // 
      this._p2REM.Border.BottomColor = System.Drawing.Color.Black;
      this._p2REM.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2REM.Border.LeftColor = System.Drawing.Color.Black;
      this._p2REM.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2REM.Border.RightColor = System.Drawing.Color.Black;
      this._p2REM.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2REM.Border.TopColor = System.Drawing.Color.Black;
      this._p2REM.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2REM.Height = 0.1875F;
      this._p2REM.Left = 5F;
      this._p2REM.Name = "_p2REM";
      resources.ApplyResources(this._p2REM, "_p2REM");
      this._p2REM.Top = 1.75F;
      this._p2REM.Width = 0.6875F;
      // 
      // _p2NREM
      // 
      this._p2NREM.Border.BottomColor = System.Drawing.Color.Black;
      this._p2NREM.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2NREM.Border.LeftColor = System.Drawing.Color.Black;
      this._p2NREM.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2NREM.Border.RightColor = System.Drawing.Color.Black;
      this._p2NREM.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2NREM.Border.TopColor = System.Drawing.Color.Black;
      this._p2NREM.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p2NREM.Height = 0.1875F;
      this._p2NREM.Left = 5F;
      this._p2NREM.Name = "_p2NREM";
      resources.ApplyResources(this._p2NREM, "_p2NREM");
      this._p2NREM.Top = 1.9375F;
      this._p2NREM.Width = 0.6875F;
      // 
      // _p3TScT
      // 
      this._p3TScT.Border.BottomColor = System.Drawing.Color.Black;
      this._p3TScT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3TScT.Border.LeftColor = System.Drawing.Color.Black;
      this._p3TScT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3TScT.Border.RightColor = System.Drawing.Color.Black;
      this._p3TScT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3TScT.Border.TopColor = System.Drawing.Color.Black;
      this._p3TScT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3TScT.Height = 0.1875F;
      this._p3TScT.Left = 5.6875F;
      this._p3TScT.Name = "_p3TScT";
      resources.ApplyResources(this._p3TScT, "_p3TScT");
      this._p3TScT.Top = 0.25F;
      this._p3TScT.Width = 0.6875F;
      // 
      // _p3SPT
      // 
      this._p3SPT.Border.BottomColor = System.Drawing.Color.Black;
      this._p3SPT.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3SPT.Border.LeftColor = System.Drawing.Color.Black;
      this._p3SPT.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3SPT.Border.RightColor = System.Drawing.Color.Black;
      this._p3SPT.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3SPT.Border.TopColor = System.Drawing.Color.Black;
      this._p3SPT.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3SPT.Height = 0.1875F;
      this._p3SPT.Left = 5.6875F;
      this._p3SPT.Name = "_p3SPT";
      resources.ApplyResources(this._p3SPT, "_p3SPT");
      this._p3SPT.Top = 0.4375F;
      this._p3SPT.Width = 0.6875F;
      // 
      // _p3TST
      // 
      this._p3TST.Border.BottomColor = System.Drawing.Color.Black;
      this._p3TST.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3TST.Border.LeftColor = System.Drawing.Color.Black;
      this._p3TST.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3TST.Border.RightColor = System.Drawing.Color.Black;
      this._p3TST.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3TST.Border.TopColor = System.Drawing.Color.Black;
      this._p3TST.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3TST.Height = 0.1875F;
      this._p3TST.Left = 5.6875F;
      this._p3TST.Name = "_p3TST";
      resources.ApplyResources(this._p3TST, "_p3TST");
      this._p3TST.Top = 0.625F;
      this._p3TST.Width = 0.6875F;
      // 
      // _p3WASO
      // 
      this._p3WASO.Border.BottomColor = System.Drawing.Color.Black;
      this._p3WASO.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3WASO.Border.LeftColor = System.Drawing.Color.Black;
      this._p3WASO.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3WASO.Border.RightColor = System.Drawing.Color.Black;
      this._p3WASO.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3WASO.Border.TopColor = System.Drawing.Color.Black;
      this._p3WASO.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3WASO.Height = 0.1875F;
      this._p3WASO.Left = 5.6875F;
      this._p3WASO.Name = "_p3WASO";
      resources.ApplyResources(this._p3WASO, "_p3WASO");
      this._p3WASO.Top = 0.8125F;
      this._p3WASO.Width = 0.6875F;
      // 
      // _p3WAFA
      // 
      this._p3WAFA.Border.BottomColor = System.Drawing.Color.Black;
      this._p3WAFA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3WAFA.Border.LeftColor = System.Drawing.Color.Black;
      this._p3WAFA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3WAFA.Border.RightColor = System.Drawing.Color.Black;
      this._p3WAFA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3WAFA.Border.TopColor = System.Drawing.Color.Black;
      this._p3WAFA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3WAFA.Height = 0.1875F;
      this._p3WAFA.Left = 5.6875F;
      this._p3WAFA.Name = "_p3WAFA";
      resources.ApplyResources(this._p3WAFA, "_p3WAFA");
      this._p3WAFA.Top = 1F;
      this._p3WAFA.Width = 0.6875F;
      // 
      // _p3N1
      // 
      this._p3N1.Border.BottomColor = System.Drawing.Color.Black;
      this._p3N1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N1.Border.LeftColor = System.Drawing.Color.Black;
      this._p3N1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N1.Border.RightColor = System.Drawing.Color.Black;
      this._p3N1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N1.Border.TopColor = System.Drawing.Color.Black;
      this._p3N1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N1.Height = 0.1875F;
      this._p3N1.Left = 5.6875F;
      this._p3N1.Name = "_p3N1";
      resources.ApplyResources(this._p3N1, "_p3N1");
      this._p3N1.Top = 1.1875F;
      this._p3N1.Width = 0.6875F;
      // 
      // _p3N2
      // 
      this._p3N2.Border.BottomColor = System.Drawing.Color.Black;
      this._p3N2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N2.Border.LeftColor = System.Drawing.Color.Black;
      this._p3N2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N2.Border.RightColor = System.Drawing.Color.Black;
      this._p3N2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N2.Border.TopColor = System.Drawing.Color.Black;
      this._p3N2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N2.Height = 0.1875F;
      this._p3N2.Left = 5.6875F;
      this._p3N2.Name = "_p3N2";
      resources.ApplyResources(this._p3N2, "_p3N2");
      this._p3N2.Top = 1.375F;
      this._p3N2.Width = 0.6875F;
      // 
      // _p3N3
      // 
      this._p3N3.Border.BottomColor = System.Drawing.Color.Black;
      this._p3N3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N3.Border.LeftColor = System.Drawing.Color.Black;
      this._p3N3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N3.Border.RightColor = System.Drawing.Color.Black;
      this._p3N3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N3.Border.TopColor = System.Drawing.Color.Black;
      this._p3N3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3N3.Height = 0.1875F;
      this._p3N3.Left = 5.6875F;
      this._p3N3.Name = "_p3N3";
      resources.ApplyResources(this._p3N3, "_p3N3");
      this._p3N3.Top = 1.5625F;
      this._p3N3.Width = 0.6875F;
      // 
      // _p3REM
      // 
      this._p3REM.Border.BottomColor = System.Drawing.Color.Black;
      this._p3REM.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3REM.Border.LeftColor = System.Drawing.Color.Black;
      this._p3REM.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3REM.Border.RightColor = System.Drawing.Color.Black;
      this._p3REM.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3REM.Border.TopColor = System.Drawing.Color.Black;
      this._p3REM.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3REM.Height = 0.1875F;
      this._p3REM.Left = 5.6875F;
      this._p3REM.Name = "_p3REM";
      resources.ApplyResources(this._p3REM, "_p3REM");
      this._p3REM.Top = 1.75F;
      this._p3REM.Width = 0.6875F;
      // 
      // _p3NREM
      // 
      this._p3NREM.Border.BottomColor = System.Drawing.Color.Black;
      this._p3NREM.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3NREM.Border.LeftColor = System.Drawing.Color.Black;
      this._p3NREM.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3NREM.Border.RightColor = System.Drawing.Color.Black;
      this._p3NREM.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3NREM.Border.TopColor = System.Drawing.Color.Black;
      this._p3NREM.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
      this._p3NREM.Height = 0.1875F;
      this._p3NREM.Left = 5.6875F;
      this._p3NREM.Name = "_p3NREM";
      resources.ApplyResources(this._p3NREM, "_p3NREM");
      this._p3NREM.Top = 1.9375F;
      this._p3NREM.Width = 0.6875F;
      // 
      // SleepSummaryReportPart
      // 
      this.MasterReport = false;
      this.CalculatedFields.Add(this.field1);
      this.CalculatedFields.Add(this.field2);
      this.PageSettings.PaperHeight = 10.5F;
      this.PageSettings.PaperWidth = 7.25F;
      this.Sections.Add(this.detail);
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font" +
                  "-size: 10pt; color: Black; ", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
      this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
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
      ((System.ComponentModel.ISupportInitialize)(this._epochsTScT)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsSPT)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsTST)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsWASO)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsWAFA)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsN1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsN2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsN3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsREM)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epochsNREM)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesTScT)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesSPT)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesTST)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesWASO)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesWAFA)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesN1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesN2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesN3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesREM)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._minutesNREM)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1TScT)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1SPT)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1TST)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1WASO)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1WAFA)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1N1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1N2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1N3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1REM)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p1NREM)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2TScT)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2SPT)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2TST)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2WASO)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2WAFA)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2N1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2N2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2N3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2REM)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p2NREM)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3TScT)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3SPT)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3TST)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3WASO)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3WAFA)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3N1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3N2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3N3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3REM)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._p3NREM)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

    }
    #endregion

    /// <summary>
    /// The only section added to the report; its Format event drives all text updates.
    /// </summary>
    private Detail detail;
    private System.ComponentModel.IContainer components;
    private Line line1;
    private Line line2;
    private Line line3;
    private Field field1;
    private Field field2;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private Label label5;
    private Label label6;
    private Label label7;
    private Label label8;
    private Label label9;
    private Label label10;
    private Label label11;
    private Label label12;
    private Label label13;
    private Label label14;
    private Label label15;
    /// <summary>
    /// Text boxes form a grid: the prefix picks the column (epochs, minutes, p1, p2, p3) and the
    /// suffix picks the row, and both match the positions set in InitializeComponent.
    /// </summary>
    private TextBox _epochsTScT;
    private TextBox _epochsSPT;
    private TextBox _epochsTST;
    private TextBox _epochsWASO;
    private TextBox _epochsWAFA;
    private TextBox _epochsN1;
    private TextBox _epochsN2;
    private TextBox _epochsN3;
    private TextBox _epochsREM;
    private TextBox _epochsNREM;
    private TextBox _minutesTScT;
    private TextBox _minutesSPT;
    private TextBox _minutesTST;
    private TextBox _minutesWASO;
    private TextBox _minutesWAFA;
    private TextBox _minutesN1;
    private TextBox _minutesN2;
    private TextBox _minutesN3;
    private TextBox _minutesREM;
    private TextBox _minutesNREM;
    private TextBox _p1TScT;
    private TextBox _p1SPT;
    private TextBox _p1TST;
    private TextBox _p1WASO;
    private TextBox _p1WAFA;
    private TextBox _p1N1;
    private TextBox _p1N2;
    private TextBox _p1N3;
    private TextBox _p1REM;
    private TextBox _p1NREM;
    private TextBox _p2TScT;
    private TextBox _p2SPT;
    private TextBox _p2TST;
    private TextBox _p2WASO;
    private TextBox _p2WAFA;
    private TextBox _p2N1;
    private TextBox _p2N2;
    private TextBox _p2N3;
    private TextBox _p2REM;
    private TextBox _p2NREM;
    private TextBox _p3TScT;
    private TextBox _p3SPT;
    private TextBox _p3TST;
    private TextBox _p3WASO;
    private TextBox _p3WAFA;
    private TextBox _p3N1;
    private TextBox _p3N2;
    private TextBox _p3N3;
    private TextBox _p3REM;
    private TextBox _p3NREM;
		#endregion
	}
}
