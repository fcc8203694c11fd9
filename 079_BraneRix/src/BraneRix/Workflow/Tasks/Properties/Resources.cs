/*
 * Gives the workflow steps and the CD archive step their texts as constant literals from static
 * getters. No resource file or culture is consulted, so every call returns the same string on any
 * machine.
 */
namespace BraneRix.Workflow.Tasks.Properties
{
    /// <summary>
    /// The part's resources (Properties/Resources, not among its files; written from its callers): each text is its name.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// A getter's text is a literal of its own, so renaming the property leaves the returned
        /// text unchanged until the literal is edited too.
        /// </summary>
        internal static string RecordingPeriod { get { return "RecordingPeriod"; } }
        internal static string RecordingDurationValidationTask_MinimumDuration { get { return "RecordingDurationValidationTask_MinimumDuration"; } }
        /// <summary>
        /// The literals ending in Format contain no {0}-style items, so string.Format with one of
        /// them returns it unchanged and ignores the arguments.
        /// </summary>
        internal static string RecordingDurationValidationTask_FormatForMinimumDuration { get { return "RecordingDurationValidationTask_FormatForMinimumDuration"; } }
        internal static string RecordingDurationValidationTask_Warning { get { return "RecordingDurationValidationTask_Warning"; } }
        internal static string RecordingDurationValidationTaskPlugin_Category_Uncategorized { get { return "RecordingDurationValidationTaskPlugin_Category_Uncategorized"; } }
        /// <summary>
        /// This is a fixed text like the rest, so anything built from it is the same on every run.
        /// </summary>
        internal static string PluginIDRecDurationValidationTask { get { return "PluginIDRecDurationValidationTask"; } }
        internal static string SaveScoringTaskFormat { get { return "SaveScoringTaskFormat"; } }
        internal static string SaveWorkspaceTask { get { return "SaveWorkspaceTask"; } }
        internal static string UnnamedRecordingName { get { return "UnnamedRecordingName"; } }
        internal static string XMLScoringName { get { return "XMLScoringName"; } }
        /// <summary>
        /// NoValue and YesValue are distinct literals, so the two texts never compare equal.
        /// </summary>
        internal static string NoValue { get { return "NoValue"; } }
        internal static string RunAnalysisTaskFormat { get { return "RunAnalysisTaskFormat"; } }
        internal static string RunningAnalysisProtocol { get { return "RunningAnalysisProtocol"; } }
        internal static string SubjectIDFormat { get { return "SubjectIDFormat"; } }
        internal static string UnnamedProtocol { get { return "UnnamedProtocol"; } }
        internal static string XMLAnalysisProtocol { get { return "XMLAnalysisProtocol"; } }
        internal static string XMLAnalysisProtocolName { get { return "XMLAnalysisProtocolName"; } }
        internal static string XMLEmbedProtocol { get { return "XMLEmbedProtocol"; } }
        internal static string YesValue { get { return "YesValue"; } }
        /// <summary>
        /// The review texts are separate getters, so changing one leaves the others as they are.
        /// </summary>
        internal static string Reviewed { get { return "Reviewed"; } }
        internal static string XMLReviewerName { get { return "XMLReviewerName"; } }
        internal static string XMLReviewerComments { get { return "XMLReviewerComments"; } }
        internal static string XMLAddReviewedKeyword { get { return "XMLAddReviewedKeyword"; } }
        internal static string XMLCoveredTimeForReview { get { return "XMLCoveredTimeForReview"; } }
        internal static string ReviewChecklistLoad { get { return "ReviewChecklistLoad"; } }
        internal static string ReviewedGroupName { get { return "ReviewedGroupName"; } }
        internal static string ReviewerName { get { return "ReviewerName"; } }
        internal static string ReviewerComments { get { return "ReviewerComments"; } }
        internal static string ReviewChecklist { get { return "ReviewChecklist"; } }
        /// <summary>
        /// The manual-score texts are plain constants, read the same way as all the others here.
        /// </summary>
        internal static string ManualScoreTask_Description { get { return "ManualScoreTask_Description"; } }
        internal static string ManualScoreDefaultTitle { get { return "ManualScoreDefaultTitle"; } }
        internal static string ManualScore_ReportScoreGroupName { get { return "ManualScore_ReportScoreGroupName"; } }
        internal static string ManualScore_ReportRecComment { get { return "ManualScore_ReportRecComment"; } }
        internal static string WorkflowTaskTags { get { return "WorkflowTaskTags"; } }
        internal static string ManualScore_ReportEntireRec { get { return "ManualScore_ReportEntireRec"; } }
    }
}

namespace BraneRix.Workflow.Tasks
{
    /// <summary>
    /// The CD archive step's texts (ArchiveResource, not among the part's files; written from its caller): each text is its name.
    /// </summary>
    internal static class ArchiveResource
    {
        /// <summary>
        /// The two archive texts differ, so a caller can tell the failure message from the success
        /// message by text alone.
        /// </summary>
        internal static string CD_Archive_Burn_Failed { get { return "CD_Archive_Burn_Failed"; } }
        internal static string CD_Archive_Burn_Success { get { return "CD_Archive_Burn_Success"; } }
    }
}
