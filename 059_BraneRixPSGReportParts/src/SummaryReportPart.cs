/*
 * Fills the labels of a one-page sleep-study summary with text computed from the recording when
 * the report's detail section is formatted. detail_Format does nothing unless the workspace is
 * loaded, in which case it runs a fixed sequence of steps. InternalInitialize first stores the
 * bradycardia and tachycardia marker types of the pulse and heart-rate signals in two fields, and
 * PopulatePositionInformation reads those fields later. The statistics come from the in-bed set,
 * narrowed by marker type, body position or value range. Labels whose data is absent keep whatever
 * text they had from the layout.
 */
using System;
using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using DataDynamics.ActiveReports.Document;

namespace BraneRix.PSGReportParts
{
  public partial class SummaryReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
  {
    /// <summary>
    /// Workspace access for InternalInitialize and the oximetry step.
    /// </summary>
    private IReportContext _context;
    /// <summary>
    /// Arrhythmia (bradycardia or tachycardia) bits of the pulse signal's type. Stays null until a
    /// pulse signal is found; while null, the per-position pulse counts are not written.
    /// </summary>
    private Expression _pulseMarkers;
    /// <summary>
    /// Same as the pulse field, but taken from the heart-rate signal; null skips the per-position
    /// heart counts.
    /// </summary>
    private Expression _heartMarkers;
    private Detail detail;
    private System.ComponentModel.IContainer components;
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
    private Label label16;
    private Label label17;
    private Label _lastNameLabel;
    private Label _firstNameLabel;
    private Label _dobLabel;
    private Label _heightLabel;
    private Label _weightLabel;
    private Label _ageLabel;
    private Label _bmiLabel;
    private Label _info1Label;
    private Label _caseRecordedOnLabel;
    private Label _idNumberLabel;
    private Label _info2Label;
    private Label label18;
    private Label label19;
    private Label label20;
    private Label label21;
    private Label label22;
    private Label label23;
    private Label _totalEventsAandH;
    private Label label25;
    private Label _timeInEventsAandH;
    private Label _averageEventDurationAandH;
    private Label _indexAandH;
    private Label _adjustedIndexAandH;
    private Label _longestEventAandH;
    private Label _totalEventsAorH;
    private Label label32;
    private Label _timeInEventsAorH;
    private Label _averageEventDurationAorH;
    private Label _indexAorH;
    private Label _adjustedIndexAorH;
    private Label _longestEventAorH;
    private Label _totalEventsDesat;
    private Label label39;
    private Label _timeInEventsDesats;
    private Label _averageEventDurationDesat;
    private Label _indexDesats;
    private Label _adjustedIndexDesats;
    private Label _longestEventDesats;
    private Label _totalEventsSnores;
    private Label label46;
    private Label _timeInEventsSnores;
    private Label _averageEventDurationSnores;
    private Label _indexSnores;
    private Label _adjustedIndexSnores;
    private Label _longestEventSnores;
    private Label _totalEventsHeart;
    private Label label53;
    private Label _timeInEventsHeart;
    private Label _averageEventDurationHeart;
    private Label _indexHeart;
    private Label _adjustedIndexHeart;
    private Label _longestEventHeart;
    private Label _totalEventsPulse;
    private Label _timeInEventsPulse;
    private Label _averageEventDurationPulse;
    private Label _indexPulse;
    private Label _adjustedIndexPulse;
    private Label _longestEventPulse;
    private Label _totalEventsAwakenings;
    private Label label66;
    private Label _timeInEventsAwakenings;
    private Label _averageEventDurationAwakenings;
    private Label _indexAwakenings;
    private Label _adjustedIndexAwakenings;
    private Label _longestEventAwakenings;
    private Label label72;
    private Label label73;
    private Label label74;
    private Label label75;
    private Label label76;
    private Label label77;
    private Label label78;
    private Label _countAandHSupine;
    private Label label80;
    private Label _countAandHProne;
    private Label _countAandHLeft;
    private Label _countAandHRight;
    private Label _countAorHSupine;
    private Label label87;
    private Label _countAorHProne;
    private Label _countAorHLeft;
    private Label _countAorHRight;
    private Label _countDesatsSupine;
    private Label label94;
    private Label _countDesatsProne;
    private Label _countDesatsLeft;
    private Label _countDesatsRight;
    private Label _countSnoresSupine;
    private Label label101;
    private Label _countSnoresProne;
    private Label _countSnoresLeft;
    private Label _countSnoresRight;
    private Label _countHeartSupine;
    private Label label108;
    private Label _countHeartProne;
    private Label _countHeartLeft;
    private Label _countHeartRight;
    private Label _countPulseSupine;
    private Label _countPulseProne;
    private Label _countPulseLeft;
    private Label _countPulseRight;
    private Label _countAwakeningSupine;
    private Label label121;
    private Label _countAwakeningProne;
    private Label _countAwakeningLeft;
    private Label _countAwakeningRight;
    private Label label84;
    private Label label85;
    private Label _indexAHSupine;
    private Label _indexAHProne;
    private Label _indexAHLeft;
    private Label _indexAHRight;
    private Label label105;
    private Label label106;
    private Label label112;
    private Label label113;
    private Label _oximetryEventsTotal;
    private Label _oximetryAverageLowO2;
    private Label _oximetryEventsLT90;
    private Label _oximetryAverageLow02LT90;
    private Label _oximetryTimeBelow90;
    private Label _oximetryBasalO2;
    private Label _oximetryMinimumO2;
    private Label label130;
    private Label _activitySleepTime;
    private Label label132;
    private Label _activitySleepOnset;
    private Label label134;
    private Label _activitySleepEfficecny;
    private Shape shape1;
    private Shape shape2;
    private Shape shape3;
    private Shape shape4;
    private Label label24;
    private Label _artifactualAandH;
    private Label _artifactualDesats;
    private Label label29;
    private Label _artifactualHeart;
    private Label _artifactualPulse;
    private Label label33;
    private Label _companyNameLabel;
    private Line line1;

    /// <summary>
    /// Builds the controls, then resizes two labels and applies translations. The resizing must
    /// come after InitializeComponent, because the labels do not exist before it.
    /// </summary>
    public SummaryReportPart()
    {
      InitializeComponent();
      // Doubles label2's designed width, then widens label75 by 0.3 layout units.
      label2.Width *= 2;
      label75.Width += 0.3f;
      // Translates the texts of the detail section's controls once, at construction.
      Utils.UpdateTranslations(detail.Controls);
    }

    /// <summary>
    /// Always returns false, so this part makes no request to be kept with the part that follows
    /// it.
    /// </summary>
    public bool KeepWithNext
    {
      get { return false; }
    }

    /// <summary>
    /// Runs when the detail section is formatted. Without a loaded workspace, every label keeps its
    /// designed text. InternalInitialize must run before PopulatePositionInformation, because the
    /// position counts read the marker fields that it sets.
    /// </summary>
    private void detail_Format(object sender, EventArgs e)
    {
      if (Context.Workspace != null && Context.Workspace.IsLoaded)
      {
        InternalInitialize();
        PopulateCompanyName();
        PopulatePatientInformation();
        PopulateSummaryInformation();
        PopulatePositionInformation();
        PopulateOximetryInformation();
        PopulateActivityInformation();
      }
    }

    /// <summary>
    /// Builds a multi-line header that starts with the company name. The address, web site and
    /// email are each appended on a new line, in that order, but only when non-empty. For example,
    /// a name plus an email with no address or web site gives two lines. If the settings object is
    /// null, nothing is changed.
    /// </summary>
    private void PopulateCompanyName()
    {
      if (Context.Workspace.Application.Settings != null)
      {
        if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyName))
        {
          string text = Context.Workspace.Application.Settings.CompanyName;
          if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyAddress))
          {
            text += Environment.NewLine;
            text += Context.Workspace.Application.Settings.CompanyAddress;
          }
          if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyWebSite))
          {
            text += Environment.NewLine;
            text += Context.Workspace.Application.Settings.CompanyWebSite;
          }
          if (!String.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyEmail))
          {
            text += Environment.NewLine;
            text += Context.Workspace.Application.Settings.CompanyEmail;
          }
          _companyNameLabel.Text = text;
        }
        else
        {
          // With no company name, the header label is emptied and hidden. label1 then grows by the
          // hidden label's width so that it fills the freed space.
          _companyNameLabel.Text = String.Empty;
          _companyNameLabel.Visible = false;
          label1.Width = label1.Width + _companyNameLabel.Width;
        }
      }
    }

    /// <summary>
    /// Looks up the pulse and heart-rate signals and masks each one's type down to its
    /// bradycardia/tachycardia flags. If a signal is missing, its field is left as it was.
    /// </summary>
    private void InternalInitialize()
    {
      ISignal pulseSignal = SignalUtility.GetPulseSignal(_context.Workspace);
      if (pulseSignal != null)
      {
        _pulseMarkers = pulseSignal.Info.Type & (FullTypes.Arrhythmia.Bradycardia | FullTypes.Arrhythmia.Tachycardia);
      }

      // The heart-rate signal is looked up by indexing the recording's signals with the set of
      // heart-rate signal types.
      ISignal heartSignal = _context.Workspace.Recording.Signals[SignalTypeUtilities.GetHeartRateSignalTypes()];
      if (heartSignal != null)
      {
        _heartMarkers = heartSignal.Info.Type & (FullTypes.Arrhythmia.Bradycardia | FullTypes.Arrhythmia.Tachycardia);
      }
    }

    /// <summary>
    /// Derives sleep time, sleep onset and sleep efficiency from the in-bed periods and their
    /// movement-free part.
    /// </summary>
    private void PopulateActivityInformation()
    {
      IStatistics inBed = StatsInPeriod.InBed;
      // Sleep time is the total in-bed duration, shown in hours.
      _activitySleepTime.Text = ReportFormat.DurationHours(inBed.Periods.TotalDuration);

      // Narrows the in-bed statistics to the periods that are not covered by movement markers.
      IStatistics wakeups = inBed[!FullTypes.Activity.Movement];
      // Onset is the start of the movement-free periods minus the start of in-bed. For example, in
      // bed at 22:00 and movement-free from 22:20 gives 20 minutes.
      _activitySleepOnset.Text = ReportFormat.DurationMinutes(wakeups.Periods.From - StatsInPeriod.InBed.Periods.From, false);
      // Efficiency is the share of in-bed time that is movement-free. For example, 6 movement-free
      // hours out of 8 in-bed hours gives 75 %.
      _activitySleepEfficecny.Text = ReportFormat.Percentage(wakeups.Periods.PercentageOf(StatsInPeriod.InBed.Periods), false);
    }

    /// <summary>
    /// The drop count is written even when there is no saturation signal. All other oximetry labels
    /// are written only when a saturation signal exists.
    /// </summary>
    private void PopulateOximetryInformation()
    {
      IStatistics inBed = StatsInPeriod.InBed;
      _oximetryEventsTotal.Text = ReportFormat.Count(inBed.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);

      ISignal saturation = SignalUtility.GetSaturationSignal(_context.Workspace);
      if (saturation != null)
      {
        // Holds one statistics entry per desaturation marker, so each entry's Min is the lowest
        // saturation reached during that drop.
        ISignalStatistics[] all = inBed[FullTypes.OxygenSaturation.Drop].Signal(saturation).All;
        double sumAllMin = 0, sumLT90Min = 0;
        int countAllMin = 0, countLT90 = 0;

        foreach (ISignalStatistics one in all)
        {
          // NaN minima are skipped, so they count toward neither average. For example, minima of
          // 88, 92 and NaN give an overall average of 90 over 2 drops, and a below-90 average of
          // 88 over 1 drop.
          double value = one.Min.Value;
          if (!Double.IsNaN(value))
          {
            sumAllMin += value;
            countAllMin++;
            if (value < 90)
            {
              sumLT90Min += value;
              countLT90++;
            }
          }
        }

        // The averages are written only when at least one value went into them, which avoids
        // dividing by zero. With no drop below 90, both the below-90 average and the below-90
        // count keep their designed text.
        if (countAllMin > 0)
        {
          _oximetryAverageLowO2.Text = ReportFormat.Value0(sumAllMin / countAllMin);
        }
        if (countLT90 > 0)
        {
          _oximetryAverageLow02LT90.Text = ReportFormat.Value0(sumLT90Min / countLT90);
          _oximetryEventsLT90.Text = ReportFormat.Count(countLT90);
        } 

        // Keeps only samples above 50 and up to 100, so out-of-range readings do not affect the
        // minimum or the time below 90.
        ISignalStatistics stats = inBed.Signal(saturation)[x => x > 50 && x <= 100];
        _oximetryMinimumO2.Text = ReportFormat.Value0(stats.Min.Value);
        // Time below 90 is taken from the already range-filtered samples, then filtered further to
        // values under 90, and shown in minutes.
        _oximetryTimeBelow90.Text = ReportFormat.DurationMinutes(stats[x => x < 90].Periods.TotalDuration, false);

        // Basal periods are the in-bed span with every drop marker widened by 40 seconds removed.
        // The inversion is done within the enclosing in-bed span, so it gives the time away from
        // desaturations.
        Periods basalO2periods = inBed[FullTypes.OxygenSaturation.Drop].ExpandMarkerPeriodsBy(TimeSpan.FromSeconds(40)).Periods.Content.Inverted(inBed.Periods.Content.Enclosing);
        // Basal saturation is the average of the in-range samples that fall inside those basal
        // periods.
        stats = inBed[basalO2periods].Signal(saturation)[x => x > 50 && x <= 100];
        _oximetryBasalO2.Text = ReportFormat.Value0(stats.Average);
      }
    }

    /// <summary>
    /// Repeats the same block for the supine, prone, left and right positions, each time narrowing
    /// the in-bed statistics to that position. The four blocks differ only in the position type and
    /// the labels they write, so any change to one should be mirrored in the others.
    /// </summary>
    private void PopulatePositionInformation()
    {
      IStatistics inBed = StatsInPeriod.InBed;
      IStatistics inSitu = inBed[FullTypes.Position.Supine];
      // The apnea-or-hypopnea index is the per-hour rate of those markers within the periods spent
      // in this position.
      _indexAHSupine.Text = ReportFormat.Index0(inSitu.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour);
      _countAandHSupine.Text = ReportFormat.Count(inSitu.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
      // Writes the apnea and hypopnea counts separately as "(apneas/hypopneas)". For example, 3
      // apneas and 5 hypopneas give "(3/5)".
      _countAorHSupine.Text = string.Format("({0}/{1})", ReportFormat.Count(inSitu.Markers[Types.Apnea].Periods.Count), ReportFormat.Count(inSitu.Markers[Types.Hypopnea].Periods.Count));
      _countDesatsSupine.Text = ReportFormat.Count(inSitu.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
      _countSnoresSupine.Text = ReportFormat.Count(inSitu.Markers[FullTypes.Snore.Train].Periods.Count);
      // Awakenings are counted as movement markers within this position.
      _countAwakeningSupine.Text = ReportFormat.Count(inSitu.Markers[FullTypes.Activity.Movement].Periods.Count);
      // The pulse and heart counts are written only when the matching marker types are known.
      // Otherwise those labels keep their designed text.
      if (_pulseMarkers != null)
      {
        _countPulseSupine.Text = ReportFormat.Count(inSitu.Markers[_pulseMarkers].Periods.Count);
      }
      if (_heartMarkers != null)
      {
        _countHeartSupine.Text = ReportFormat.Count(inSitu.Markers[_heartMarkers].Periods.Count);
      }

      inSitu = inBed[FullTypes.Position.Prone];
      _indexAHProne.Text = ReportFormat.Index0(inSitu.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour);
      _countAandHProne.Text = ReportFormat.Count(inSitu.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
      _countAorHProne.Text = string.Format("({0}/{1})", ReportFormat.Count(inSitu.Markers[Types.Apnea].Periods.Count), ReportFormat.Count(inSitu.Markers[Types.Hypopnea].Periods.Count));
      _countDesatsProne.Text = ReportFormat.Count(inSitu.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
      _countSnoresProne.Text = ReportFormat.Count(inSitu.Markers[FullTypes.Snore.Train].Periods.Count);
      _countAwakeningProne.Text = ReportFormat.Count(inSitu.Markers[FullTypes.Activity.Movement].Periods.Count);
      if (_pulseMarkers != null)
      {
        _countPulseProne.Text = ReportFormat.Count(inSitu.Markers[_pulseMarkers].Periods.Count);
      }
      if (_heartMarkers != null)
      {
        _countHeartProne.Text = ReportFormat.Count(inSitu.Markers[_heartMarkers].Periods.Count);
      }

      inSitu = inBed[FullTypes.Position.Left];
  		_indexAHLeft.Text = ReportFormat.Index0(inSitu.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour);
    	_countAandHLeft.Text = ReportFormat.Count(inSitu.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
      _countAorHLeft.Text = string.Format("({0}/{1})", ReportFormat.Count(inSitu.Markers[Types.Apnea].Periods.Count), ReportFormat.Count(inSitu.Markers[Types.Hypopnea].Periods.Count));
      _countDesatsLeft.Text = ReportFormat.Count(inSitu.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
      _countSnoresLeft.Text = ReportFormat.Count(inSitu.Markers[FullTypes.Snore.Train].Periods.Count);
      _countAwakeningLeft.Text = ReportFormat.Count(inSitu.Markers[FullTypes.Activity.Movement].Periods.Count);
      if (_pulseMarkers != null)
      {
        _countPulseLeft.Text = ReportFormat.Count(inSitu.Markers[_pulseMarkers].Periods.Count);
      }
      if (_heartMarkers != null)
      {
        _countHeartLeft.Text = ReportFormat.Count(inSitu.Markers[_heartMarkers].Periods.Count);
      }

      inSitu = inBed[FullTypes.Position.Right];
      _indexAHRight.Text = ReportFormat.Index0(inSitu.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour);
    	_countAandHRight.Text = ReportFormat.Count(inSitu.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
      _countAorHRight.Text = string.Format("({0}/{1})", ReportFormat.Count(inSitu.Markers[Types.Apnea].Periods.Count), ReportFormat.Count(inSitu.Markers[Types.Hypopnea].Periods.Count));
      _countDesatsRight.Text = ReportFormat.Count(inSitu.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
      _countSnoresRight.Text = ReportFormat.Count(inSitu.Markers[FullTypes.Snore.Train].Periods.Count);
      _countAwakeningRight.Text = ReportFormat.Count(inSitu.Markers[FullTypes.Activity.Movement].Periods.Count);
      if (_pulseMarkers != null)
      {
        _countPulseRight.Text = ReportFormat.Count(inSitu.Markers[_pulseMarkers].Periods.Count);
      }
      if (_heartMarkers != null)
      {
        _countHeartRight.Text = ReportFormat.Count(inSitu.Markers[_heartMarkers].Periods.Count);
      }
    }
  }
}
