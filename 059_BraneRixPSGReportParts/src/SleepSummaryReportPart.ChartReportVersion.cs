/*
 * Declares the sleep summary report part as a sealed subclass of ChartReportPart that adds no
 * members of its own here, so its layout, data handling and rendering all come from
 * ChartReportPart.
 */
namespace BraneRix.PSGReportParts
{
    using ActiveReports.Chart.Interop;
    using BraneRix.PSGReportParts.Properties;
    using BraneRix.ReportEngine.StandardAnalysisReport;
    using BraneRix.ReportEngine.StandardAnalysisReport.Common;
    using BraneRix.ReportEngine.StandardAnalysisReport.Common.Schemas;
    using BraneRix.ReportEngine.StandardAnalysisReport.Common.Diagram;
    using BraneRix.ReportEngine.StandardAnalysisReport.Event;
    using BraneRix.ReportEngine.StandardAnalysisReport.Event.Entity;
    using BraneRix.ReportEngine.StandardAnalysisReport.LAEP;
    using BraneRix.ReportEngine.StandardAnalysisReport.SNOREV;
    using BraneRix.UI.Forms;
    using System.CodeDom.Compiler;
    using ActiveReports.Document;
    using BraneRix.ComponentModel;
    using BraneRix.ReportEngine;
    using BraneRix.ApplicationModel;

    /// <summary>
    /// Sealed, so no other report part can derive from it.
    /// </summary>
    public sealed class SleepSummaryReportPart : ChartReportPart
    {
    }
}
