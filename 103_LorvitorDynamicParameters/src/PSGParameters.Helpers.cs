using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ParameterLibrary.Periods;
using BraneRix.Statistics;
using BraneRix.Statistics.Periods;

namespace Lorvitor.DynamicParameters
{
   /// <summary>
   /// The statistic helpers PSGParameters' registrations call (the other half of the partial class). Latencies
   /// follow the calculations beside them: a TimeSpan from the start of the period, TimeSpan.MinValue for "no
   /// value"; minute and percent parameters give doubles; periodic-breathing durations give seconds.
   /// </summary>
   public static partial class PSGParameters
   {
      /// <summary>A scoring epoch (AASM): 30 s.</summary>
      private static readonly TimeSpan Epoch = TimeSpan.FromSeconds(30);

      /// <summary>Sleep onset in a PAP phase: the first of three consecutive N2 epochs (the texts' rule).</summary>
      private static readonly TimeSpan ThreeEpochs = TimeSpan.FromSeconds(90);

      /// <summary>AASM: REM within 15 minutes of sleep onset makes a sleep-onset REM period.</summary>
      private static readonly TimeSpan SleepOnsetRemLimit = TimeSpan.FromMinutes(15);

      private static readonly Expression NonWakeSleep = Types.Sleep & !FullTypes.Sleep.Wake;

      #region PAP phases: invalid data time
      /// <summary>
      /// Invalid data time in a phase: its time less the time where the signals are valid.
      /// </summary>
      private static TimeSpan InvalidDataIn(IStatisticsManager statistics, NamedPeriod phase)
      {
         var inPhase = statistics.Active.Unfiltered[phase];
         return inPhase.Periods.TotalDuration - inPhase.WhereSignalsAreValid().Periods.TotalDuration;
      }

      /// <summary>Percent of the phase; NaN for a missing phase.</summary>
      private static double InvalidDataPercentIn(IStatisticsManager statistics, NamedPeriod phase)
      {
         var total = statistics.Active.Unfiltered[phase].Periods.TotalDuration;
         return total > TimeSpan.Zero ? 100.0 * InvalidDataIn(statistics, phase).TotalSeconds / total.TotalSeconds : double.NaN;
      }

      private static double DurationInPhasePrePapManual(IStatisticsManager statistics) => InvalidDataIn(statistics, NamedPeriods.PrePapManual).TotalMinutes;
      private static double DurationInPhasePrePapManualP(IStatisticsManager statistics) => InvalidDataPercentIn(statistics, NamedPeriods.PrePapManual);
      private static double DurationInPhasePapAutoManual(IStatisticsManager statistics) => InvalidDataIn(statistics, NamedPeriods.Pap).TotalMinutes;
      private static double DurationInPhasePapAutoManualP(IStatisticsManager statistics) => InvalidDataPercentIn(statistics, NamedPeriods.Pap);
      private static double DurationInPhaseOptPapManual(IStatisticsManager statistics) => InvalidDataIn(statistics, NamedPeriods.OptimalPap).TotalMinutes;
      private static double DurationInPhaseOptPapManualP(IStatisticsManager statistics) => InvalidDataPercentIn(statistics, NamedPeriods.OptimalPap);
      #endregion

      #region MSLT / MWT
      private static IStatistics NapIn(IStatisticsManager statistics, int napCount)
      {
         var nap = statistics.Active.Unfiltered[NamedPeriods.Nap(napCount)];
         return nap?.Periods == null || nap.Periods.Count == 0 ? null : nap;
      }

      /// <summary>
      /// Time from the nap's start to its first sleep (DurationToSleepInNap); the default, when given, stands
      /// for a nap without sleep.
      /// </summary>
      private static TimeSpan SleepLatencyInNap(IStatisticsManager statistics, int napCount, int? defaultDuration)
      {
         return DurationToSleepInNap(statistics, napCount, defaultDuration);
      }

      /// <summary>
      /// Time to the first N2 in the nap; a nap without N2 gives the default minutes, or, without a default,
      /// the nap's whole duration. A missing nap gives TimeSpan.MinValue.
      /// </summary>
      private static TimeSpan LatencyToN2InNapOrDuration(IStatisticsManager statistics, int napCount, int? defaultDuration)
      {
         var nap = NapIn(statistics, napCount);
         if (nap == null) return TimeSpan.MinValue;
         var latency = DurationToStageInNap(statistics, FullTypes.Sleep.N2, napCount);
         if (latency != TimeSpan.MinValue) return latency;
         return defaultDuration.HasValue ? TimeSpan.FromMinutes(defaultDuration.Value) : nap.Periods.Content.Enclosing.Duration;
      }

      /// <summary>
      /// Average of the naps' sleep latencies (naps 1 to lastNap that exist); a nap without sleep counts with
      /// the default minutes, or its whole duration without one. No nap gives TimeSpan.MinValue.
      /// </summary>
      private static TimeSpan AverageSleepLatency(IStatisticsManager statistics, int lastNap, int? noSleepMinutes)
      {
         var latencies = Enumerable.Range(1, lastNap)
            .Select(n => new { Nap = NapIn(statistics, n), Number = n })
            .Where(x => x.Nap != null)
            .Select(x =>
            {
               var latency = DurationToSleepInNap(statistics, x.Number, noSleepMinutes);
               if (latency == TimeSpan.MinValue) latency = x.Nap.Periods.Content.Enclosing.Duration;
               return latency < TimeSpan.Zero ? TimeSpan.Zero : latency;
            })
            .ToList();
         return latencies.Count == 0 ? TimeSpan.MinValue : TimeSpan.FromTicks((long)latencies.Average(l => l.Ticks));
      }

      private static TimeSpan AverageSleepLatencyOfAllNaps(IStatisticsManager statistics) => AverageSleepLatency(statistics, 5, null);

      /// <summary>MSLT: up to 5 naps; a nap without sleep counts 20 minutes (the nap ends 20 min after lights out).</summary>
      private static TimeSpan MsltAverageSleepLatencyOfAllNaps(IStatisticsManager statistics) => AverageSleepLatency(statistics, 5, 20);

      /// <summary>MWT: 4 trials (as registered); a trial without sleep counts 40 minutes.</summary>
      private static TimeSpan MwtAverageSleepLatencyOfAllNaps(IStatisticsManager statistics) => AverageSleepLatency(statistics, 4, 40);

      private static int NumberOfNapsWithStageRemSleep(IStatisticsManager statistics)
      {
         return Enumerable.Range(1, 5).Select(n => NapIn(statistics, n))
            .Count(nap => nap != null && nap[FullTypes.Sleep.REM].Periods.Count > 0);
      }

      /// <summary>Naps whose first REM comes within 15 minutes of their sleep onset.</summary>
      private static int NumberOfSleepOnsetRNaps(IStatisticsManager statistics)
      {
         return Enumerable.Range(1, 5).Select(n => DurationToRemFromSleepOnsetInNap(statistics, n))
            .Count(latency => latency != TimeSpan.MinValue && latency <= SleepOnsetRemLimit);
      }
      #endregion

      #region PAP latencies
      /// <summary>
      /// Time from the period's start to the first run of the stage lasting at least minimum (three
      /// consecutive epochs for N2); TimeSpan.MinValue when the period or the run is missing.
      /// </summary>
      private static TimeSpan LatencyToRun(IStatisticsManager statistics, NamedPeriod namedPeriod, Expression stage, TimeSpan minimum)
      {
         var period = statistics.Active.Unfiltered[namedPeriod];
         if (period?.Periods == null || period.Periods.Count == 0) return TimeSpan.MinValue;
         var start = period.Periods.Content.Enclosing.From;
         var run = period.AsReference()[stage].Periods.Content.FirstOrDefault(p => p.Duration >= minimum);
         if (run == null) return TimeSpan.MinValue;
         return run.From > start ? run.From - start : TimeSpan.Zero;
      }

      private static TimeSpan DurationInManualPhaseUnfiltered(IStatisticsManager statistics, NamedPeriod namedPeriod)
      {
         return LatencyToRun(statistics, namedPeriod, FullTypes.Sleep.N2, ThreeEpochs);
      }

      private static TimeSpan DurationRemInManualPhaseUnfiltered(IStatisticsManager statistics, NamedPeriod namedPeriod)
      {
         return DurationToRemInPeriod(statistics, namedPeriod);
      }

      /// <summary>Without the stage, the texts report the last epoch of the optimal period.</summary>
      private static TimeSpan OrLastEpochOfOptimal(IStatisticsManager statistics, TimeSpan latency)
      {
         if (latency != TimeSpan.MinValue) return latency;
         var optimal = statistics.Active.Unfiltered[NamedPeriods.OptimalPap];
         if (optimal?.Periods == null || optimal.Periods.Count == 0) return TimeSpan.MinValue;
         var duration = optimal.Periods.Content.Enclosing.Duration;
         return duration > Epoch ? duration - Epoch : TimeSpan.Zero;
      }

      private static TimeSpan SleepLatencyInOptPAPInstance(IStatisticsManager statistics)
      {
         return OrLastEpochOfOptimal(statistics, LatencyToRun(statistics, NamedPeriods.OptimalPap, FullTypes.Sleep.N2, ThreeEpochs));
      }

      private static TimeSpan REMLatencyInOptPAPInstance(IStatisticsManager statistics)
      {
         return OrLastEpochOfOptimal(statistics, DurationToRemInPeriod(statistics, NamedPeriods.OptimalPap));
      }
      #endregion

      #region General & PositionActivity
      /// <summary>Start of the recording's analysis period; null without one.</summary>
      private static object AnalysisPeriodDate(IRecording recording)
      {
         var analysis = recording.PeriodHandler?.AnalysisPeriods;
         if (analysis == null || analysis.Count == 0) return null;
         return analysis.Enclosing.From;
      }

      /// <summary>Time of the active period's analysis period excluded from analysis (invalid signals), in minutes.</summary>
      private static double ExcludedDuration(IStatisticsManager statistics)
      {
         var active = statistics.Active;
         return (active.Unfiltered[NamedPeriods.Analysis].Periods.TotalDuration - active.InAnalysis.Periods.TotalDuration).TotalMinutes;
      }

      /// <summary>Time of the active period not analysed (outside the analysis period or excluded), in minutes.</summary>
      private static double TotalExcludedDuration(IStatisticsManager statistics)
      {
         var active = statistics.Active;
         return (active.Unfiltered.Periods.TotalDuration - active.InAnalysis.Periods.TotalDuration).TotalMinutes;
      }

      /// <summary>In-bed time within the active period, as SleepTimeActigraphie builds it.</summary>
      private static Lorvitor.ComponentModel.Periods InBedInActive(IRecording recording, IPeriodsManager manager)
      {
         var inBed = new PeriodsBuilder(manager.Active) & new InBedPeriodsBuilder(recording.PeriodHandler);
         return inBed.CreatePeriods(recording.Scorings.Active, recording.Signals) & manager.Active;
      }

      /// <summary>Invalid data time while in bed in the active period, in minutes.</summary>
      private static double InBedActiveTime(IRecording recording, IPeriodsManager manager)
      {
         var invalid = recording.PeriodHandler.InvalidPeriods ?? new Lorvitor.ComponentModel.Periods();
         return (InBedInActive(recording, manager) & invalid).TotalDuration().TotalMinutes;
      }

      /// <summary>The same as a percent of the in-bed time; NaN without in-bed time.</summary>
      private static double InBedActivePercent(IRecording recording, IPeriodsManager manager)
      {
         var inBed = InBedInActive(recording, manager).TotalDuration();
         return inBed > TimeSpan.Zero ? 100.0 * InBedActiveTime(recording, manager) / inBed.TotalMinutes : double.NaN;
      }

      /// <summary>The active period, unfiltered.</summary>
      private static Lorvitor.ComponentModel.Periods UnfilteredPeriods(IPeriodsManager manager)
      {
         return manager.Active == null ? new Lorvitor.ComponentModel.Periods() : new Lorvitor.ComponentModel.Periods(manager.Active);
      }

      /// <summary>In-bed periods of the active period; null without the manager.</summary>
      private static Lorvitor.ComponentModel.Periods InBedPeriods(IPeriodsManager manager)
      {
         return (manager as PeriodsManager)?[new NamedPeriod("InBed", null)];
      }

      /// <summary>The analysis periods with their invalid parts cut out, within the active period.</summary>
      private static Lorvitor.ComponentModel.Periods DetailedPeriods(IPeriodsManager manager)
      {
         var periods = manager as PeriodsManager;
         return periods == null || manager.Active == null ? null : periods.ValidPeriods & manager.Active;
      }

      /// <summary>The analysis periods within the active period.</summary>
      private static Lorvitor.ComponentModel.Periods AnalysisPeriods(IPeriodsManager manager)
      {
         var periods = manager as PeriodsManager;
         return periods == null || manager.Active == null ? null : periods.Analysis & manager.Active;
      }

      /// <summary>The first (second) analysed period of the active period, e.g. the diagnostic and PAP halves of a split night; null when missing.</summary>
      private static Period FirstPeriodStatistic(IStatisticsManager statistics) => NthAnalysedPeriod(statistics, 0);
      private static Period SecondPeriodStatistic(IStatisticsManager statistics) => NthAnalysedPeriod(statistics, 1);

      private static Period NthAnalysedPeriod(IStatisticsManager statistics, int index)
      {
         var content = statistics.Active.Unfiltered[NamedPeriods.Analysis].Periods.Content;
         return content.Count > index ? content[index] : null;
      }

      /// <summary>Time from the start of the (unfiltered) active period to the start of analysis.</summary>
      private static TimeSpan AnalysisPeriodStart(IStatisticsManager statistics)
      {
         var analysis = statistics.Active.InAnalysis.Periods;
         return analysis.Count == 0 ? TimeSpan.MinValue : analysis.From - statistics.Active.Unfiltered.Periods.From;
      }

      /// <summary>Time from the end of analysis to the end of the (unfiltered) active period.</summary>
      private static TimeSpan AnalysisPeriodStop(IStatisticsManager statistics)
      {
         var analysis = statistics.Active.InAnalysis.Periods;
         return analysis.Count == 0 ? TimeSpan.MinValue : statistics.Active.Unfiltered.Periods.To - analysis.To;
      }
      #endregion

      #region Sleep
      private static double SleepTimeActigraphieMinutes(IStatisticsManager statistics, IRecording recording, IPeriodsManager manager)
      {
         return SleepTimeActigraphie(statistics, recording, manager).TotalMinutes;
      }

      /// <summary>Sleep stage markers (scoring epochs) in the analysis.</summary>
      private static int TotalNbScoringEpoch(IStatisticsManager statistics)
      {
         return statistics.Active.InAnalysis.Markers[Types.Sleep].OverlappingReference.Items.Count;
      }

      /// <summary>Sleep period: from sleep onset to the end of the last sleep (not wake), in minutes; 0 without sleep.</summary>
      private static double DurationInSleepPeriod(IStatisticsManager statistics)
      {
         var sleep = statistics.Active.InAnalysis[NonWakeSleep].Periods.Content;
         return sleep.Count == 0 ? 0 : sleep.Enclosing.Duration.TotalMinutes;
      }

      /// <summary>
      /// Wake after the final awakening: from the end of the last sleep to the end of
      /// the last wake, in minutes; 0 when the analysis ends asleep or holds no sleep.
      /// </summary>
      private static double DurationAfterFinalAwakening(IStatisticsManager statistics)
      {
         var sleep = statistics.Active.InAnalysis[NonWakeSleep].Periods.Content;
         var wake = statistics.Active.InAnalysis[FullTypes.Sleep.Wake].Periods.Content;
         if (sleep.Count == 0 || wake.Count == 0) return 0;
         var after = wake.Enclosing.To - sleep.Enclosing.To;
         return after > TimeSpan.Zero ? after.TotalMinutes : 0;
      }

      /// <summary>
      /// From sleep onset to the moment 10 minutes of sleep (not wake) have gathered, in minutes; NaN when the
      /// analysis holds less than 10 minutes of sleep.
      /// </summary>
      private static double Length10MinSleepOnset(IStatisticsManager statistics)
      {
         var sleep = statistics.Active.InAnalysis[NonWakeSleep].Periods.Content;
         if (sleep.Count == 0) return double.NaN;
         var onset = sleep.Enclosing.From;
         var needed = TimeSpan.FromMinutes(10);
         foreach (var period in sleep.OrderBy(p => p.From))
         {
            if (period.Duration >= needed)
               return (period.From + needed - onset).TotalMinutes;
            needed -= period.Duration;
         }
         return double.NaN;
      }
      #endregion

      #region Periodic breathing
      private static Period[] PeriodicCycles(IStatisticsManager statistics, Expression position)
      {
         var analysis = statistics.Active.InAnalysis;
         return PeriodicBreathing(position == null ? analysis : analysis[position]);
      }

      private static int PeriodicCount(IStatisticsManager statistics) => PeriodicCycles(statistics, null).Length;
      private static int PeriodicCountP(IStatisticsManager statistics) => PeriodicCycles(statistics, FullTypes.Position.Supine).Length;
      private static int PeriodicCountP0(IStatisticsManager statistics) => PeriodicCycles(statistics, FullTypes.Position.NonSupine).Length;

      /// <summary>Cycle durations in seconds; NaN without cycles.</summary>
      private static double CycleSeconds(Period[] cycles, Func<double[], double> measure)
      {
         return cycles.Length == 0 ? double.NaN : measure(cycles.Select(c => c.Duration.TotalSeconds).ToArray());
      }

      private static double AveragePeriodicDuration(IStatisticsManager statistics) => CycleSeconds(PeriodicCycles(statistics, null), d => d.Average());
      private static double AveragePeriodicDurationP(IStatisticsManager statistics) => CycleSeconds(PeriodicCycles(statistics, FullTypes.Position.Supine), d => d.Average());
      private static double AveragePeriodicDurationP0(IStatisticsManager statistics) => CycleSeconds(PeriodicCycles(statistics, FullTypes.Position.NonSupine), d => d.Average());
      private static double ShortestPeriodicDuration(IStatisticsManager statistics) => CycleSeconds(PeriodicCycles(statistics, null), d => d.Min());
      private static double ShortestPeriodicDurationP(IStatisticsManager statistics) => CycleSeconds(PeriodicCycles(statistics, FullTypes.Position.Supine), d => d.Min());
      private static double ShortestPeriodicDurationP0(IStatisticsManager statistics) => CycleSeconds(PeriodicCycles(statistics, FullTypes.Position.NonSupine), d => d.Min());
      private static double LongestPeriodicDuration(IStatisticsManager statistics) => CycleSeconds(PeriodicCycles(statistics, null), d => d.Max());
      private static double LongestPeriodicDurationP(IStatisticsManager statistics) => CycleSeconds(PeriodicCycles(statistics, FullTypes.Position.Supine), d => d.Max());
      private static double LongestPeriodicDurationP0(IStatisticsManager statistics) => CycleSeconds(PeriodicCycles(statistics, FullTypes.Position.NonSupine), d => d.Max());
      #endregion
   }
}
