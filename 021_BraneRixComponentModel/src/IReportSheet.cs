/*
 * A printable sheet that runs a report as a string for a recording period and can regenerate it,
 * with events for both, plus description, path and edit action.
 */
#region Namespaces

using System;


#endregion

namespace BraneRix.ComponentModel
{
    public interface IReportSheet : IPrintableSheet
    {
        event EventHandler RunCompleted;
        event EventHandler RegenerateReport;
        RecordingPeriod RecordingPeriod { set; }
        string Name { get; set; }
        string Category { get; set; }
        string Run();
        void Regenerate();
        IReportDescription ReportDescription { get; set; }
        string ReportPath { get; set; }

        EditAction Action { get; set; }
    }
}
