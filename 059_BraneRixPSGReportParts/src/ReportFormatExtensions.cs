// Written from its callers: the respiratory part calls the report formats as extension methods of the values
// (count.Count(), index.Index0(), duration.DurationSeconds(false), ...), a form no part holds; they hand on to
// ReportFormat, which holds these formats as static methods. The pulse oximetry and one-page summary parts
// call more formats, and find their signals, in the same form (workspace.GetSaturationSignal()): they hand on to SignalUtility.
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
        // the one-page summary's
        public static string DurationMinutes(this TimeSpan duration) => BraneRix.ComponentModel.ReportFormat.DurationMinutes(duration);
        public static string DurationHours(this TimeSpan duration) => BraneRix.ComponentModel.ReportFormat.DurationHours(duration);
        public static string PercentageOf(this TimeSpan duration, TimeSpan reference, bool includeFractions) => BraneRix.ComponentModel.ReportFormat.PercentageOf(duration, reference, includeFractions);
        public static string Value(this double value) => BraneRix.ComponentModel.ReportFormat.Value(value);
        public static string Percentage(this double percentage, bool useFraction) => BraneRix.ComponentModel.ReportFormat.Percentage(percentage, useFraction);
        public static string PercentageCell(this double percentage) => BraneRix.ComponentModel.ReportFormat.PercentageCell(percentage);
    }

    internal static class WorkspaceSignalExtensions
    {
        // the marker comparison's translation pass, in the same form
        public static void UpdateTranslations(this DataDynamics.ActiveReports.ControlCollection controls) => Utils.UpdateTranslations(controls);
        public static Lorvitor.ComponentModel.ISignal GetSaturationSignal(this Lorvitor.ApplicationModel.IWorkspace workspace) => Lorvitor.ApplicationModel.SignalUtility.GetSaturationSignal(workspace);
        public static Lorvitor.ComponentModel.ISignal GetPulseSignal(this Lorvitor.ApplicationModel.IWorkspace workspace) => Lorvitor.ApplicationModel.SignalUtility.GetPulseSignal(workspace);
        public static Lorvitor.ComponentModel.ISignal GetCannulaFlowSignal(this Lorvitor.ApplicationModel.IWorkspace workspace) => Lorvitor.ApplicationModel.SignalUtility.GetCannulaFlowSignal(workspace);
        public static Lorvitor.ComponentModel.ISignal GetThoraxSignal(this Lorvitor.ApplicationModel.IWorkspace workspace) => Lorvitor.ApplicationModel.SignalUtility.GetThoraxSignal(workspace);
        public static Lorvitor.ComponentModel.ISignal GetAbdomenSignal(this Lorvitor.ApplicationModel.IWorkspace workspace) => Lorvitor.ApplicationModel.SignalUtility.GetAbdomenSignal(workspace);
    }
}
