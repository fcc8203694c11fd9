// Written from its callers StudyTask and StudyTaskListItem, which fill it from the portal's
// JSON, and DrarovelRecordingGroup, which reads it: the patient of a study task.
namespace Lorvitor.CloudConnector.Drarovel.Model
{
    public class Patient
    {
        public string Id { get; set; }
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MR { get; set; }
        /// <summary>The patient's record number under the list's name for it ("mr" in both of the portal's records).</summary>
        public string Reference { get => MR; set => MR = value; }
        public string TenantName { get; set; }
        public string Gender { get; set; }
    }
}
