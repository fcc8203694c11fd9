// The files built in build/ReportingSheets (the Lorvitor field and its content) hand their internal members to
// build/TXReportingSheets (PapSequenceChart makes a FieldContent).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BraneRix.TXReportingSheets")]
