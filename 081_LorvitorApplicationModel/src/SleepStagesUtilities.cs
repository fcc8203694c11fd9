/*
 * Workspace extensions that gather sleep summary figures for display, choosing the parameter,
 * label or statistics scope by PSG type. Efficiency and duration are computed by
 * ApplicationParameterTranslator from named application parameters. Stage percentages come from
 * the workspace's active statistics. A missing parameter yields a zero value and an empty
 * description, while a PSG type outside the handled cases throws ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ParameterLibrary.Periods;
using Lorvitor.ScoringEngine.Core;

namespace Lorvitor.ApplicationModel
{
    public static class SleepStagesUtilities
    {
        public static SleepEfficiencyParameterData GetSleepEfficiencyData(this IWorkspace workspace, PSGType psgType)
        {
            var np = workspace.Periods.Analysis;
            // The interpreter covers the analysis period and is passed to the translator here; the
            // duration method passes null instead.
            IInterpreter statsInterpreter = workspace.StatsInterpreterIn(np);
            IParameter param;
            string label;

            // None and PSG read the estimated efficiency parameter; NAP, SEL and MWT read the
            // measured one.
            switch (psgType)
            {
                case PSGType.None:
                case PSGType.PSG:
                    param = workspace.Application.Parameters.Get("EstimatedSleepEfficiency");
                    label = Strings.Parameter_EstimatedSleepEfficiency;
                    break;
                case PSGType.NAP:
                case PSGType.SEL:
                case PSGType.MWT:
                    param = workspace.Application.Parameters.Get("SleepEfficiency");
                    label = Strings.Parameter_SleepEfficiency;
                    break;               
                default:
                    throw new ArgumentOutOfRangeException("psgType", psgType, null);
            }

            // A null parameter gives null, which GetValueOrDefault turns into 0.0. The
            // translator's result must be a boxed double or null for the cast to succeed.
            var value = ((double?)(param == null ? null : ApplicationParameterTranslator.GetValue(param, workspace, null, statsInterpreter))).GetValueOrDefault();
            // The description is empty when either the parameter or its description is null.
            var description = (param != null ? param.Description : null) ?? String.Empty;

            return new SleepEfficiencyParameterData
            {
                Description = description,
                Value = value,
                Label = label
            };
        }

        public static SleepDurationParameterData GetSleepDurationData(this IWorkspace workspace, PSGType psgType)
        {
            string label;

            // Only the label depends on the PSG type; every type reads the same parameter below.
            switch (psgType)
            {
                case PSGType.None:
                case PSGType.PSG: 
                    label = Strings.Parameter_EstimatedTotalSleepTime;
                    break;
                case PSGType.NAP:
                    label = Strings.Parameter_TotalSleepTime;
                    break;
                case PSGType.SEL:
                case PSGType.MWT:
                    label = Strings.Parameter_SleepTime;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("psgType", psgType, null);
            }

            var param = workspace.Application.Parameters.Get("SleepTotalSleepTimeAveraged");
            TimeSpan duration;
            // An OverflowException while computing the value yields a zero duration instead of
            // propagating. No interpreter is passed, unlike the efficiency lookup.
            try
            {
                duration = ((TimeSpan?)(param == null ? null : ApplicationParameterTranslator.GetValue(param, workspace, null, null))).GetValueOrDefault();
            }
            catch (OverflowException)
            {
                duration = new TimeSpan();
            }

            var description = (param != null ? param.Description : null) ?? String.Empty;

            return new SleepDurationParameterData
            {
                Description = description,
                Duration = duration,
                Label = label
            };
        }

        public static List<SleepStageColorPercentage> GetSleepStagesData(this IWorkspace workspace, PSGType type)
        {
            var sleepStageColorPercentages = new List<SleepStageColorPercentage>();
            
            IStatistics scope;
            // None and PSG return an empty list at once. NAP reads the in-bed Sleep period, and
            // SEL and MWT read the analysis period.
            switch (type)
            {
                case PSGType.None:
                case PSGType.PSG:
                    return sleepStageColorPercentages;
                case PSGType.NAP:
                    scope = workspace.Statistics.Active.InBed[NamedPeriods.Sleep];
                    break;
                case PSGType.SEL:
                case PSGType.MWT:
                    scope = workspace.Statistics.Active.InAnalysis[NamedPeriods.Analysis];
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }

            var allSleepStageTypes = ScoringUtilities.GetMarkerTypesForPSGType(type, false);

            // These filters reorder the stages so that Wake comes after all others while the rest
            // keep their order. For example, [Wake, A, B] becomes [A, B, Wake].
            var wake = allSleepStageTypes.Where(mt => mt.Matches(FullTypes.Sleep.Wake));

            var nonWake = allSleepStageTypes.Where(mt => !mt.Matches(FullTypes.Sleep.Wake));
            var wakeLast = nonWake.Concat(wake);

            // ToArray evaluates the deferred queries once, before the loop begins.
            foreach (var mType in wakeLast.ToArray())
            {
                var mInfo = workspace.Application.Events.Types[mType];

                var stageDuration = scope.AsReference()[mType].Periods.DurationPercentage;
                // A stage whose percentage is NaN is left out, so the list can be shorter than the
                // stage set.
                if (!Double.IsNaN(stageDuration))
                {
                    // An event type with no registered info falls back to opaque black and its
                    // classification name.
                    var color = mInfo != null ?  mInfo.Properties.CaptionColor : Color.FromArgb(255, Color.Black);
                    var label = mInfo == null ? mType.Classification.ToString() : mInfo.Properties.Label;
                    sleepStageColorPercentages.Add(new SleepStageColorPercentage { Label = label, Color = color, Percentage = stageDuration});
                }
            }
             return sleepStageColorPercentages;
        }
    }
}
