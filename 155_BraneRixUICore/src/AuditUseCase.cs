namespace BraneRix.UI.Core
{
    /// <summary>
    /// One audit-log entry: what was done and on which recording (Application logs one when a recording is
    /// opened). SQLiteAppenderParameter fills the audit table's columns from the properties named as
    /// its parameters (@message, @recordingid), so the properties bear exactly those names.
    /// </summary>
    public class AuditUseCase<TMessage, TRecordingId>
    {
        public AuditUseCase(TMessage message, TRecordingId recordingid)
        {
            this.message = message;
            this.recordingid = recordingid;
        }

        public TMessage message { get; }

        public TRecordingId recordingid { get; }

        /// <summary>What a text layout (%message) prints.</summary>
        public override string ToString()
        {
            return message?.ToString() ?? string.Empty;
        }
    }
}
