/*
 * Turns a signal's quality over the report period's analysis range into a percentage string. The
 * caller supplies the function that picks the signal from the workspace.
 */
using System;
using System.Globalization;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.Statistics;

namespace BraneRix.PelmeRel.ParameterManagers.SignalQuality
{
    public static class QualityUtilities
    {
        public static string CalculateValue(SleepPlotInfo info, Func<IWorkspace, ISignal> getSignal)
        {
            double quality = double.NaN;
            var signal = getSignal(info.Workspace);
            // Quality is computed only for a signal that exists and is not online. Otherwise NaN
            // remains and the result is an empty string. A quality of 0.875 becomes "87.5",
            // written in the invariant culture so the decimal point does not depend on locale.
            if (signal != null && !signal.IsOnline)
                quality = 100 * signal.GetQuality(info.ReportPeriod.InAnalysis);

            return !double.IsNaN(quality)
                ? quality.ToString(CultureInfo.InvariantCulture)
                : string.Empty;
        }
    }
}
