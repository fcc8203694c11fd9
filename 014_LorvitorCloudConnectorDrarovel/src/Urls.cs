/*
 * Builds server endpoint address strings by appending fixed API paths and query strings to one
 * base address given at construction. It also supplies a WebClient whose requests come from a
 * factory the caller supplies. Several addresses build on others: Upload and DocumentById extend
 * Document, and ActiveTaskById adds a query to TaskById. No argument is escaped or checked, so
 * ids, keys and references go into paths and queries exactly as given.
 */
using System;
using System.Net;

namespace Lorvitor.CloudConnector.Drarovel
{
    /// <summary>
    /// all needed url to the cloud EP
    /// </summary>
    public class Urls
    {
        internal readonly string Base;

        public Urls(string baseUrl)
        {
            // The base is kept as given, and each format puts a '/' after it, so a base ending in
            // '/' produces '//'.
            Base = baseUrl;
        }

        internal string DocumentById(string documentId)
        {
            return string.Format("{0}/{1}", Document, documentId);
        }

        public string Document { get { return string.Format("{0}/document-server/api/v1/documents", Base); } }
        public string Upload { get { return string.Format("{0}?name={1}", Document, DrarovelConstants.UploadScoringZipFileName); } }

        internal string Login { get { return string.Format("{0}/security-server/api/auth/aim/login", Base); } }

        public string ProcessByKey(string processKey)
        {
            return string.Format("{0}/patient-server/api/patients?processKey={1}", Base, processKey);
        }
        public string ProcessById(string processId)
        {
            return string.Format("{0}/process-server/api/processes/{1}", Base, processId);
        }

        internal string UploadScoringTaskByPatientReference(string patientReference)
        {
            // Sorting by create_time in descending order with limit=1 asks for only the newest
            // task that matches the reference.
            return string.Format("{0}?sort=create_time&order=desc&query={1}&startIndex=0&limit=1", TaskList, patientReference);
        }

        internal string TaskList { get { return string.Format("{0}/process-server/api/usertasklist", Base); } }
        internal string TaskById(string taskId) { return string.Format("{0}/process-server/api/tasks/{1}", Base, taskId); }
        internal string ActiveTaskById(string taskId) { return string.Format("{0}?processEngine=activiti", TaskById(taskId)); }
    }

    internal class WebClient : System.Net.WebClient
    {
        private readonly Func<Uri, HttpWebRequest> _createRequest;

        public WebClient(Func<Uri, HttpWebRequest> createRequest)
        {
            _createRequest = createRequest;
        }

        /// <summary>
        /// Each request this client makes is built by the injected factory instead of the default
        /// request creation.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            return _createRequest(address);
        }
    }
}
