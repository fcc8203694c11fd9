// Written for this build: the respiratory part calls the report formats as extension methods of the values
// (count.Count(), index.Index0(), duration.DurationSeconds(false), ...), a form no part holds; they hand on to
// ReportFormat (021), which holds these formats as static methods. The pulse oximetry and one-page summary parts
// find their signals in the same form (workspace.GetSaturationSignal()): they hand on to 081's SignalUtility.
using System;

namespace BraneRix.PSGReportParts
{
    internal static class ReportFormatExtensions
    {
        public static string Count(this int count) => BraneRix.ComponentModel.ReportFormat.Count(count);
        public static string Index0(this double index) => BraneRix.ComponentModel.ReportFormat.Index0(index);
        public static string PercentageCell0(this double percentage) => BraneRix.ComponentModel.ReportFormat.PercentageCell0(percentage);
        public static string DurationSeconds(this TimeSpan duration, bool includeFractions) => BraneRix.ComponentModel.ReportFormat.DurationSeconds(duration, includeFractions);
        public static string DurationMinutes(this TimeSpan duration, bool includeFractions) => BraneRix.ComponentModel.ReportFormat.DurationMinutes(duration, includeFractions);
    }

    internal static class WorkspaceSignalExtensions
    {
        public static Lorvitor.ComponentModel.ISignal GetSaturationSignal(this Lorvitor.ApplicationModel.IWorkspace workspace) => Lorvitor.ApplicationModel.SignalUtility.GetSaturationSignal(workspace);
        public static Lorvitor.ComponentModel.ISignal GetPulseSignal(this Lorvitor.ApplicationModel.IWorkspace workspace) => Lorvitor.ApplicationModel.SignalUtility.GetPulseSignal(workspace);
    }
}
