/*
 * Turns a JSON response into a ProcessInfo by reading fields nested under its data object through
 * dynamic JToken access, each assignment converting the token to the property's type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Lorvitor.CloudConnector.Drarovel.Model
{
    public class ProcessInfo
    {
        public static ProcessInfo FromJson(string json)
        {
            // Parsing happens outside the try, so malformed JSON throws instead of returning null.
            dynamic o = JObject.Parse(json);
            var p = new ProcessInfo();
            try
            {
                p.Id = (o.data.processId);
                p.DefinitionId = (o.data.definitionId);
                p.ProcessEngine = (o.data.engine);
                p.StartDate = (o.data.startTime);
                p.IsCompleted = (o.data.completed);
                p.SleepStudyDocumentId = (o.data.processVariables.sleepStudyDocumentId);
                return p;
            }
            catch
            {
                // Any failure reading or converting a field discards the partly filled object.
                return null;
            }
        }

        public string Id { get; set; }

        public string DefinitionId { get; set; }

        public string ProcessEngine { get; set; }

        public DateTime StartDate { get; set; }

        public Boolean IsCompleted { get; set; }

        public string SleepStudyDocumentId { get; set; }

    }
}
