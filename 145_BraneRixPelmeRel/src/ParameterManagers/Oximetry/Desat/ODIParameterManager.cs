/*
 * Supplies the oxygen desaturation index: the per-hour count of oxygen saturation marker periods
 * in the in-bed statistics. Text and background share one traffic-light color. The value is empty
 * when there is no saturation signal, when the signal has no sessions, or when none of its session
 * time overlaps the in-bed period. SaturationExists and CalcSaturationSignalPeriods build that
 * overlap check.
 */
using System;
using System.Drawing;
using BraneRix.PelmeRel.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel.ParameterManagers.Oximetry.Desat
{
    public class ODIParameterManager : ParameterManagerBase
    {
        public override string Identifier => "ODIParameter";

        public override string Label => Lorvitor.CommonStrings.Strings.OxygenDesaturationIndex;

        protected override string ToolTip => BraneRix.PelmeRel.Resources.Strings.NumberOfSignificantOxygenDrops;

        protected override ParameterCategory Category => ParameterCategory.Oximetry;

        protected override string CalculateValue(SleepPlotInfo info)
        {
            Lorvitor.ComponentModel.ISignal saturationSignal = SignalUtility.GetSaturationSignal(info.Workspace);
            if (saturationSignal == null || saturationSignal.Sessions.Count == 0)
            {
                return string.Empty;
            }
            
            IStatistics inBed = info.ReportPeriod.InBed;
            
            double countPerHour = double.NaN;
            // Without overlap, countPerHour stays NaN and the result is an empty string.
            if (SaturationExists(info.ReportPeriod, info.Workspace))
            {
                countPerHour = inBed.Markers[Types.OxygenSaturation].Periods.CountPerHour;
            }

            return double.IsNaN(countPerHour) ? string.Empty : ReportFormat.Index(countPerHour, false);
        }
        

        protected override (Color Text, Color Background) GetColors(string value)
        {
            Color color = ParameterUtilities.TrafficLightColor(value);
            return (color, color);
        }
        
        /// <summary>
        /// Converts the saturation signal's sessions to periods, intersects them in place with the
        /// in-bed content periods, and reports whether any periods remain. For example, a session
        /// from 23:00 to 01:00 against an in-bed period from 00:00 to 06:00 leaves one period, so
        /// the result is true.
        /// </summary>
        private static bool SaturationExists(IStatsInPeriod period, IWorkspace workspace)
        {
            Periods saturationSignalPeriods = CalcSaturationSignalPeriods(workspace);
            if (saturationSignalPeriods == null)
            {
                return false;
            }

            saturationSignalPeriods.AndWith(period.InBed.Periods.Content);
            return saturationSignalPeriods.Count > 0;
        }
        
        /// <summary>
        /// Returns null when the workspace has no saturation signal, which SaturationExists treats
        /// as no overlap.
        /// </summary>
        private static Periods CalcSaturationSignalPeriods(IWorkspace workspace)
        {
            return SignalUtility.GetSaturationSignal(workspace)?.Sessions.ToPeriods();
        }
    }
}
