/*
 * Builds the sleep-study parameter set and adds it to an IParameters collection, together with the
 * calculations and label helpers those parameters use. RegisterParameters is the entry point. It
 * calls seven category methods, and each one adds parameter objects whose lambdas compute a value
 * from statistics, a recording, a periods manager or the list of other registered parameters. The
 * nap and named-period calculations read periods from statistics.Active.Unfiltered. They return
 * TimeSpan.MinValue or DateTime.MinValue when a period or stage is missing, so "no value" stays
 * distinct from zero. Labels are composed through the Label, InSupine and NotInSupine overloads,
 * and CreateDef, CreateID and CreateLabel map the Position enum onto matching definition, ID and
 * label forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Core;
using Lorvitor.ParameterLibrary.Periods;
using BraneRix.Statistics;
using BraneRix.Statistics.Periods;
using Lorvitor.CommonStrings;
using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;
using DynamicParameterFormat = Lorvitor.ParameterLibrary.DynamicParameterFormat;

namespace Lorvitor.DynamicParameters
{
   public static partial class PSGParameters
   {
      #region RegisterParameters   
      /// <summary>
      /// Adds every category to the one collection passed in, in a fixed sequence: general,
      /// position and activity, sleep, periodic breathing, MSLT/MWT, split-night PAP and periods.
      /// Each category method calls parameters.Add directly and returns nothing.
      /// </summary>
      public static void RegisterParameters(IParameters parameters)
      {
         RegisterGeneral(parameters);
         RegisterPositionActivity(parameters);
         RegisterSleep(parameters);
         RegisterPeriodicBreathing(parameters);
         RegisterMwt(parameters);
         RegisterPap(parameters);
         RegisterPeriods(parameters);
      }

      /// <summary>
      /// Covers the split-night phases pre-PAP, PAP and optimal PAP. Each phase is added twice,
      /// once in minutes and once as a percentage, and both entries share a label stem through
      /// Label(stem, unit). For example, a stem "Invalid" with unit "min" gives "Invalid (min)".
      /// </summary>
      private static void RegisterPap(IParameters parameters)
      {
         parameters.Add(new StatisticsParameter(statistics => DurationInPhasePrePapManual(statistics))
         {
            Definition = "c2d764de",
            Label = Label(Strings.Parameter_InvalidDataTimePrePap, Strings.Unit_Minute),
            Category = Strings.SplitNight,
            Unit = Strings.Unit_Minute
         });
         // This is the percentage twin of the entry above. Its calculation, definition and Unit
         // differ, but it keeps the same label stem, so only the unit in parentheses tells the two
         // apart.
         parameters.Add(new StatisticsParameter(statistics => DurationInPhasePrePapManualP(statistics))
         {
            Definition = "c2d764e0",
            Label = Label(Strings.Parameter_InvalidDataTimePrePap, Strings.Unit_Percent),
            Category = Strings.SplitNight,
            Unit = Strings.Unit_Percent
         });
         parameters.Add(new StatisticsParameter(statistics => DurationInPhasePapAutoManual(statistics))
         {
            Definition = "c2d764da",
            Label = Label(Strings.Parameter_InvalidDataTimePap, Strings.Unit_Minute),
            Category = Strings.SplitNight,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => DurationInPhasePapAutoManualP(statistics))
         {
            Definition = "c2d764d3",
            Label = Label(Strings.Parameter_InvalidDataTimePap, Strings.Unit_Percent),
            Category = Strings.SplitNight,
            Unit = Strings.Unit_Percent
         });
         parameters.Add(new StatisticsParameter(statistics => DurationInPhaseOptPapManual(statistics))
         {
            Definition = "c2d764ce",
            Label = Label(Strings.Parameter_InvalidDataTimeOptimalPap, Strings.Unit_Minute),
            Category = Strings.SplitNight,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => DurationInPhaseOptPapManualP(statistics))
         {
            Definition = "c2d764b6",
            Label = Label(Strings.Parameter_InvalidDataTimeOptimalPap, Strings.Unit_Percent),
            Category = Strings.SplitNight,
            Unit = Strings.Unit_Percent
         });
      }


      /// <summary>
      /// Adds the nap-test group in this order: average latencies, fixed per-nap latencies and
      /// onset times, REM counts, five-nap loops for each stage, then PAP-phase latencies. Every
      /// entry uses Strings.Category_MsltMwt.
      /// </summary>
      private static void RegisterMwt(IParameters parameters)
      {
         parameters.Add(new StatisticsParameter(statistics => AverageSleepLatencyOfAllNaps(statistics))
         {
            Definition = TextLookup.GetString(417787476),
            Label = Strings.Parameter_AverageSleepLatencyOfAllNaps,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_AverageSleepLatencyOfAllNaps,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => MsltAverageSleepLatencyOfAllNaps(statistics))
         {
            Definition = "c2d76443",
            Label = Strings.Parameter_MSLT_AverageSleepLatencyOfAllNaps,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_MSLT_AverageSleepLatencyOfAllNaps,
            Unit = Strings.Unit_Minute
         });
         // The MSLT latencies for naps 1 to 4 pass null as the third argument. The MWT entries
         // further down call the same function with the same arguments, but under their own
         // definitions, labels and descriptions.
         parameters.Add(new StatisticsParameter(statistics => SleepLatencyInNap(statistics, 1, null))
         {
            Definition = "c2d76440",
            Label = Strings.Parameter_MSLT_Nap_1_Sleep_Latency,
            Category = Strings.Category_MsltMwt,
            Description= Strings.Description_MSLT_Nap1_SleepLatency,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => SleepLatencyInNap(statistics, 2, null))
         {
            Definition = "c2d7642e",
            Label = Strings.Parameter_MSLT_Nap_2_Sleep_Latency,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_MSLT_Nap2_SleepLatency,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => SleepLatencyInNap(statistics, 3, null))
         {
            Definition = "c2d7642c",
            Label = Strings.Parameter_MSLT_Nap_3_Sleep_Latency,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_MSLT_Nap3_SleepLatency,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => SleepLatencyInNap(statistics, 4, null))
         {
            Definition = "c2d7642a",
            Label = Strings.Parameter_MSLT_Nap_4_Sleep_Latency,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_MSLT_Nap4_SleepLatency,
            Unit = Strings.Unit_Minute
         });
         // Nap 5 is computed by LatencyToN2InNapOrDuration instead of SleepLatencyInNap. No MWT
         // entry for a fifth nap is registered in this method.
         parameters.Add(new StatisticsParameter(statistics => LatencyToN2InNapOrDuration(statistics, 5, null))
         {
            Definition = "c2d76428",
            Label = Strings.Parameter_MSLT_Nap_5_Sleep_Latency,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_MSLT_Nap5_SleepLatency,
            Unit = Strings.Unit_Minute
         });
         // NapSleepOnset returns a DateTime rather than a duration, so Unit is Strings.Empty.
         // DateTime.MinValue comes back when the nap is missing or contains no sleep.
         parameters.Add(new StatisticsParameter(statistics => NapSleepOnset(statistics, 1))
         {
            Definition = "c2d76426",
            Label = Strings.SleepOnsetTimeInNap1_Label,
            Category = Strings.Category_MsltMwt,
            Description = Strings.SleepOnsetTimeInNap1_Description,
            Unit=Strings.Empty
         });
         parameters.Add(new StatisticsParameter(statistics => NapSleepOnset(statistics, 2))
         {
            Definition = "c2d76424",
            Label = Strings.SleepOnsetTimeInNap2_Label,
            Category = Strings.Category_MsltMwt,
            Description = Strings.SleepOnsetTimeInNap2_Description,
            Unit = Strings.Empty
         });
         parameters.Add(new StatisticsParameter(statistics => NapSleepOnset(statistics, 3))
         {
            Definition = "c2d76422",
            Label = Strings.SleepOnsetTimeInNap3_Label,
            Category = Strings.Category_MsltMwt,
            Description = Strings.SleepOnsetTimeInNap3_Description,
            Unit = Strings.Empty
         });
         parameters.Add(new StatisticsParameter(statistics => NapSleepOnset(statistics, 4))
         {
            Definition = "c2d76420",
            Label = Strings.SleepOnsetTimeInNap4_Label,
            Category = Strings.Category_MsltMwt,
            Description = Strings.SleepOnsetTimeInNap4_Description,
            Unit = Strings.Empty
         });
         parameters.Add(new StatisticsParameter(statistics => NapSleepOnset(statistics, 5))
         {
            Definition = "c2d7641e",
            Label = Strings.SleepOnsetTimeInNap5_Label,
            Category = Strings.Category_MsltMwt,
            Description = Strings.SleepOnsetTimeInNap5_Description,
            Unit = Strings.Empty
         });
         parameters.Add(new StatisticsParameter(statistics => MwtAverageSleepLatencyOfAllNaps(statistics))
         {
            Definition = TextLookup.GetString(417787366),
            Label = Strings.Parameter_MWT_AverageSleepLatencyOfAllNaps,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_MWT_AverageSleepLatencyOfAllNaps,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => SleepLatencyInNap(statistics, 1, null))
         {
            Definition = "c2d76448",
            Label = Strings.Parameter_MWT_Nap_1_Sleep_Latency,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_MWT_Nap1_SleepLatency,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => SleepLatencyInNap(statistics, 2, null))
         {
            Definition = "c2d76446",
            Label = Strings.Parameter_MWT_Nap_2_Sleep_Latency,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_MWT_Nap2_SleepLatency,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => SleepLatencyInNap(statistics, 3, null))
         {
            Definition = "c2d76444",
            Label = Strings.Parameter_MWT_Nap_3_Sleep_Latency,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_MWT_Nap3_SleepLatency,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => SleepLatencyInNap(statistics, 4, null))
         {
            Definition = "c2d7644a",
            Label = Strings.Parameter_MWT_Nap_4_Sleep_Latency,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_MWT_Nap4_SleepLatency,
            Unit = Strings.Unit_Minute
         });
         // The two count parameters set no Unit, unlike the latency entries around them.
         parameters.Add(new StatisticsParameter(statistics => NumberOfNapsWithStageRemSleep(statistics))
         {
            Definition = "c2d763f8",
            Label = Strings.Parameter_NumberOfNapsWithStageRemSleep,
            Category = Strings.Category_MsltMwt,
            Description = Strings.Description_NumberOfNapsWithStageRemSleep
         });
         parameters.Add(new StatisticsParameter(statistics => NumberOfSleepOnsetRNaps(statistics))
         {
            Definition = "c2d763f4",
            Label=Strings.Parameter_NumberOfSleepOnsetRNaps,
            Category = Strings.Category_MsltMwt,
            Description=Strings.Description_NumberOfSleepOnsetRNaps
         });
         // Each of the next four loops adds naps 1 to 5 for one stage (N1, N2, N3 and REM), giving
         // 20 parameters. The nap number is appended to the definition as "/n" and formatted into
         // both the label and the description.
         for (var i = 1; i <= 5; i++)
         {
            // Copying i keeps each parameter tied to its own nap. A for-loop variable is a single
            // variable for the whole loop, so a lambda that captured i would read its final value
            // 6 once the loop ended.
            var nap = i;
            // With i = 3, the definition gains the suffix "/3", and the label and description have
            // 3 substituted into their format strings. These strings are built immediately, so
            // using i here is fine.
            var p = LatencyToNapStage(FullTypes.Sleep.N1, $"c2d763f2/{i}", string.Format(Strings.LatencyToN1InNap_Label, nap), string.Format(Strings.LatencyToN1InNap_Description, nap), nap);
            parameters.Add(p);
         }

         for (var i = 1; i <= 5; i++)
         {
            var nap = i;
            var p = LatencyToNapStage(FullTypes.Sleep.N2, $"c2d763f4/{i}", string.Format(Strings.LatencyToN2InNap_Label, nap), string.Format(Strings.LatencyToN2InNap_Description, nap), nap);
            parameters.Add(p);
         }

         for (var i = 1; i <= 5; i++)
         {
            var nap = i;
            var p = LatencyToNapStage(FullTypes.Sleep.N3, $"c2d763f6/{i}", string.Format(Strings.LatencyToN3InNap_Label, nap), string.Format(Strings.LatencyToN3InNap_Description, nap), nap);
            parameters.Add(p);
         }

         for (var i = 1; i <= 5; i++)
         {
            var nap = i;
            var p = LatencyToNapStage(FullTypes.Sleep.REM, $"c2d763f8/{i}", string.Format(Strings.LatencyToRemInNap_Label, nap), string.Format(Strings.LatencyToRemInNap_Description, nap), nap);
            parameters.Add(p);
         }

         // REM latency measured from sleep onset, also for naps 1 to 5. This loop builds its
         // lambda inline rather than through LatencyToNapStage.
         for (var i = 1; i <= 5; i++)
         {
            // The copy is essential in this loop, because the lambda below captures nap directly.
            // With i instead, every parameter would evaluate nap 6.
            var nap = i;
            var p = new StatisticsParameter(statistics => DurationToRemFromSleepOnsetInNap(statistics, nap))
            {
               Definition = $"c2d763fa/{i}",
               Label = string.Format(Strings.LatencyToREMFromSleepOnsetInNap_Label, nap),
               Category = Strings.Category_MsltMwt,
               Description = string.Format(Strings.LatencyToREMFromSleepOnsetInNap_Description, nap)
            };
            parameters.Add(p);
         }

         // The PAP and pre-PAP latency pairs call the manual-phase functions with
         // NamedPeriods.PapManual or NamedPeriods.PrePapManual. None of these six PAP entries sets
         // a Unit.
         parameters.Add(new StatisticsParameter(statistics => DurationInManualPhaseUnfiltered(statistics, NamedPeriods.PapManual))
         {
            Definition = "c2d763d4",
            Label = Strings.PAPSleepLatency_Label,
            Category = Strings.Category_MsltMwt,
            Description = Strings.PAPSleepLatency_Description
         });
         parameters.Add(new StatisticsParameter(statistics => DurationRemInManualPhaseUnfiltered(statistics, NamedPeriods.PapManual))
         {
            Definition = "c2d759f6",
            Label = Strings.PAPREMLatency_Label,
            Category = Strings.Category_MsltMwt,
            Description = Strings.PAPREMLatency_Description
         });
         parameters.Add(new StatisticsParameter(statistics => DurationInManualPhaseUnfiltered(statistics, NamedPeriods.PrePapManual))
         {
            Definition = "c2d759e2",
            Label = Strings.PrePAPSleepLatency_Label,
            Category = Strings.Category_MsltMwt,
            Description = Strings.PrePAPSleepLatency_Description
         });
         parameters.Add(new StatisticsParameter(statistics => DurationRemInManualPhaseUnfiltered(statistics, NamedPeriods.PrePapManual))
         {
            Definition = "c2d759db",
            Label = Strings.PrePAPREMLatency_Label,
            Category = Strings.Category_MsltMwt,
            Description = Strings.PrePAPREMLatency_Description
         });
         // The optimal-PAP sleep and REM latencies come from dedicated instance functions rather
         // than from a named manual phase.
         parameters.Add(new StatisticsParameter(statistics => SleepLatencyInOptPAPInstance(statistics))
         {
            Definition = "c2d759d2",
            Label = Strings.OptimalPAPSleepLatency_Label,
            Category = Strings.Category_MsltMwt,
            Description = Strings.OptimalPAPSleepLatency_Description
         });
         parameters.Add(new StatisticsParameter(statistics => REMLatencyInOptPAPInstance(statistics))
         {
            Definition = "c2d759cf",
            Label = Strings.OptimalPAPREMLatency_Label,
            Category = Strings.Category_MsltMwt,
            Description = Strings.OptimalPAPREMLatency_Description
         });
      }
      /// <summary>
      /// Factory for one stage-latency parameter; the caller is responsible for adding the result.
      /// Because stage and nap arrive as method arguments, each call's lambda holds its own copies
      /// of them.
      /// </summary>
      private static StatisticsParameter LatencyToNapStage(MarkerType stage, string definition, string label, string description, int nap)
      {
         return new StatisticsParameter(statistics => DurationToStageInNap(statistics, stage, nap))
         {
            Definition = definition,
            Label = label,
            Category = Strings.Category_MsltMwt,
            Description = description
         };
      }
      #region Calculations
      /// <summary>
      /// period is optional. When it is null, the active statistics' analysis period is used, which
      /// covers callers that have no in-bed period to supply. The mask Types.Sleep &amp;
      /// !FullTypes.Sleep.Wake selects every sleep stage except wake. Unlike the nap functions,
      /// this one neither checks for an empty period nor clamps negative results.
      /// </summary>
      public static TimeSpan DurationToSleepInAnalysisPeriod(IStatisticsManager statistics, IStatsInPeriod period)
      {
         var no = period == null ? statistics.Active.InAnalysis : period.InAnalysis;
         return no.AsReference()[Types.Sleep & !FullTypes.Sleep.Wake].Periods.FromDuration;
      }

      /// <summary>
      /// Same fallback as the sleep version, but it looks up only REM within the analysis
      /// reference.
      /// </summary>
      public static TimeSpan DurationToRemInAnalysisPeriod(IStatisticsManager statistics, IStatsInPeriod period)
      {
         var no = period == null ? statistics.Active.InAnalysis : period.InAnalysis;
         return no.AsReference()[FullTypes.Sleep.REM].Periods.FromDuration;
      }

      /// <summary>
      /// Converts the nap's sleep latency into a clock time. Both failure cases (nap missing, or no
      /// sleep found) collapse to DateTime.MinValue.
      /// </summary>
      public static DateTime NapSleepOnset(IStatisticsManager statistics, int napCount)
      {
         var naps = statistics.Active.Unfiltered[NamedPeriods.Nap(napCount)];
         if (naps?.Periods == null || naps.Periods.Count == 0) return DateTime.MinValue;
         // Passing null as the default makes DurationToSleepInNap return TimeSpan.MinValue when no
         // sleep exists, which the next line turns into DateTime.MinValue.
         var dur = DurationToSleepInNap(statistics, napCount, null);
         if (dur == TimeSpan.MinValue) return DateTime.MinValue;
         // Adds the latency to the From of the nap's periods. For example, a nap whose From is
         // 14:00 with a latency of 6 min 30 s gives 14:06:30.
         return naps.Periods.From + dur;
      }

      /// <summary>
      /// Time from the start of the nap to the first sleep (any stage but wake)
      /// </summary>
      /// <param name="statistics">The statistics.</param>
      /// <param name="napCount">The nap count.</param>
      /// <param name="defaultDuration">Minutes returned when no sleep is found.</param>
      public static TimeSpan DurationToSleepInNap(IStatisticsManager statistics, int napCount, int? defaultDuration)
      {
         // The null-conditional guard handles both a named period that does not exist and one
         // whose Periods is null or empty; all of these return the MinValue sentinel.
         var nap = statistics.Active.Unfiltered[NamedPeriods.Nap(napCount)];
         if (nap?.Periods == null || nap.Periods.Count == 0) return TimeSpan.MinValue;
         var dur = nap.AsReference()[Types.Sleep & !FullTypes.Sleep.Wake].Periods.FromDuration;
         // Any found offset counts as a result, including zero. Only the TimeSpan.MinValue
         // sentinel falls through to the default.
         if (dur > TimeSpan.MinValue) return dur;
         // With defaultDuration = 20, a nap without sleep reports 20 minutes. With null, it keeps
         // TimeSpan.MinValue.
         return defaultDuration.HasValue ? TimeSpan.FromMinutes(defaultDuration.Value) : TimeSpan.MinValue;
      }

      /// <summary>
      /// Latency from the nap reference to the first marker of the requested stage. stageName can
      /// be any MarkerType, such as N1, N2, N3 or REM from the loops above.
      /// </summary>
      public static TimeSpan DurationToStageInNap(IStatisticsManager statistics, MarkerType stageName, int napCount)
      {
         var nap = statistics.Active.Unfiltered[NamedPeriods.Nap(napCount)];
         if (nap?.Periods == null || nap.Periods.Count == 0) return TimeSpan.MinValue;
         TimeSpan dur = nap.AsReference()[stageName].Periods.FromDuration;
         // Negative offsets are clamped to zero, so -30 s becomes 00:00. The MinValue exception
         // matters: its TotalSeconds is also negative, and without the exception "stage not found"
         // would turn into zero and read as immediate onset.
         return dur.TotalSeconds < 0 && dur != TimeSpan.MinValue ? TimeSpan.Zero : dur;
      }

      /// <param name="statistics">The statistics.</param>
      /// <param name="napCount">The nap count.</param>
      public static TimeSpan DurationToRemFromSleepOnsetInNap(IStatisticsManager statistics, int napCount)
      {
         var nap = statistics.Active.Unfiltered[NamedPeriods.Nap(napCount)];
         if (nap?.Periods == null || nap.Periods.Count == 0) return TimeSpan.MinValue;
         // First the nap is reduced to its non-wake sleep periods, and only then is it turned into
         // a reference. The REM offset is therefore taken against the sleep-only periods rather
         // than against the nap as a whole.
         TimeSpan dur = nap[Types.Sleep & !FullTypes.Sleep.Wake].AsReference()[FullTypes.Sleep.REM].Periods.FromDuration;
         // Applies the same clamp-and-sentinel rule as DurationToStageInNap.
         return dur.TotalSeconds < 0 && dur != TimeSpan.MinValue ? TimeSpan.Zero : dur;
      }

      /// <summary>
      /// returns the time to the first REM in the given namedPeriod
      /// </summary>
      /// <param name="statistics">The statistics.</param>
      /// <param name="namedPeriod">The named period.</param>
      public static TimeSpan DurationToRemInPeriod(IStatisticsManager statistics, NamedPeriod namedPeriod)
      {
         // Works like the nap functions but accepts any named period, read from the unfiltered
         // active statistics.
         var period = statistics.Active.Unfiltered[namedPeriod];
         if (period?.Periods == null || period.Periods.Count == 0) return TimeSpan.MinValue;
         TimeSpan dur = period.AsReference()[FullTypes.Sleep.REM].Periods.FromDuration;
         // A negative REM offset is reported as zero; a missing REM keeps TimeSpan.MinValue.
         return dur.TotalSeconds < 0 && dur != TimeSpan.MinValue ? TimeSpan.Zero : dur;
      }

      /// <summary>
      /// returns the time to the first Sleep (without Wake) in the given period
      /// </summary>
      /// <param name="statistics"></param>
      /// <param name="namedPeriod"></param>
      public static TimeSpan DurationToSleepInPeriod(IStatisticsManager statistics, NamedPeriod namedPeriod)
      {
         // Same shape as DurationToRemInPeriod, with the non-wake sleep mask in place of REM.
         var period = statistics.Active.Unfiltered[namedPeriod];
         if (period?.Periods == null || period.Periods.Count == 0) return TimeSpan.MinValue;
         TimeSpan dur = period.AsReference()[Types.Sleep & !FullTypes.Sleep.Wake].Periods.FromDuration;
         return dur.TotalSeconds < 0 && dur != TimeSpan.MinValue ? TimeSpan.Zero : dur;
      }

      /// <summary>
      /// REM latency within a nap that looks REM up through Markers.OverlappingReference, instead
      /// of indexing the reference directly as the other nap functions do. The empty-nap and clamp
      /// rules are the same.
      /// </summary>
      private static TimeSpan DurationRemInNapUnfiltered(IStatisticsManager statistics, int napCount)
      {
         var nap = statistics.Active.Unfiltered[NamedPeriods.Nap(napCount)];
         if (nap?.Periods == null || nap.Periods.Count == 0) return TimeSpan.MinValue;
         TimeSpan dur = nap.AsReference().Markers.OverlappingReference[FullTypes.Sleep.REM].Periods.FromDuration;
         return dur.TotalSeconds < 0 && dur != TimeSpan.MinValue ? TimeSpan.Zero : dur;
      }

      /// <summary>
      /// Average sleep per day over the analysis period. It combines the recording's in-bed periods
      /// with the active periods of the manager.
      /// </summary>
      private static TimeSpan SleepTimeActigraphie(IStatisticsManager statistics, IRecording recording, IPeriodsManager manager)
      {
         // Wraps the analysis periods in a builder so they can be combined with the in-bed builder
         // and the manager's active periods using &.
         var persManual = new PeriodsBuilder(statistics.Active.InAnalysis.Periods);
         var preBedPeriods = new InBedPeriodsBuilder(recording.PeriodHandler);
         // CreatePeriods evaluates the combined builder against the active scoring and the
         // signals. The created periods are then combined with manager.Active once more.
         var allPreInBedPeriods = (persManual & preBedPeriods & manager.Active).CreatePeriods(recording.Scorings.Active, recording.Signals) & manager.Active;
         // Despite its name, totalSeconds holds a tick count, which is what the TimeSpan
         // constructor on the return line expects.
         var totalSeconds = allPreInBedPeriods.TotalDuration().Ticks;
         var days = Days.From(allPreInBedPeriods).Count;
         // The zero-day guard prevents integer division by zero and reports TimeSpan.Zero. For
         // example, 15 h of periods spread over 2 days gives 7 h 30 min.
         return days == 0 ? TimeSpan.Zero : new TimeSpan(totalSeconds / days);
      }
      #endregion Calculations
      #region General & PositionActivity      
      /// <summary>
      /// Both entries read the recording and the periods manager. The same label stem is reused,
      /// once with minutes and once with percent.
      /// </summary>
      private static void RegisterPositionActivity(IParameters parameters)
      {
         parameters.Add(new RecordingPeriodsParameter((recording, manager) => InBedActiveTime(recording, manager))
         {
            Definition = "c2d75a03",
            Label = Label(Strings.Parameter_InvalidDataTime, Strings.Unit_Minute),
            Category = Strings.PositionAndActivity,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new RecordingPeriodsParameter((recording, manager) => InBedActivePercent(recording, manager))
         {
            Definition = "c2d75a13",
            Label = Label(Strings.Parameter_InvalidDataTime, Strings.Unit_Percent),
            Category = Strings.PositionAndActivity,
            Unit = Strings.Unit_Percent
         });
      }

      /// <summary>
      /// Adds the general parameters: the analysis criteria, two signal-quality values read from
      /// other parameters, and two excluded-time durations.
      /// </summary>
      private static void RegisterGeneral(IParameters parameters)
      {
         // The analysis criteria are computed from the recording alone, not from statistics.
         var analysisCriteria = new RecordingParameter(recording => AnalysisPeriodDate(recording))
         {
            Definition = "c2d762e0",
            Label = Strings.AnalysisCriteria,
            Category = Strings.GeneralParameters
         };
         parameters.Add(analysisCriteria);

         //Ajout porosité RIP (fonctionne que si les paramètres sont enregistrés)
         var qualityRIP = new ParametersBasedParameter((p, interpreter) => FindParameterValue("/s1rip-porosite", p, interpreter))
         {
            Definition = "c2d75a1a",
            Label = Label(Strings.Parameter_QualityRIP, Strings.Unit_Percent),
            Category = Strings.GeneralParameters,
            Unit = Strings.Unit_Percent
         };
         parameters.Add(qualityRIP);

         //Ajout Porosité Airflow (fonctionne que si les paramètres sont enregistrés)
         var qualityAirFlow = new ParametersBasedParameter((p, interpreter) => FindParameterValue("/s1nas-porosite", p, interpreter))
         {
            Definition = "c2d75a25",
            Label = Label(Strings.Parameter_QualityAirflow, Strings.Unit_Percent),
            Category = Strings.GeneralParameters,
            Unit = Strings.Unit_Percent
         };
         parameters.Add(qualityAirFlow);

         // The excluded and total excluded durations are both reported in minutes under the
         // general category.
         var excludeTime = new StatisticsParameter(statistics => ExcludedDuration(statistics))
         {
            Definition = "c2d763b1",
            Label = Label(Strings.Parameter_ExcludedTime, Strings.Unit_Minute),
            Category = Strings.GeneralParameters,
            Unit = Strings.Unit_Minute
         };
         parameters.Add(excludeTime);

         var totalExcludeTime = new StatisticsParameter(statistics => TotalExcludedDuration(statistics))
         {
            Definition = "c2d763ad",
            Label = Label(Strings.Parameter_ExcludedTotalTime, Strings.Unit_Minute),
            Category = Strings.GeneralParameters,
            Unit = Strings.Unit_Minute
         };
         parameters.Add(totalExcludeTime);
      }

      /// <summary>
      /// Reads the value of another registered parameter. The first parameter whose non-null
      /// Definition ends with labelToMatch is used; any later matches are ignored.
      /// </summary>
      private static double FindParameterValue(string labelToMatch, IEnumerable<IParameter> parameters, IInterpreter interpreter)
      {
         // The explicit cast means a match must implement IInterpretableParameter, otherwise an
         // InvalidCastException is thrown. When nothing matches, ?. yields null instead of calling
         // GetValue.
         var value = ((IInterpretableParameter)parameters.FirstOrDefault(p => p.Definition != null && p.Definition.EndsWith(labelToMatch)))?.GetValue(interpreter);
         // Both "no match" and a null value are reported as double.NaN, not as zero.
         return value == null ? double.NaN : (double)value;
      }

      /// <summary>
      /// Adds four period-set parameters driven by the periods manager, then four statistics
      /// parameters: first period, second period, and the analysis start and stop.
      /// </summary>
      private static void RegisterPeriods(IParameters parameters)
      {
         // Each looked-up text serves as both Definition and Label, so changing the lookup changes
         // the identifier and the display name together.
         var unfiltered = TextLookup.GetString(417785657);
         parameters.Add(new PeriodsParameter(manager => UnfilteredPeriods(manager))
         {
            Definition = unfiltered,
            Label = unfiltered,
            Category = Strings.GeneralParameters
         });
         var inBed = TextLookup.GetString(417785601);
         parameters.Add(new PeriodsParameter(manager => InBedPeriods(manager))
         {
            Definition = inBed,
            Label = inBed,
            Category = Strings.GeneralParameters
         });
         var detailed = TextLookup.GetString(417785832);
         parameters.Add(new PeriodsParameter(manager => DetailedPeriods(manager))
         {
            Definition = detailed,
            Label = detailed,
            Category = Strings.GeneralParameters
         });
         var analysis = TextLookup.GetString(417785845);
         parameters.Add(new PeriodsParameter(manager => AnalysisPeriods(manager))
         {
            Definition = analysis,
            Label = analysis,
            Category = Strings.GeneralParameters
         });
         var firstPeriod = TextLookup.GetString(417785793);
         parameters.Add(new StatisticsParameter(statistics => FirstPeriodStatistic(statistics))
         {
            Definition = firstPeriod,
            Label = firstPeriod,
            Category = Strings.GeneralParameters
         });
         var secondPeriod = TextLookup.GetString(417785791);
         parameters.Add(new StatisticsParameter(statistics => SecondPeriodStatistic(statistics))
         {
            Definition = secondPeriod,
            Label = secondPeriod,
            Category = Strings.GeneralParameters
         });
         // Unlike the four entries above, the start and stop parameters use a looked-up Definition
         // but label and describe themselves through Strings resources.
         parameters.Add(new StatisticsParameter(statistics => AnalysisPeriodStart(statistics))
         {
            Definition = TextLookup.GetString(417785756),
            Label = Strings.Parameter_AnalysisPeriodStartDetailedUnfiltered,
            Description = Strings.Parameter_AnalysisPeriodStartDetailedUnfiltered_Description,
            Category = Strings.GeneralParameters
         });
         parameters.Add(new StatisticsParameter(statistics => AnalysisPeriodStop(statistics))
         {
            Definition = TextLookup.GetString(417785456),
            Label = Strings.Parameter_AnalysisPeriodStopDetailedUnfiltered,
            Description = Strings.Parameter_AnalysisPeriodStopDetailedUnfiltered_Description,
            Category = Strings.GeneralParameters
         });
      }

      /// <summary>
      /// Adds the sleep parameters, several of which read the statistics, the recording and the
      /// periods manager together.
      /// </summary>
      private static void RegisterSleep(IParameters parameters)
      {
         // The averaged total sleep time is added twice. This first entry uses
         // SleepTimeActigraphie with the HoursAndMinutes format; the second uses a
         // minutes-specific function with the Default format.
         parameters.Add(new StatisticsRecordingPeriodParameter((statistics, recording, manager) => SleepTimeActigraphie(statistics, recording, manager))
         {
            Definition = "c2d762ff",
            Label = Strings.TotalSleepTimeAveraged_h_m,
            Category = Strings.CategorySleep,
            Format = DynamicParameterFormat.HoursAndMinutes
         });
         parameters.Add(new StatisticsRecordingPeriodParameter((statistics, recording, manager) => SleepTimeActigraphieMinutes(statistics, recording, manager))
         {
            Definition = "c2d7634e",
            Label = Strings.TotalSleepTimeAveraged_m,
            Category = Strings.CategorySleep,
            Format = DynamicParameterFormat.Default
         });
         parameters.Add(new StatisticsParameter(statistics => TotalNbScoringEpoch(statistics))
         {
            Definition = "c2d7636b",
            Label = Strings.Parameter_SleepTotalScoringEpochs,
            Category = Strings.CategorySleep
         });
         parameters.Add(new StatisticsParameter(statistics => DurationInSleepPeriod(statistics))
         {
            Definition = "c2d763a8",
            Label = Label(Strings.Parameter_SleepPeriodDuration, Strings.Unit_Minute),
            Category = Strings.CategorySleep,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => DurationAfterFinalAwakening(statistics))
         {
            Definition = "c2d763c9",
            Label = Label(Strings.Parameter_SleepWakeTimeAfterFinalAwakening, Strings.Unit_Minute),
            Category = Strings.CategorySleep,
            Unit = Strings.Unit_Minute
         });
         parameters.Add(new StatisticsParameter(statistics => Length10MinSleepOnset(statistics))
         {
            Definition = "c2d765b8",
            Label = Label(Strings.Parameter_SleepOnserTo10MinutesOfSleep, Strings.Unit_Minute),
            Category = Strings.CategorySleep,
            Unit = Strings.Unit_Minute
         });
         // StatisticsStatsInBedParameter passes a period that may be null.
         // DurationToSleepInAnalysisPeriod then falls back to the active analysis period.
         parameters.Add(new StatisticsStatsInBedParameter((statistics, period) => DurationToSleepInAnalysisPeriod(statistics, period))
         {
            Definition = "c2d76507",
            Label = Strings.SleepLatency,
            Category = Strings.CategorySleep,
            Description = "c2d7650e",
            Unit = Strings.Unit_Minute
         });
         // REM latency uses the same parameter type and the same null fallback as the sleep
         // latency above.
         parameters.Add(new StatisticsStatsInBedParameter((statistics, period) => DurationToRemInAnalysisPeriod(statistics, period))
         {
            Definition = "c2d7659c",
            Label = Strings.StageRLatency,
            Category = Strings.CategorySleep,
            Description = "c2d7657a",
            Unit = Strings.Unit_Minute
         });
      }

      /// <summary>
      /// Adds four periodic-breathing measures (cycle count, average, shortest and longest
      /// duration). Each has three variants: overall, supine and non-supine, labelled through
      /// Label, InSupine and NotInSupine.
      /// </summary>
      private static void RegisterPeriodicBreathing(IParameters parameters)
      {
         // The single-argument Label returns its text unchanged, so the overall count label is
         // just the resource string.
         parameters.Add(new StatisticsParameter(statistics => PeriodicCount(statistics))
         {
            Definition = "c2d76367",
            Label = Label(Strings.Parameter_Periodic_CycleCount),
            Category = Strings.CategoryPeriodicBreathing
         });
         // InSupine(text) gives "text (Supine)", where Supine stands for the text of
         // Strings.Supine.
         parameters.Add(new StatisticsParameter(statistics => PeriodicCountP(statistics))
         {
            Definition = "c2d7632f",
            Label = InSupine(Strings.Parameter_Periodic_CycleCount),
            Category = Strings.CategoryPeriodicBreathing
         });
         parameters.Add(new StatisticsParameter(statistics => PeriodicCountP0(statistics))
         {
            Definition = "c2d76331/P0",
            Label = NotInSupine(Strings.Parameter_Periodic_CycleCount),
            Category = Strings.CategoryPeriodicBreathing
         });
         parameters.Add(new StatisticsParameter(statistics => AveragePeriodicDuration(statistics))
         {
            Definition = "c2d7634c",
            Label = Label(Strings.Parameter_Periodic_CycleAverageDuration, Strings.Unit_Second),
            Category = Strings.CategoryPeriodicBreathing,
            Unit = Strings.Unit_Second
         });
         // Two-argument InSupine places the unit before the position inside the parentheses. For
         // example, InSupine("Average", "s") gives "Average (s - Supine)".
         parameters.Add(new StatisticsParameter(statistics => AveragePeriodicDurationP(statistics))
         {
            Definition = "c2d76349",
            Label = InSupine(Strings.Parameter_Periodic_CycleAverageDuration, Strings.Unit_Second),
            Category = Strings.CategoryPeriodicBreathing,
            Unit = Strings.Unit_Second
         });
         parameters.Add(new StatisticsParameter(statistics => AveragePeriodicDurationP0(statistics))
         {
            Definition = "c2d76345",
            Label = NotInSupine(Strings.Parameter_Periodic_CycleAverageDuration, Strings.Unit_Second),
            Category = Strings.CategoryPeriodicBreathing,
            Unit = Strings.Unit_Second
         });
         parameters.Add(new StatisticsParameter(statistics => ShortestPeriodicDuration(statistics))
         {
            Definition = "c2d76317",
            Label = Label(Strings.Parameter_Periodic_CycleShortestDuration, Strings.Unit_Second),
            Category = Strings.CategoryPeriodicBreathing,
            Unit = Strings.Unit_Second
         });
         parameters.Add(new StatisticsParameter(statistics => ShortestPeriodicDurationP(statistics))
         {
            Definition = "c2d76301",
            Label = InSupine(Strings.Parameter_Periodic_CycleShortestDuration, Strings.Unit_Second),
            Category = Strings.CategoryPeriodicBreathing,
            Unit = Strings.Unit_Second
         });
         parameters.Add(new StatisticsParameter(statistics => ShortestPeriodicDurationP0(statistics))
         {
            Definition = "c2d7637a/P0",
            Label = NotInSupine(Strings.Parameter_Periodic_CycleShortestDuration, Strings.Unit_Second),
            Category = Strings.CategoryPeriodicBreathing,
            Unit = Strings.Unit_Second
         });
         parameters.Add(new StatisticsParameter(statistics => LongestPeriodicDuration(statistics))
         {
            Definition = "c2d7636d",
            Label = Label(Strings.Parameter_Periodic_CycleLongestDuration, Strings.Unit_Second),
            Category = Strings.CategoryPeriodicBreathing,
            Unit = Strings.Unit_Second
         });
         parameters.Add(new StatisticsParameter(statistics => LongestPeriodicDurationP(statistics))
         {
            Definition = "c2d7634f",
            Label = InSupine(Strings.Parameter_Periodic_CycleLongestDuration, Strings.Unit_Second),
            Category = Strings.CategoryPeriodicBreathing,
            Unit = Strings.Unit_Second
         });
         parameters.Add(new StatisticsParameter(statistics => LongestPeriodicDurationP0(statistics))
         {
            Definition = "c2d76343",
            Label = NotInSupine(Strings.Parameter_Periodic_CycleLongestDuration, Strings.Unit_Second),
            Category = Strings.CategoryPeriodicBreathing,
            Unit = Strings.Unit_Second
         });
      }

      /// <summary>
      /// Takes the apnea and hypopnea markers within the Cheyne-Stokes periods and joins
      /// neighbouring periods that share a Level. It then returns the Inverted form of that result
      /// as an array.
      /// </summary>
      private static Period[] PeriodicBreathing(IStatistics statistics)
      {
         return statistics[FullTypes.Breathing.CheyneStokes].Markers
             [Types.Apnea | Types.Hypopnea].Periods.Content
             .JoinedWhere((p1, p2) => p1.Level == p2.Level).Inverted(null).ToArray();
      }

      #endregion General & PositionActivity
      /// <summary>
      /// Chooses the DefinitionFactory builder that matches position. Any value outside the three
      /// enum members, such as a cast integer, throws ArgumentOutOfRangeException.
      /// </summary>
      public static string CreateDef(Position position, ReferenceMethod method, object[] types, object[] refTypes)
      {
         switch (position)
         {
            case Position.Any:
               return DefinitionFactory.CreateDefInAnalysis(method, types, refTypes);
            case Position.Supine:
               return DefinitionFactory.CreateDefInSupine(method, types, refTypes);
            case Position.NonSupine:
               return DefinitionFactory.CreateDefNotInSupine(method, types, refTypes);
            default:
               throw new ArgumentOutOfRangeException();
         }
      }

      /// <summary>
      /// Suffixes an ID by position: CreateID(Position.Supine, "X") gives "X/Dos", NonSupine gives
      /// "X/Non-dos", and Any returns "X" unchanged. An undefined position throws.
      /// </summary>
      public static string CreateID(Position position, string id)
      {
         switch (position)
         {
            case Position.Any:
               return id;
            case Position.Supine:
               return id + "/Dos";
            case Position.NonSupine:
               return id + "/Non-dos";
            default:
               throw new ArgumentOutOfRangeException();
         }
      }

      /// <summary>
      /// Core label builder; every other Label, InSupine and NotInSupine overload ends here.
      /// refExtension and extension are joined with " - " into the parenthesised part, and unit
      /// stays outside it. For example, Label("Supine", "Average", "s") gives "Average (s -
      /// Supine)", and with both extension and refExtension empty it gives "Average".
      /// </summary>
      private static string Label(string extension, string unit, string refExtension)
      {
         var label = refExtension;
         if (!string.IsNullOrEmpty(extension))
         {
            // The separator is added only when both parts are present, so a single part never
            // starts with " - ".
            if (!string.IsNullOrEmpty(label))
               label += " - ";
            label += extension;
         }
         // An empty parenthesised part returns unit alone, which avoids a trailing "()".
         return !string.IsNullOrEmpty(label) ? $"{unit} ({label})" : unit;
      }

      /// <summary>
      /// Label counterpart of CreateDef and CreateID: Any uses the plain label, Supine and
      /// NonSupine append the position text. Undefined values throw ArgumentOutOfRangeException.
      /// </summary>
      public static string CreateLabel(Position position, string label)
      {
         switch (position)
         {
            case Position.Any:
               return Label(label);
            case Position.Supine:
               return InSupine(label);
            case Position.NonSupine:
               return NotInSupine(label);
            default:
               throw new ArgumentOutOfRangeException();
         }
      }

      /// <summary>
      /// Shifts the arguments one place: extension becomes the leading text and unit becomes the
      /// part in parentheses. Label("Latency", "min") gives "Latency (min)".
      /// </summary>
      private static string Label(string extension, string unit)
      {
         return Label(string.Empty, extension, unit);
      }

      /// <summary>
      /// With both other arguments empty, the text comes back unchanged.
      /// </summary>
      private static string Label(string unit)
      {
         return Label(string.Empty, unit, string.Empty);
      }

      /// <summary>
      /// Gives "unit (Supine)". The parameter called unit actually carries the main label text
      /// here.
      /// </summary>
      private static string InSupine(string unit)
      {
         return Label(Strings.Supine, unit, string.Empty);
      }

      /// <summary>
      /// Gives "extension (unit - Supine)", with the unit before the position text.
      /// </summary>
      private static string InSupine(string extension, string unit)
      {
         return Label(Strings.Supine, extension, unit);
      }

      /// <summary>
      /// Same as the one-argument InSupine, but uses Strings.NonSupine as the position text.
      /// </summary>
      private static string NotInSupine(string unit)
      {
         return Label(Strings.NonSupine, unit, string.Empty);
      }

      /// <summary>
      /// Same as the two-argument InSupine, but uses Strings.NonSupine as the position text.
      /// </summary>
      private static string NotInSupine(string extension, string unit)
      {
         return Label(Strings.NonSupine, extension, unit);
      }

      /// <summary>
      /// Position filter shared by CreateDef, CreateID and CreateLabel. Each of those switches
      /// handles exactly these three members and throws for anything else.
      /// </summary>
      public enum Position
      {
         Any,
         Supine,
         NonSupine
      }
      #endregion
   }
}
