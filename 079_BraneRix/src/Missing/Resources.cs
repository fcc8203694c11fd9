namespace BraneRix.Workflow.Tasks.Properties
{
    /// <summary>
    /// The part's resources (Properties/Resources, not among its files; written from its callers): each text is its name.
    /// </summary>
    internal static class Resources
    {
        internal static string RecordingPeriod => "RecordingPeriod";
        internal static string RecordingDurationValidationTask_MinimumDuration => "RecordingDurationValidationTask_MinimumDuration";
        internal static string RecordingDurationValidationTask_FormatForMinimumDuration => "RecordingDurationValidationTask_FormatForMinimumDuration";
        internal static string RecordingDurationValidationTask_Warning => "RecordingDurationValidationTask_Warning";
        internal static string RecordingDurationValidationTaskPlugin_Category_Uncategorized => "RecordingDurationValidationTaskPlugin_Category_Uncategorized";
        internal static string PluginIDRecDurationValidationTask => "PluginIDRecDurationValidationTask";
        internal static string SaveScoringTaskFormat => "SaveScoringTaskFormat";
        internal static string SaveWorkspaceTask => "SaveWorkspaceTask";
        internal static string UnnamedRecordingName => "UnnamedRecordingName";
        internal static string XMLScoringName => "XMLScoringName";
        internal static string NoValue => "NoValue";
        internal static string RunAnalysisTaskFormat => "RunAnalysisTaskFormat";
        internal static string RunningAnalysisProtocol => "RunningAnalysisProtocol";
        internal static string SubjectIDFormat => "SubjectIDFormat";
        internal static string UnnamedProtocol => "UnnamedProtocol";
        internal static string XMLAnalysisProtocol => "XMLAnalysisProtocol";
        internal static string XMLAnalysisProtocolName => "XMLAnalysisProtocolName";
        internal static string XMLEmbedProtocol => "XMLEmbedProtocol";
        internal static string YesValue => "YesValue";
        internal static string Reviewed => "Reviewed";
        internal static string XMLReviewerName => "XMLReviewerName";
        internal static string XMLReviewerComments => "XMLReviewerComments";
        internal static string XMLAddReviewedKeyword => "XMLAddReviewedKeyword";
        internal static string XMLCoveredTimeForReview => "XMLCoveredTimeForReview";
        internal static string ReviewChecklistLoad => "ReviewChecklistLoad";
        internal static string ReviewedGroupName => "ReviewedGroupName";
        internal static string ReviewerName => "ReviewerName";
        internal static string ReviewerComments => "ReviewerComments";
        internal static string ReviewChecklist => "ReviewChecklist";
        internal static string ManualScoreTask_Description => "ManualScoreTask_Description";
        internal static string ManualScoreDefaultTitle => "ManualScoreDefaultTitle";
        internal static string ManualScore_ReportScoreGroupName => "ManualScore_ReportScoreGroupName";
        internal static string ManualScore_ReportRecComment => "ManualScore_ReportRecComment";
        internal static string WorkflowTaskTags => "WorkflowTaskTags";
        internal static string ManualScore_ReportEntireRec => "ManualScore_ReportEntireRec";
    }
}

namespace BraneRix.Workflow.Tasks
{
    /// <summary>
    /// The CD archive step's texts (ArchiveResource, not among the part's files; written from its caller): each text is its name.
    /// </summary>
    internal static class ArchiveResource
    {
        internal static string CD_Archive_Burn_Failed => "CD_Archive_Burn_Failed";
        internal static string CD_Archive_Burn_Success => "CD_Archive_Burn_Success";
    }
}
