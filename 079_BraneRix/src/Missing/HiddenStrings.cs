using System.Drawing;

// Written for this build from their callers: the accessors of the texts and images that 079 keeps out of its files (its
// hidden strings and resources, not among the part's files). They decode nothing: a named text is its name, a hidden
// one a placeholder made from its key, a string-table entry a placeholder from its number; an image is a blank one.

internal static class LabelStrings
{
    internal static string SetEpochSizeEditor_14() => "#SetEpochSizeEditor_14";
    internal static string SignalGrid_Object_Label() => "#SignalGrid_Object_Label";
    internal static string Reporting_Category() => "#Reporting_Category";
    internal static string gl() => "#gl";
    internal static string ExportsCategory() => "#ExportsCategory";
    internal static string BoutTask() => "#BoutTask";
    internal static string Validation_TaskName() => "#Validation_TaskName";
    internal static string GenerateReportTask_GenerateReport() => "#GenerateReportTask_GenerateReport";
    internal static string GenerateReportTaskPlugin_Name() => "#GenerateReportTaskPlugin_Name";
    internal static string SetEpochSizeTaskPlugin_0() => "#SetEpochSizeTaskPlugin_0";
    internal static string SetEpochSizeTask_8() => "#SetEpochSizeTask_8";
    internal static string OutputCategory => "OutputCategory";
    internal static string SaveWorkspaceTask => "SaveWorkspaceTask";
    internal static string SetEpochSizeEditor => "SetEpochSizeEditor";
    internal static string SetEpochSizeTask => "SetEpochSizeTask";
    internal static string SetEpochSizeTaskPlugin => "SetEpochSizeTaskPlugin";
    internal static string WorkspaceCategory => "WorkspaceCategory";
    internal static string gn() => "#gn";
    internal static string gp() => "#gp";
    internal static string gr() => "#gr";
    internal static string gu() => "#gu";
    internal static string gv() => "#gv";
    internal static string gw() => "#gw";
    internal static string he() => "#he";
    internal static string hf() => "#hf";
    internal static string SaveScoringTask => "SaveScoringTask";
    internal static string SaveScoringTaskTitle => "SaveScoringTaskTitle";
    internal static string SelectScoringEditor_35() => "#SelectScoringEditor_35";
    internal static string SelectScoringEditor_4() => "#SelectScoringEditor_4";
    internal static string DataProcessingCategory => "DataProcessingCategory";
    internal static string RunAnalysisTask => "RunAnalysisTask";
    internal static string RunAnalysisTaskTitle => "RunAnalysisTaskTitle";
    internal static string RunAnalysis_Help() => "#RunAnalysis_Help";
    internal static string RunAnalysis_Title() => "#RunAnalysis_Title";
    internal static string FrequencyDetail() => "#FrequencyDetail";
    internal static string ResultParameterCategory() => "#ResultParameterCategory";
    internal static string ScoringComparisonTask_0() => "#ScoringComparisonTask_0";
    internal static string ScoringComparisonTask_1() => "#ScoringComparisonTask_1";
    internal static string ScoringComparisonTask_11() => "#ScoringComparisonTask_11";
    internal static string ScoringComparisonTask_3() => "#ScoringComparisonTask_3";
    internal static string ScoringComparisonTask_4() => "#ScoringComparisonTask_4";
    internal static string ScoringComparison_Category() => "#ScoringComparison_Category";
    internal static string ScoringComparison_Label() => "#ScoringComparison_Label";
    internal static string hg() => "#hg";
    internal static string ReviewScoringDesc => "ReviewScoringDesc";
    internal static string ReviewScoring => "ReviewScoring";
    internal static string TabHelp_Reports() => "#TabHelp_Reports";
}

internal static class Resources2
{
    internal static string SelectDayPeriodTaskPlugin_0 => "SelectDayPeriodTaskPlugin_0";
    internal static string SelectDayPeriodTask_4 => "SelectDayPeriodTask_4";
    internal static string SelectPeriodTask_0 => "SelectPeriodTask_0";
    internal static string SelectPeriodTask_1 => "SelectPeriodTask_1";
    internal static string SelectRelativePeriodTaskPlugin_1 => "SelectRelativePeriodTaskPlugin_1";
    internal static string SelectRelativePeriodTask_2 => "SelectRelativePeriodTask_2";
    internal static string SelectRelativePeriodTask_3 => "SelectRelativePeriodTask_3";
    internal static string SelectRelativePeriodTask_5 => "SelectRelativePeriodTask_5";
    internal static string SelectScoringTask_0 => "SelectScoringTask_0";
    internal static string SelectScoringTask_1 => "SelectScoringTask_1";
    internal static string SelectScoringTask_2 => "SelectScoringTask_2";
    internal static string SelectScoringTask_3 => "SelectScoringTask_3";
    internal static string SelectScoringTask_4 => "SelectScoringTask_4";
    internal static string SelectWholeRecordingPeriodTaskPlugin_0 => "SelectWholeRecordingPeriodTaskPlugin_0";
    internal static string SetEpochSizeTask_5 => "SetEpochSizeTask_5";
    internal static string SetEpochSizeTask_6 => "SetEpochSizeTask_6";
    internal static string SelectDayPeriodTaskPlugin_1 => "SelectDayPeriodTaskPlugin_1";
    internal static string SelectDayPeriodTask_1 => "SelectDayPeriodTask_1";
    internal static string SelectDayPeriodTask_3 => "SelectDayPeriodTask_3";
    internal static string SelectDayPeriodTask_5 => "SelectDayPeriodTask_5";
    internal static string SelectPeriodTask_2 => "SelectPeriodTask_2";
    internal static string SelectPeriodTask_3 => "SelectPeriodTask_3";
    internal static string ScoringComparisonTask_10 => "ScoringComparisonTask_10";
    internal static string ScoringComparisonTask_12 => "ScoringComparisonTask_12";
    internal static string ScoringComparisonTask_8 => "ScoringComparisonTask_8";
    internal static string ScoringComparisonTask_9 => "ScoringComparisonTask_9";
}

internal static class AssetResources
{
    internal static Image aqq() => new Bitmap(16, 16);
    internal static Image uo() => new Bitmap(16, 16);
    internal static Image RunningAnalysis() => new Bitmap(16, 16);
    internal static Image RunningReports() => new Bitmap(16, 16);
    internal static Image ChecklistImage() => new Bitmap(16, 16);
    internal static Image NoteBook() => new Bitmap(16, 16);
    internal static Image Icons_22x20_warnyellow => new Bitmap(22, 20);
    internal static Image DocumentReviewScoring => new Bitmap(16, 16);
    internal static string aqs() => "#aqs";
    internal static string GetCaption() => "#GetCaption";
    internal static string ManualScoreInstructions() => "#ManualScoreInstructions";
    internal static string ManualScore_CompleteMessage() => "#ManualScore_CompleteMessage";
    internal static string ManualScore_NoRelatedGroup() => "#ManualScore_NoRelatedGroup";
    internal static string ManualScore_NoScorerName() => "#ManualScore_NoScorerName";
    internal static string ReviewerNameNotSpecified => "ReviewerNameNotSpecified";
}

internal static class StringTable
{
    // (a valid XML name: the bout step names its saved elements with these)
    internal static string Get(int key) => "_" + (key & 0xFFFFFF).ToString("X6");
    internal static string GetString(int key) => Get(key);
    internal static string tz(int key) => Get(key);
}

internal static class StringLookup
{
    internal static string tz(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
}
