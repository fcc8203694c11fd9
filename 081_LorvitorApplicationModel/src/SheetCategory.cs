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
        ScoringEditor, // name 130's CloseSheetCommand uses
        Graph, Hypnogram, Analysis, // names 130's UpdateSignalStatusBarCommand uses (sheets that show the recording-period drop-down)
        Data, WorkspaceGlobal, CustomSheet, // names 155's WorkspaceModel uses (sheets whose models a saved workspace keeps); CustomSheet also 078's StartPageSheet
        Validation, // name 056's NotesSheetPlugin uses
        Statistics // name 142's MarkerGridSheetPlugin uses
        , None, Intro // names 145's start page plugins use
        , Logs // name 074's LogViewerSheetPlugin uses
        , Workflows, Utilities, Application // names 064's sheet plugins use
        , Periods, Overview = OverviewSheet // names 151's periods and overview sheet plugins use
        , Core // name 151's settings sheet plugins use
        , Root // name 145's OnlineStartPageSheetPlugin uses
        , Work // name 154's report editor sheet plugin uses
    }
}
