/*
 * Turns names and integer keys into fixed texts, and sizes into new blank images, so the workflow
 * steps, editors and plugins have text and icons to show. LabelStrings, Resources2 and
 * AssetResources build a text from the member's own name, and StringTable and StringLookup build
 * one from a key's low 24 bits. No member holds state, so calls can come in any order and a member
 * returns equal text on every call. The images are created anew on each call and are never cached.
 */
using System.Drawing;

// Written from their callers: the accessors of the part's hidden strings and resources. They decode nothing: a named
// text is its name, a hidden one a placeholder made from its key, a string-table entry a placeholder from its number;
// an image is a blank one.

internal static class LabelStrings
{
    /// <summary>
    /// Each method in LabelStrings returns "#" followed by its own name, so SetEpochSizeEditor_14()
    /// gives "#SetEpochSizeEditor_14". Renaming a method changes the text its callers show.
    /// </summary>
    internal static string SetEpochSizeEditor_14()
    {
        return "#SetEpochSizeEditor_14";
    }

    internal static string SignalGrid_Object_Label()
    {
        return "#SignalGrid_Object_Label";
    }

    internal static string Reporting_Category()
    {
        return "#Reporting_Category";
    }

    internal static string gl()
    {
        return "#gl";
    }

    internal static string ExportsCategory()
    {
        return "#ExportsCategory";
    }

    internal static string BoutTask()
    {
        return "#BoutTask";
    }

    internal static string Validation_TaskName()
    {
        return "#Validation_TaskName";
    }

    internal static string GenerateReportTask_GenerateReport()
    {
        return "#GenerateReportTask_GenerateReport";
    }

    internal static string GenerateReportTaskPlugin_Name()
    {
        return "#GenerateReportTaskPlugin_Name";
    }

    internal static string SetEpochSizeTaskPlugin_0()
    {
        return "#SetEpochSizeTaskPlugin_0";
    }

    internal static string SetEpochSizeTask_8()
    {
        return "#SetEpochSizeTask_8";
    }
    /// <summary>
    /// The properties return their bare name with no "#", so SetEpochSizeEditor gives
    /// "SetEpochSizeEditor" while SetEpochSizeEditor_14() gives "#SetEpochSizeEditor_14". Callers
    /// that compare texts get different results for the two forms.
    /// </summary>
    internal static string OutputCategory { get { return "OutputCategory"; } }
    internal static string SaveWorkspaceTask { get { return "SaveWorkspaceTask"; } }
    internal static string SetEpochSizeEditor { get { return "SetEpochSizeEditor"; } }
    internal static string SetEpochSizeTask { get { return "SetEpochSizeTask"; } }
    internal static string SetEpochSizeTaskPlugin { get { return "SetEpochSizeTaskPlugin"; } }
    internal static string WorkspaceCategory { get { return "WorkspaceCategory"; } }
    /// <summary>
    /// Short names are used as they stand and follow the method rule, so gn() gives "#gn" and gp()
    /// gives "#gp".
    /// </summary>
    internal static string gn()
    {
        return "#gn";
    }

    internal static string gp()
    {
        return "#gp";
    }

    internal static string gr()
    {
        return "#gr";
    }

    internal static string gu()
    {
        return "#gu";
    }

    internal static string gv()
    {
        return "#gv";
    }

    internal static string gw()
    {
        return "#gw";
    }

    internal static string he()
    {
        return "#he";
    }

    internal static string hf()
    {
        return "#hf";
    }
    internal static string SaveScoringTask { get { return "SaveScoringTask"; } }
    internal static string SaveScoringTaskTitle { get { return "SaveScoringTaskTitle"; } }
    /// <summary>
    /// The suffix is part of the name, so SelectScoringEditor_35() and SelectScoringEditor_4()
    /// return two distinct texts.
    /// </summary>
    internal static string SelectScoringEditor_35()
    {
        return "#SelectScoringEditor_35";
    }

    internal static string SelectScoringEditor_4()
    {
        return "#SelectScoringEditor_4";
    }
    internal static string DataProcessingCategory { get { return "DataProcessingCategory"; } }
    internal static string RunAnalysisTask { get { return "RunAnalysisTask"; } }
    internal static string RunAnalysisTaskTitle { get { return "RunAnalysisTaskTitle"; } }
    internal static string RunAnalysis_Help()
    {
        return "#RunAnalysis_Help";
    }

    internal static string RunAnalysis_Title()
    {
        return "#RunAnalysis_Title";
    }

    internal static string FrequencyDetail()
    {
        return "#FrequencyDetail";
    }

    internal static string ResultParameterCategory()
    {
        return "#ResultParameterCategory";
    }

    internal static string ScoringComparisonTask_0()
    {
        return "#ScoringComparisonTask_0";
    }

    internal static string ScoringComparisonTask_1()
    {
        return "#ScoringComparisonTask_1";
    }

    internal static string ScoringComparisonTask_11()
    {
        return "#ScoringComparisonTask_11";
    }

    internal static string ScoringComparisonTask_3()
    {
        return "#ScoringComparisonTask_3";
    }

    internal static string ScoringComparisonTask_4()
    {
        return "#ScoringComparisonTask_4";
    }

    internal static string ScoringComparison_Category()
    {
        return "#ScoringComparison_Category";
    }

    internal static string ScoringComparison_Label()
    {
        return "#ScoringComparison_Label";
    }

    internal static string hg()
    {
        return "#hg";
    }
    internal static string ReviewScoringDesc { get { return "ReviewScoringDesc"; } }
    internal static string ReviewScoring { get { return "ReviewScoring"; } }
    /// <summary>
    /// TabHelp_Reports() ends the class and follows the same rule, returning "#TabHelp_Reports".
    /// </summary>
    internal static string TabHelp_Reports()
    {
        return "#TabHelp_Reports";
    }
}

/// <summary>
/// Resources2 has only properties, and each returns its exact name without the "#" that the
/// LabelStrings methods add. SelectPeriodTask_0 therefore gives "SelectPeriodTask_0".
/// </summary>
internal static class Resources2
{
    internal static string SelectDayPeriodTaskPlugin_0 { get { return "SelectDayPeriodTaskPlugin_0"; } }
    internal static string SelectDayPeriodTask_4 { get { return "SelectDayPeriodTask_4"; } }
    internal static string SelectPeriodTask_0 { get { return "SelectPeriodTask_0"; } }
    internal static string SelectPeriodTask_1 { get { return "SelectPeriodTask_1"; } }
    internal static string SelectRelativePeriodTaskPlugin_1 { get { return "SelectRelativePeriodTaskPlugin_1"; } }
    internal static string SelectRelativePeriodTask_2 { get { return "SelectRelativePeriodTask_2"; } }
    internal static string SelectRelativePeriodTask_3 { get { return "SelectRelativePeriodTask_3"; } }
    internal static string SelectRelativePeriodTask_5 { get { return "SelectRelativePeriodTask_5"; } }
    internal static string SelectScoringTask_0 { get { return "SelectScoringTask_0"; } }
    internal static string SelectScoringTask_1 { get { return "SelectScoringTask_1"; } }
    internal static string SelectScoringTask_2 { get { return "SelectScoringTask_2"; } }
    internal static string SelectScoringTask_3 { get { return "SelectScoringTask_3"; } }
    internal static string SelectScoringTask_4 { get { return "SelectScoringTask_4"; } }
    internal static string SelectWholeRecordingPeriodTaskPlugin_0 { get { return "SelectWholeRecordingPeriodTaskPlugin_0"; } }
    internal static string SetEpochSizeTask_5 { get { return "SetEpochSizeTask_5"; } }
    internal static string SetEpochSizeTask_6 { get { return "SetEpochSizeTask_6"; } }
    internal static string SelectDayPeriodTaskPlugin_1 { get { return "SelectDayPeriodTaskPlugin_1"; } }
    internal static string SelectDayPeriodTask_1 { get { return "SelectDayPeriodTask_1"; } }
    internal static string SelectDayPeriodTask_3 { get { return "SelectDayPeriodTask_3"; } }
    internal static string SelectDayPeriodTask_5 { get { return "SelectDayPeriodTask_5"; } }
    internal static string SelectPeriodTask_2 { get { return "SelectPeriodTask_2"; } }
    internal static string SelectPeriodTask_3 { get { return "SelectPeriodTask_3"; } }
    internal static string ScoringComparisonTask_10 { get { return "ScoringComparisonTask_10"; } }
    internal static string ScoringComparisonTask_12 { get { return "ScoringComparisonTask_12"; } }
    internal static string ScoringComparisonTask_8 { get { return "ScoringComparisonTask_8"; } }
    internal static string ScoringComparisonTask_9 { get { return "ScoringComparisonTask_9"; } }
}

/// <summary>
/// AssetResources mixes images and texts. The image members build their result from a size, and the
/// text members build theirs from the member's name.
/// </summary>
internal static class AssetResources
{
    /// <summary>
    /// Each call returns a new 16 by 16 Bitmap, so two calls give two separate objects. Each caller
    /// owns the Bitmap it receives and is the one to dispose it.
    /// </summary>
    internal static Image aqq()
    {
        return new Bitmap(16, 16);
    }

    internal static Image uo()
    {
        return new Bitmap(16, 16);
    }

    internal static Image RunningAnalysis()
    {
        return new Bitmap(16, 16);
    }

    internal static Image RunningReports()
    {
        return new Bitmap(16, 16);
    }

    internal static Image ChecklistImage()
    {
        return new Bitmap(16, 16);
    }

    internal static Image NoteBook()
    {
        return new Bitmap(16, 16);
    }
    /// <summary>
    /// This getter also creates a new Bitmap on every read, and at 22 by 20 it is the only image
    /// here that is not 16 by 16. DocumentReviewScoring on the next line is 16 by 16 again.
    /// </summary>
    internal static Image Icons_22x20_warnyellow { get { return new Bitmap(22, 20); } }
    internal static Image DocumentReviewScoring { get { return new Bitmap(16, 16); } }
    /// <summary>
    /// The text methods in this class follow the LabelStrings rule, so aqs() gives "#aqs".
    /// </summary>
    internal static string aqs()
    {
        return "#aqs";
    }

    internal static string GetCaption()
    {
        return "#GetCaption";
    }

    internal static string ManualScoreInstructions()
    {
        return "#ManualScoreInstructions";
    }

    internal static string ManualScore_CompleteMessage()
    {
        return "#ManualScore_CompleteMessage";
    }

    internal static string ManualScore_NoRelatedGroup()
    {
        return "#ManualScore_NoRelatedGroup";
    }

    internal static string ManualScore_NoScorerName()
    {
        return "#ManualScore_NoScorerName";
    }
    /// <summary>
    /// This one is a property, so it gives "ReviewerNameNotSpecified" with no "#".
    /// </summary>
    internal static string ReviewerNameNotSpecified { get { return "ReviewerNameNotSpecified"; } }
}

/// <summary>
/// StringTable builds its text from the integer key alone, so equal keys always give equal texts.
/// </summary>
internal static class StringTable
{
    // (a valid XML name: the bout step names its saved elements with these)
    internal static string Get(int key)
    {
        // The mask keeps the low 24 bits, and X6 writes them as six upper-case hex digits. Key
        // 0x12345678 becomes 0x345678 and gives "_345678". Key -1 gives "_FFFFFF", and key 0 gives
        // "_000000". Keys that differ only in their top byte map to the same text.
        return "_" + (key & 0xFFFFFF).ToString("X6");
    }

    /// <summary>
    /// GetString and tz only forward to Get, so all three return the same text for a given key.
    /// </summary>
    internal static string GetString(int key)
    {
        return Get(key);
    }

    internal static string tz(int key)
    {
        return Get(key);
    }
}

/// <summary>
/// StringLookup builds its text from a key the same way, but with a different prefix.
/// </summary>
internal static class StringLookup
{
    internal static string tz(int key)
    {
        // The mask and format match StringTable.Get, but the prefix is "#" instead of "_". Key
        // 0x12345678 gives "#345678" here and "_345678" from StringTable.tz, so the two tz methods
        // are not interchangeable.
        return "#" + (key & 0xFFFFFF).ToString("X6");
    }
}
