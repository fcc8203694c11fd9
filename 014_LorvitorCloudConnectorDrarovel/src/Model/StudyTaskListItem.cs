/*
 * Builds a study task list entry from JSON using Newtonsoft dynamic access. The string constructor
 * parses a document, while the dynamic constructor takes an already-parsed object. Both pass it to
 * Load, which maps the task key to a type and fills the remaining fields only for recognized
 * types. TypeLabel then turns that type into a display string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BraneRix.CommonStrings;
using System;

namespace Lorvitor.CloudConnector.Drarovel.Model
{
    public class StudyTaskListItem
    {
        public StudyTaskListItem()
        {
            
        }

        public StudyTaskListItem(dynamic obj)
        {
            Load(obj);
        }

        public StudyTaskListItem(string json)
        {
            dynamic obj = JObject.Parse(json);
            // The string form expects the task fields nested under a top-level data property,
            // whereas the dynamic constructor receives them directly.
            Load(obj.data);
        }

        public string Id { get; set; }
        public DateTime Created { get; set; }
        public DateTime AvailableDate { get; set; }
        public DateTime? DueDate { get; set; }
        public int Priority { get; set; }
        public string ProcessName { get; set; }
        public string ProcessId { get; set; }
        public Patient Patient { get; set; }
        public string AssignedTo { get; set; }
        public string TypeKey { get; set; }
        public StudyTaskType Type { get; set; }

        /// <summary>
        /// Only Score and Interpret have labels; UploadScoring, UploadInterpretation and Undefined
        /// all yield an empty string.
        /// </summary>
        public string TypeLabel
        {
            get
            {
                switch (Type)
                {
                    case StudyTaskType.Score: return Strings.ScoreRecording;
                    case StudyTaskType.Interpret: return Strings.InterpretRecording;
                    default:return string.Empty;
                }
            }
        }

        public enum StudyTaskType
        {
            Undefined = 0,
            Score = 1,
            Interpret = 2,
            UploadScoring = 3,
            UploadInterpretation = 4
        }

        private void Load(dynamic obj)
        {
            Id = obj.taskId;
            Created = obj.createDate;
            TypeKey = obj.key;
            Type = StudyTaskType.Undefined;

            // Matching is case-insensitive through ToLower, so a key of "ScoreStudy" maps to
            // Score; any other key leaves Type as Undefined.
            switch(TypeKey.ToLower())
            {
                case "scorestudy":Type = StudyTaskType.Score;break;
                case "interpretstudy": Type = StudyTaskType.Interpret;break;
                case "uploadscore": Type = StudyTaskType.UploadScoring; break;
                case "uploadinterpretation": Type = StudyTaskType.UploadInterpretation; break;
            }

            // For an unrecognized key only Id, Created and TypeKey are set, so the dates,
            // priority, process, assignee and Patient keep their defaults (Patient stays null).
            if (Type == StudyTaskType.Undefined) return;

            AvailableDate = obj.availableDate;
            DueDate = obj.dueDate;
            Priority = obj.priority;
            ProcessName = obj.processName;
            ProcessId = obj.processId;

            // Patient values come from the nested patient object; its mr property becomes
            // Reference and its name property becomes FullName.
            Patient = new Patient
            {
                Id = obj.patient.id,
                FirstName = obj.patient.firstName,
                LastName = obj.patient.lastName,
                FullName = obj.patient.name,
                Reference = obj.patient.mr,
                TenantName = obj.patient.tenantName,
                Gender = obj.patient.gender
            };

            AssignedTo = obj.assignee;
        }
    }
}
