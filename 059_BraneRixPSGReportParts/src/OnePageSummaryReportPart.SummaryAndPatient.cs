/*
 * Fills the labels of a one-page report with breathing, oxygen-saturation, pulse and movement
 * event figures taken from the in-bed statistics of the report period, and with subject details
 * from the recording. Each populate method reads StatsInPeriod.InBed, formats numbers through
 * ReportFormat and writes the result into a label's Text. Positions, event types and combined
 * event kinds are picked by indexing the statistics with type flags, so one IStatistics object
 * yields every row and column. StatsInPeriod and Context must be set before the populate methods
 * run, because they dereference both without checks. Dispose releases the designer component
 * container.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.Chart;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using System.Linq;
using System.Xml.XPath;

namespace BraneRix.PSGReportParts
{
    public partial class OnePageSummaryReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        /// <see cref="IReportPart.StatsInPeriod"/>
        public StatsInPeriod StatsInPeriod { get; set; }

        /// <see cref="IReportPart.Context"/>
        public IReportContext Context
        {
            // The property only wraps _context, so methods in this class that read Context or
            // _context see the same value.
            get { return _context; }
            set { _context = value; }
        }

        /// <summary>
        /// Fills a per-position table for the supine, prone, left and right positions. Each block
        /// slices the in-bed statistics by position and fills the same set of cells: apnea-hypopnea
        /// index and count, the apnea subtypes, hypopnea, desaturation count and index, snore and
        /// paradoxical time shares, and average SpO2. Each block reads `stats` on its own, so the
        /// four blocks can be reordered.
        /// </summary>
        private void PopulatePositionSummaryInformation()
        {
            // Restricting to InBed means every figure in the table, including per-hour indexes,
            // counts only in-bed time.
            IStatistics stats = StatsInPeriod.InBed;
            // May be null. It is checked once per position, so a missing saturation signal only
            // leaves the SpO2 cells unset and does not stop the rest of the table.
            ISignal wave = SignalUtility.GetSaturationSignal(_context.Workspace);
            
            // Indexing the statistics with a position type gives an IStatistics covering only the
            // time spent in that position. Its Markers and indexes then work just like those of
            // the full in-bed statistics.
            IStatistics statsInPosition = stats[FullTypes.Position.Supine];
            // OR-ing the Apnea and Hypopnea flags selects markers of either kind, so this is the
            // combined rate. For example, 12 such events in 2 hours of supine time give an index
            // of 6.
            _indexAHSupine.Text = ReportFormat.Index(statsInPosition.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour);
            _countAHSupine.Text = ReportFormat.Count(statsInPosition.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
            _countOASupine.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
            // Mixed and central apneas are merged into one cell, while obstructive apneas have
            // their own cell.
            _countMACASupine.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.Count);
            _countHypSupine.Text = ReportFormat.Count(statsInPosition.Markers[Types.Hypopnea].Periods.Count);
            _countDesatSupine.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
            _indexDesatSupine.Text = ReportFormat.Index(statsInPosition.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);
            // Snore and paradoxical cells show a share of duration rather than a count. The figure
            // is read through AsReference() on the position slice.
            _countSnoresSupine.Text = ReportFormat.Percentage(statsInPosition.AsReference()[FullTypes.Snore.Train].Periods.DurationPercentage, true);
            _countParadoxicalSupine.Text = ReportFormat.Percentage(statsInPosition.AsReference()[FullTypes.Breathing.Paradoxical].Periods.DurationPercentage, true);
            // Without a saturation signal the SpO2 cell keeps whatever text it already had. It is
            // not cleared.
            if (wave != null)
            {
                _averageSpO2Supine.Text = ReportFormat.Value(statsInPosition.Signal(wave).Average);
            }

            // The same variable is reused for each position. Only the slice key changes between
            // blocks.
            statsInPosition = stats[FullTypes.Position.Prone];
            _indexAHProne.Text = ReportFormat.Index(statsInPosition.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour);
            _countAHProne.Text = ReportFormat.Count(statsInPosition.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
            _countOAProne.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
            _countMACAProne.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.Count);
            _countHypProne.Text = ReportFormat.Count(statsInPosition.Markers[Types.Hypopnea].Periods.Count);
            _countDesatProne.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
            _indexDesatProne.Text = ReportFormat.Index(statsInPosition.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);
            // Here the snore and paradoxical shares come from Markers[...].OverlappingReference on
            // the prone slice, where the other three positions use AsReference().
            _countSnoresProne.Text = ReportFormat.Percentage(statsInPosition.Markers[FullTypes.Snore.Train].OverlappingReference.Periods.DurationPercentage, true);
            _countParadoxicalProne.Text = ReportFormat.Percentage(statsInPosition.Markers[FullTypes.Breathing.Paradoxical].OverlappingReference.Periods.DurationPercentage, true);
            if (wave != null)
            {
                _averageSpO2Prone.Text = ReportFormat.Value(statsInPosition.Signal(wave).Average);
            }

            statsInPosition = stats[FullTypes.Position.Left];
            _indexAHLeft.Text = ReportFormat.Index(statsInPosition.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour);
            _countAHLeft.Text = ReportFormat.Count(statsInPosition.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
            _countOALeft.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
            _countMACALeft.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.Count);
            _countHypLeft.Text = ReportFormat.Count(statsInPosition.Markers[Types.Hypopnea].Periods.Count);
            _countDesatLeft.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
            _indexDesatLeft.Text = ReportFormat.Index(statsInPosition.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);
            _countSnoresLeft.Text = ReportFormat.Percentage(statsInPosition.AsReference()[FullTypes.Snore.Train].Periods.DurationPercentage, true);
            _countParadoxicalLeft.Text = ReportFormat.Percentage(statsInPosition.AsReference()[FullTypes.Breathing.Paradoxical].Periods.DurationPercentage, true);
            if (wave != null)
            {
                _averageSpO2Left.Text = ReportFormat.Value(statsInPosition.Signal(wave).Average);
            }

            statsInPosition = stats[FullTypes.Position.Right];
            _indexAHRight.Text = ReportFormat.Index(statsInPosition.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour);
            _countAHRight.Text = ReportFormat.Count(statsInPosition.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
            _countOARight.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
            _countMACARight.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.Count);
            _countHypRight.Text = ReportFormat.Count(statsInPosition.Markers[Types.Hypopnea].Periods.Count);
            _countDesatRight.Text = ReportFormat.Count(statsInPosition.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
            _indexDesatRight.Text = ReportFormat.Index(statsInPosition.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);
            _countSnoresRight.Text = ReportFormat.Percentage(statsInPosition.AsReference()[FullTypes.Snore.Train].Periods.DurationPercentage, true);
            _countParadoxicalRight.Text = ReportFormat.Percentage(statsInPosition.AsReference()[FullTypes.Breathing.Paradoxical].Periods.DurationPercentage, true);
            if (wave != null)
            {
                _averageSpO2Right.Text = ReportFormat.Value(statsInPosition.Signal(wave).Average);
            }
        }

        /// <summary>
        /// Fills the whole-period event table with one row per event kind. Its columns are count,
        /// total duration in minutes, percentage of in-bed time, average duration in seconds, index
        /// and longest event. Everything comes from the unsliced in-bed statistics.
        /// </summary>
        private void PopulateSummaryInformation()
        {
            IStatistics stats = StatsInPeriod.InBed;

            //events by count

            _totalEventsAH.Text = ReportFormat.Count(stats.Markers[Types.Apnea | Types.Hypopnea].Periods.Count);
            // Each row uses the same marker selection in every column, so the count, total,
            // average and longest values for a row describe the same set of events.
            _totalEventsOA.Text = ReportFormat.Count(stats.Markers[FullTypes.Apnea.Obstructive].Periods.Count);
            _totalEventsMACA.Text = ReportFormat.Count(stats.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Periods.Count);
            _totalEventsHyp.Text = ReportFormat.Count(stats.Markers[Types.Hypopnea].Periods.Count);
            _totalEventsDesat.Text = ReportFormat.Count(stats.Markers[FullTypes.OxygenSaturation.Drop].Periods.Count);
            // Snores, movements and paradoxical breathing are counted from the
            // OverlappingReference periods of their markers, not from the marker periods used for
            // the apnea, desaturation and pulse rows.
            _totalEventsSnores.Text = ReportFormat.Count(stats.Markers[FullTypes.Snore.Train].OverlappingReference.Periods.Count);
            _totalEventsAwakenings.Text = ReportFormat.Count(stats.Markers[FullTypes.Activity.Movement].OverlappingReference.Periods.Count);
            _totalEventsParadoxical.Text = ReportFormat.Count(stats.Markers[FullTypes.Breathing.Paradoxical].OverlappingReference.Periods.Count);
            // Bradycardia and tachycardia are combined into a single pulse row.
            _totalEventsPulse.Text = ReportFormat.Count(stats.Markers[FullTypes.Arrhythmia.Bradycardia | FullTypes.Arrhythmia.Tachycardia].Periods.Count);

            //total duration

            _totalDurationAH.Text =
                ReportFormat.DurationMinutes(stats.Markers[Types.Apnea | Types.Hypopnea].Periods.TotalDuration);
            _totalDurationOA.Text = 
                ReportFormat.DurationMinutes(stats.Markers[FullTypes.Apnea.Obstructive].Periods.TotalDuration);
            _totalDurationMACA.Text =
                ReportFormat.DurationMinutes(stats.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central]
                .Periods.TotalDuration);
            _totalDurationHyp.Text =
                ReportFormat.DurationMinutes(stats.Markers[Types.Hypopnea].Periods.TotalDuration);
            _totalDurationDesats.Text =
                ReportFormat.DurationMinutes(stats.Markers[FullTypes.OxygenSaturation.Drop].Periods.TotalDuration);
            // Snore, paradoxical and movement totals use the statistics indexer, as the position
            // slicing does, and take the total duration of that slice's periods rather than of the
            // marker periods.
            _totalDurationSnores.Text =
                ReportFormat.DurationMinutes(stats[FullTypes.Snore.Train].Periods.TotalDuration);
            _totalDurationParadoxical.Text =
                ReportFormat.DurationMinutes(stats[FullTypes.Breathing.Paradoxical].Periods.TotalDuration);
            _totalDurationAwakenings.Text =
                ReportFormat.DurationMinutes(stats[FullTypes.Activity.Movement].Periods.TotalDuration);
            _totalDurationPulse.Text =
                ReportFormat.DurationMinutes(stats.Markers[FullTypes.Arrhythmia.Bradycardia | FullTypes.Arrhythmia.Tachycardia].Periods.TotalDuration);

            // The total in-bed duration is the denominator for every percentage below. For
            // example, 45 minutes of apnea-hypopnea time over 6 hours of in-bed time shows as
            // 12.5%.
            TimeSpan d = stats.Periods.TotalDuration;
            _totalDurationAHPercentage.Text =
                ReportFormat.PercentageOf(stats.Markers[Types.Apnea | Types.Hypopnea].Periods.TotalDuration, d, true);
            _totalDurationOAPercentage.Text =
                ReportFormat.PercentageOf(stats.Markers[FullTypes.Apnea.Obstructive].Periods.TotalDuration, d, true);
            _totalDurationMACAPercentage.Text =
                ReportFormat.PercentageOf(stats.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central]
                .Periods.TotalDuration, d, true);
            _totalDurationHypPercentage.Text =
                ReportFormat.PercentageOf(stats.Markers[Types.Hypopnea].Periods.TotalDuration, d, true);
            _totalDurationDesatsPercentage.Text =
                ReportFormat.PercentageOf(stats.Markers[FullTypes.OxygenSaturation.Drop].Periods.TotalDuration, d, true);
            // This recomputes stats.Periods.TotalDuration inline. It is the same value as d.
            _totalDurationSnoresPercentage.Text =
                ReportFormat.PercentageOf(stats[FullTypes.Snore.Train].Periods.TotalDuration, stats.Periods.TotalDuration, true);
            _totalDurationParadoxicalPercentage.Text =
                ReportFormat.PercentageOf(stats[FullTypes.Breathing.Paradoxical].Periods.TotalDuration, d, true);
            _totalDurationAwakeningPercentage.Text =
                ReportFormat.PercentageOf(stats[FullTypes.Activity.Movement].Periods.TotalDuration, d, true);
            _totalDurationPulsePercentage.Text =
                ReportFormat.PercentageOf(stats.Markers[FullTypes.Arrhythmia.Bradycardia | FullTypes.Arrhythmia.Tachycardia].Periods.TotalDuration, d, true);

            //average event durations

            _averageEventDurationAH.Text =
                ReportFormat.DurationSeconds(stats.Markers[Types.Apnea | Types.Hypopnea].Periods.AverageDuration);
            _averageEventDurationOA.Text = 
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Apnea.Obstructive].Periods.AverageDuration);
            _averageEventDurationMACA.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central]
                .Periods.AverageDuration);
            _averageEventDurationHyp.Text =
                ReportFormat.DurationSeconds(stats.Markers[Types.Hypopnea].Periods.AverageDuration);
            _averageEventDurationDesat.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.OxygenSaturation.Drop].Periods.AverageDuration);
            // The reference-based rows are averaged over Trimmed periods, while the marker-based
            // rows above average their periods directly.
            _averageEventDurationSnores.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Snore.Train]
                .OverlappingReference.Periods.Trimmed.AverageDuration);
            _averageEventDurationAwakenings.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Activity.Movement]
                .OverlappingReference.Periods.Trimmed.AverageDuration);
            _averageEventDurationParadoxical.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Breathing.Paradoxical]
                .OverlappingReference.Periods.Trimmed.AverageDuration);
            _averageEventDurationPulse.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Arrhythmia.Bradycardia | FullTypes.Arrhythmia.Tachycardia].Periods.AverageDuration);

            //event index

            _indexAH.Text =
                ReportFormat.Index(stats.Markers[Types.Apnea | Types.Hypopnea].Periods.CountPerHour);
            _indexOA.Text = 
                ReportFormat.Index(stats.Markers[FullTypes.Apnea.Obstructive].Periods.CountPerHour);
            _indexMACA.Text =
                ReportFormat.Index(stats.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central]
                .Periods.CountPerHour);
            _indexHyp.Text =
                ReportFormat.Index(stats.Markers[Types.Hypopnea].Periods.CountPerHour);
            _indexDesats.Text =
                ReportFormat.Index(stats.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);
            // Only six index cells are written. Snores, movements and paradoxical breathing get no
            // per-hour index here.
            _indexPulse.Text =
                ReportFormat.Index(stats.Markers[FullTypes.Arrhythmia.Bradycardia | FullTypes.Arrhythmia.Tachycardia].Periods.CountPerHour);


            //longest events

            _longestEventAH.Text =
                ReportFormat.DurationSeconds(stats.Markers[Types.Apnea | Types.Hypopnea].Periods.LongestDuration);
            _longestEventOA.Text = 
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Apnea.Obstructive].Periods.LongestDuration);
            _longestEventMACA.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Apnea.Mixed | FullTypes.Apnea.Central]
                .Periods.LongestDuration);
            _longestEventHyp.Text =
                ReportFormat.DurationSeconds(stats.Markers[Types.Hypopnea].Periods.LongestDuration);
            _longestEventDesats.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.OxygenSaturation.Drop].Periods.LongestDuration);
            _longestEventPulse.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Arrhythmia.Bradycardia | FullTypes.Arrhythmia.Tachycardia].Periods.LongestDuration);
            // Longest movement, paradoxical and snore values use the same Trimmed reference
            // periods as their average durations, so the two columns stay comparable.
            _longestEventAwakenings.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Activity.Movement]
                .OverlappingReference.Periods.Trimmed.LongestDuration);
            _longestEventParadoxical.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Breathing.Paradoxical]
                .OverlappingReference.Periods.Trimmed.LongestDuration);
            _longestEventSnores.Text =
                ReportFormat.DurationSeconds(stats.Markers[FullTypes.Snore.Train]
                .OverlappingReference.Periods.Trimmed.LongestDuration);
        }

        /// <summary>
        /// Fills the subject and recording header from the workspace's recording information, the
        /// application unit setting and the report period.
        /// </summary>
        private void PopulatePatientInformation()
        {
            // This dereferences Workspace.Recording directly.
            IRecordingInfo info = _context.Workspace.Recording.Info;

            _lastNameLabel.Text = info.SubjectInfo.LastName;
            _firstNameLabel.Text = info.SubjectInfo.FirstName;
            // A missing date of birth shows ReportFormat.Empty instead of a date.
            _dobLabel.Text = info.SubjectInfo.DateOfBirth.HasValue ? info.SubjectInfo.DateOfBirth.Value.ToShortDateString() : ReportFormat.Empty;

            // Reads the stored integer setting "UnitSystem", with 0 as the fallback, and casts it
            // to the enum. SystemUnits then converts the stored height and weight and supplies the
            // unit names.
            SystemUnits.UnitSystem units = (SystemUnits.UnitSystem)(_context.Workspace.Application.Settings.
                GetIntValue("UnitSystem", 0));
            SystemUnits systemUnits = new SystemUnits(units);
            
            // Height and weight are written only when positive. Zero or a negative value leaves
            // the label's existing text. The unit name is appended in upper case.
            if (info.SubjectInfo.Height > 0.0)
                _heightLabel.Text = ReportFormat.Value(systemUnits.ToLength(info.SubjectInfo.Height)) + " " + systemUnits.LengthUnit.ToUpper();
            if (info.SubjectInfo.Weight > 0.0)
                _weightLabel.Text = ReportFormat.Value(systemUnits.ToWeight(info.SubjectInfo.Weight)) + " " + systemUnits.WeightUnit.ToUpper();
            
            // The label is reset to Empty first, so it still shows Empty when either condition
            // below fails.
            _ageLabel.Text = ReportFormat.Empty;
            // Age is computed at today's date, not at the recording start. RecordingStart is only
            // tested for null, and GetAgeAt is evaluated a second time to get the value.
            if (info.RecordingStart != null && info.SubjectInfo.GetAgeAt(DateTime.Today) != null)
                _ageLabel.Text = info.SubjectInfo.GetAgeAt(DateTime.Today).Value.ToString();
            
            
            // BMI is formatted as given, with no positivity check like the one on height and
            // weight.
            _bmiLabel.Text = ReportFormat.Value(info.SubjectInfo.BMI);
            _idNumberLabel.Text = info.SubjectInfo.ID;
            // Date and time both come from the start of the report period. The cast requires
            // Context.Period to be a Period, and any other type throws InvalidCastException.
            _recordedAtLabel.Text = string.Format(Strings.Report_RecordedAt0StartingAt1, ((Period)Context.Period).From.ToShortDateString(),
                ((Period)Context.Period).From.ToShortTimeString());
            // Start and stop come from the span enclosing all in-bed content, so they show the
            // first and last in-bed moments even when the in-bed periods have gaps.
            _recordingStart.Text = StatsInPeriod.InBed.Periods.Content.Enclosing.From.ToShortTimeString();
            _recordingStop.Text = StatsInPeriod.InBed.Periods.Content.Enclosing.To.ToShortTimeString();

          

            // When a recording exists, its length is the duration of its signals taken as periods.
            // Otherwise the length of the report period is used.
            if (Context.Workspace.Recording != null)
                _recordingDuration.Text = ReportFormat.DurationMinutes(Context.Workspace.Recording.Signals.ToPeriods().Duration);
            else
                _recordingDuration.Text = ReportFormat.DurationMinutes(((Period)Context.Period).Duration);

            // Analysis time is the total in-bed duration, the same quantity used as the percentage
            // denominator in the summary table.
            _analysisDuration.Text = ReportFormat.DurationMinutes(StatsInPeriod.InBed.Periods.TotalDuration);
        }

        /// <summary>
        /// Disposes the designer components only when called with disposing set to true. The base
        /// class is disposed on both paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
