namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// The members take implicit values from 0, so the order matters if the values are stored.
    /// </summary>
    public enum SheetCategory
    {
        Static,
        SignalSheet,
        OverviewSheet,
        Report,
        Artifact,
        Tool,
        WorkspaceTool,
        ScoringEditor,
        Graph, Hypnogram, Analysis,
        Data = SignalSheet, WorkspaceGlobal = Analysis + 2, CustomSheet,
        Validation,
        Statistics
        , None, Intro
        , Logs
        , Workflows, Utilities, Application
        , Periods, Overview = OverviewSheet
        , Core
        , Root
        , Work
        // names 154's recording-information sheet uses: its sheets' own kinds; Result the generated reports it lists
        , ReportingDocument, QCTab, Result = Report
    }
}
