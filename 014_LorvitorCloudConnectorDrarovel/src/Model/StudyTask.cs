/*
 * Turns a JSON payload into a task record: the constructor parses the text into a dynamic JObject,
 * Load copies values from its data and processVariables sections into the properties and a
 * Patient, and only then is the Location built. Location must come after Load because it reads the
 * two document ids, whose private setters only Load fills.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lorvitor.CloudConnector.Drarovel.Model
{
    public class StudyTask
    {
        public string Id { get; set; }
        public DateTime Created { get; set; }
        public string Key { get; set; }
        public Int32 Priority { get; set; }

        public string ProcessId { get; set; }
        public Patient Patient { get; set; }
        public string DocumentId { get; private set; }
        public string ScoreDataDocumentId { get; private set; }

        public Location Location { get; set; }

        public StudyTask(string json, Urls urls, string destinationFolder)
        {
            dynamic study = JObject.Parse(json);
            this.Load(study);

            this.Location = new Location(this.DocumentId, this.ScoreDataDocumentId, urls, destinationFolder);

        }

        private void Load(dynamic obj)
        {
            this.Id = obj.data.taskId;
            this.Created = obj.data.createDate;
            // Unlike the other values, the key is read from the top level of the payload, not from
            // data.
            this.Key = obj.taskDefinitionKey; 
            this.ProcessId = obj.data.processId;

            this.Patient = new Patient()
            {
                Id = obj.data.processVariables.patientId,
                FullName = obj.data.processVariables.patientName,
                FirstName = obj.data.processVariables.patientFirstName,
                LastName = obj.data.processVariables.patientLastName,
                MR = obj.data.processVariables.patientMR
            };

            this.DocumentId = obj.data.processVariables.sleepStudyDocumentId;
            this.ScoreDataDocumentId = obj.data.processVariables.scoreDataDocumentId;
        }
    }
}
