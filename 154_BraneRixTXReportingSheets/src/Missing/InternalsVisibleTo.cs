// Written for this build: 154's files built in build/ReportingSheets (the Lorvitor field and its content) hand their
// internal members to the rest of 154, built as build/TXReportingSheets (PapSequenceChart makes a FieldContent).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BraneRix.TXReportingSheets")]
