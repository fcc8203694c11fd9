namespace BraneRix.Workflow.Tasks
{
    /// <summary>
    /// The constants the steps name,
    /// Written from its callers: the XML element names a step saves into its *.wfl entry and reads back (each its own name),
    /// the steps' plugin IDs (chosen GUIDs, as the export step's own ID) and the whole-recording step's description.
    /// </summary>
    internal static class Constants
    {
        internal static class Xml
        {
            internal const string EpochSize = "EpochSize";
            internal const string WindowDuration = "WindowDuration";
            internal const string WindowStart = "WindowStart";
            internal const string DayIdxElement = "DayIdxElement";
            internal const string DayIndex = "DayIndex";
            internal const string InvariantDateTimeFormat = "s";
            internal const string MatchingPattern = "MatchingPattern";
            internal const string SelectionMethod = "SelectionMethod";
            internal const string WindowTimeOfDay = "WindowTimeOfDay";
            internal const string ComparisonScoringPattern = "ComparisonScoringPattern";
            internal const string False = "False";
            internal const string MarkerGroup = "MarkerGroup";
            internal const string ReferenceScoringPattern = "ReferenceScoringPattern";
            internal const string True = "True";
            internal const string UseActiveScoring = "UseActiveScoring";
        }

        internal static class Plugins
        {
            internal const string SelectRelatvePeriodTaskID = "{4d2e8f3a-6b1c-4f0e-9a57-2c8b1d3e6f40}";
            internal const string SelectWholeRecordingPeriodTasksID = "{9b0c7e21-3d4f-4a8b-b6e5-71f2a0c9d843}";
            internal const string SetEpochSizeTaskID = "{e7a3c5d9-1f2b-4c6e-8d0a-5b9f3e7c1a26}";
            internal const string SelectDayPeriodTaskID = "{89d1e0cd-addb-4310-83c8-1749563acdbe}";
            internal const string SelectPeriodTaskID = "{8d5427d8-204a-4ebf-8e8c-5cac3cb95de0}";
            internal const string SelectScoringTaskID = "{f8928b4c-16af-4640-8fcc-650f3ce20512}";
        }

        internal static class WorkspaceParameterNames
        {
            internal const string Kappa = "Kappa";
            internal const string Agreement = "Agreement";
        }

        internal static class LabelNames
        {
            internal const string UseEntirePeriod = "UseEntirePeriod";
        }
    }
}
