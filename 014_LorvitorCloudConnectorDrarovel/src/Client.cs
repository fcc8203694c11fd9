/*
 * Wraps a REST service for study tasks: listing and fetching tasks, claiming them, marking them
 * scored, downloading study and scoring zip files, and uploading scored results. The read calls
 * ListTasks, GetTask and GetProcessInfo go through MakeRestCallWithLoginPrompt, which retries
 * after a 401 once the LoginRequired handler supplies credentials; Claim, MarkAsScored and
 * ConfirmDocumentUpload call Connection directly. Urls and Connection are created together by
 * Initialize and shared by every request, with Connection holding the authentication state. An
 * upload runs in order: UploadAsync posts the zip, reads the new document id from the response,
 * raises UploadCompleted, then ConfirmDocumentUpload posts that id to the patient's active task.
 * WebClient progress and completion events are re-raised as this client's own events.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using log4net;
using Newtonsoft.Json.Linq;
using Lorvitor.CloudConnector.Drarovel.Model;
#endregion

namespace Lorvitor.CloudConnector.Drarovel
{
    public class Client : IDrarovelClient
    {
        /// <summary>
        /// Static, so one logger serves every Client instance.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof (Client));
        /// <summary>
        /// Folder handed to each StudyTask so it can build its local zip file paths.
        /// </summary>
        private string _localDir;

        /// <summary>
        /// Leaves Urls, Connection and the local folder unset; members that read them need one of
        /// the other constructors.
        /// </summary>
        public Client()
        {

        }

        public Client(string serverUrl,string destinationFolder)
        {
            Initialize(serverUrl, destinationFolder);
        }

        /// <summary>
        /// Restores a client from a saved ClientInfo, reapplying its token so no new login is
        /// needed.
        /// </summary>
        public Client(Model.ClientInfo info)
        {
            Initialize(info.ServerUrl, info.LocalDir,info.AuthenticationToken);
        }

        public Urls Urls { get; private set; }
        public Connection Connection { get; private set; }
        /// <summary>
        /// Byte count of the last zip read by UploadAsync, set before the upload starts so progress
        /// can be compared against it.
        /// </summary>
        public long UploadSize { get; private set; }

        /// <summary>
        /// Snapshot built on each read, with the token read back from Connection, so the ClientInfo
        /// constructor can recreate an equivalent client.
        /// </summary>
        public Model.ClientInfo Info
        {
            get
            {
                Model.ClientInfo info = new Model.ClientInfo
                                       {
                                           ServerUrl = Urls.Base, 
                                           LocalDir = _localDir, 
                                           AuthenticationToken = Connection.GetAuthentication(Urls.Login)
                                       };
                return info;
            }
        }


        /// <summary>
        /// A fresh Connection is created every time, so any earlier authentication is dropped; a
        /// token is applied only when it is non-empty.
        /// </summary>
        private void Initialize(string serverUrl, string destinationFolder, string authenticationToken = null)
        {
            Urls = new Urls(serverUrl);
            _localDir = destinationFolder;
            Connection = new Connection();
            if (!String.IsNullOrEmpty(authenticationToken)    )
            {
                Connection.SetAuthentication(Urls.Base,authenticationToken);
            }
        }

        public bool IsAuthenticated
        {
            // Asks the shared Connection whether it holds authentication for the base URL.
            get { return Connection.IsAuthenticated(Urls.Base); }
        }

        /// <summary>
        /// Any failure, whether network, parse or 401 after a cancelled login, is turned into null
        /// rather than thrown.
        /// </summary>
        public string GetDocumentIdFrom(string taskId)
        {
            try
            {
                return GetTask(taskId).DocumentId;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parses the JSON object's items array and keeps only entries whose Type is not Undefined,
        /// so unknown task kinds are dropped.
        /// </summary>
        public StudyTaskListItem[] ListTasks()
        {
            List<StudyTaskListItem> result = new List<StudyTaskListItem>();
            var tasksString = MakeRestCallWithLoginPrompt(Urls.TaskList, RequestType.Get);
            dynamic data = JObject.Parse(tasksString);
            foreach (var item in data.items)
            {
                StudyTaskListItem task = new StudyTaskListItem(item);
                if (task.Type != StudyTaskListItem.StudyTaskType.Undefined)
                {
                    result.Add(task);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Filters the already filtered list from ListTasks down to Score and Interpret tasks.
        /// </summary>
        public StudyTaskListItem[] ListScoreAndInterpretationTasks()
        {
            return (from task in ListTasks()
                    where
                        task.Type == StudyTaskListItem.StudyTaskType.Score
                        || task.Type == StudyTaskListItem.StudyTaskType.Interpret
                    select task).ToArray();
        }

        public Model.StudyTask GetTask(string taskId)
        {
            string result = MakeRestCallWithLoginPrompt(Urls.TaskById(taskId), RequestType.Get);
            // StudyTask parses the raw JSON itself and uses Urls and the local folder to work out
            // its file locations.
            return new StudyTask(result, Urls, _localDir);
        }

        public Model.StudyTask GetStudyInfo(string taskId)
        {
            return GetTask(taskId);
        }

        public Model.ProcessInfo GetProcessInfo(string processId)
        {
            var result = MakeRestCallWithLoginPrompt(Urls.ProcessById(processId), RequestType.Get);
            return Model.ProcessInfo.FromJson(result);
        }

        /// <summary>
        /// A WebException with no response gives NoResponse, and a 403 gives AuthenticationFailure;
        /// other HTTP errors fall through to the IsAuthenticated check. Exceptions other than
        /// WebException propagate.
        /// </summary>
        public ConnectionCode Authenticate(string user, string password)
        {
            try
            {
                var args = JObject.FromObject(new Model.Login() { UserName = user, Password = password });
                Connection.MakeRestCall(Urls.Login, RequestType.Post, args);
            }
            catch (WebException ex)
            {
                var response = (HttpWebResponse)ex.Response;
                if (response == null) return ConnectionCode.NoResponse;
                if (response.StatusCode == HttpStatusCode.Forbidden) return ConnectionCode.AuthenticationFailure;
            }

            // The final answer comes from Connection's stored state, not from the login response
            // body.
            return IsAuthenticated
                       ? ConnectionCode.Ok
                       : ConnectionCode.AuthenticationFailure;
        }

        public void ClaimAndDownloadAsync(string[] taskIds)
        {
            
        }

        /// <summary>
        /// Raises DownloadFileStarted before the transfer begins; any exception while starting it
        /// is logged and swallowed, so callers learn of failure only through the log or
        /// DownloadFileCompleted.
        /// </summary>
        public void DownloadStudyAsync(StudyTask studyTask)
        {
            try
            {
                if (DownloadFileStarted != null)
                {
                    DownloadFileStarted(this, new EventArgs());
                }
                DownloadFileAsync(new Uri(studyTask.Location.SourceUrl), studyTask.Location.DestinationZipFile);
            }
            catch (Exception e)
            {
                _logger.Error("Error downloading file async.", e);
            }

            return;
        }


        /// <summary>
        /// Blocking download of the scoring zip to the task's ScoreDataDownloadZipFile path.
        /// </summary>
        public void DownloadScoring(StudyTask studyTask)
        {
           DownloadFile(new Uri(studyTask.Location.ScoreSourceUrl), studyTask.Location.ScoreDataDownloadZipFile);
        }

        /// <summary>
        /// Reads the entire score zip into memory and posts it as one request; the completion
        /// handler captures studyTask so the confirmation step can find the patient.
        /// </summary>
        public void UploadAsync(StudyTask studyTask)
        {
            _logger.Info("UploadAsync");
            var client = Connection.CreateWebClientZip(RequestType.Post);
            client.UploadProgressChanged += OnUploadProgressChanged;
            string scoreDocumentId = null;
            UploadDataCompletedEventArgs completedArgs = null;
            client.UploadDataCompleted += (sender, e) =>
                                          {
                                              _logger.Info("Upload compleeted");
                                              // On error or cancellation, subscribers still
                                              // receive UploadCompleted, but no id is parsed and
                                              // no confirmation is sent.
                                              if (e.Error != null || e.Cancelled)
                                              {
                                                  _logger.Error("Upload did not complete.", e.Error);
                                                  if (UploadCompleted != null)
                                                  {
                                                      UploadCompleted(this, e);
                                                  }
                                                  return;
                                              }
                                              // The response body is UTF-8 JSON whose id field is
                                              // the new score document id.
                                              dynamic json = JObject.Parse(Encoding.UTF8.GetString(e.Result));
                                              scoreDocumentId = json.id;
                                              completedArgs = e;
                                              if (UploadCompleted != null)
                                              {
                                                  UploadCompleted(this, e);
                                              }
                                              // Runs after UploadCompleted subscribers have
                                              // returned and on the WebClient completion callback,
                                              // so an exception here is not caught by UploadAsync.
                                              ConfirmDocumentUpload(studyTask, scoreDocumentId);
                                          };
            if (UploadStarted != null)
            {
                UploadStarted(this, new EventArgs());
            }
            var bytes = File.ReadAllBytes(studyTask.Location.ScoreDataZipFile);
            UploadSize = bytes.Length;
            // Content-Length is set explicitly from the byte array, e.g. a 2,048-byte zip sends
            // "2048".
            client.Headers[HttpRequestHeader.ContentLength] = bytes.Length.ToString();
            client.UploadDataAsync(new Uri(Urls.Upload), bytes);
        }

        public void Claim(StudyTask studyTask)
        {
            // A PUT with no body on the task URL claims it for the authenticated user.
            Connection.MakeRestCall(Urls.TaskById(studyTask.Id), RequestType.Put);
        }

        /// <summary>
        /// Posts a submitByForm object whose cloudProvider and cloudInstance are both "local".
        /// </summary>
        public void MarkAsScored(StudyTask studyTask)
        {
            JObject data = JObject.FromObject(new
                                              {
                                                  submitByForm = new {cloudProvider="local",cloudInstance="local"}
                                              });
            Connection.MakeRestCall(Urls.TaskById(studyTask.Id), RequestType.Post, data);
        }

        /// <summary>
        /// Looks up the upload-scoring tasks for the study's patient and uses the first item's
        /// taskId; an empty items array makes the index throw.
        /// </summary>
        public void ConfirmDocumentUpload(StudyTask studyTask, string scoreDocumentId)
        {
            var result = Connection.MakeRestCall(Urls.UploadScoringTaskByPatientReference(studyTask.Patient.Reference),RequestType.Get);
            dynamic data = JObject.Parse(result);
            var parameterTaskId = data.items[0].taskId.ToString();
            data.items[0].key.ToString();

            var parameters = GetUploadStudyJsonParameters(scoreDocumentId);
            // Posts the score document id to that active task, linking the uploaded document to
            // it.
            Connection.MakeRestCall(Urls.ActiveTaskById(parameterTaskId),RequestType.Post, parameters);
        }


        public void DownloadFileAsync(Uri uri, string filePath)
        {
            // The WebClient comes from Connection so it carries the current authentication; its
            // events are routed through the handlers below.
            using (var client = Connection.CreateWebClient(RequestType.Get))
            {
                client.DownloadFileCompleted += OnDownloadFileCompleted;
                client.DownloadProgressChanged += OnDownloadProgressChanged;
                client.DownloadFileAsync(uri, filePath);
            }
        }

        public void DownloadFile(Uri uri, string filePath)
        {
            using (var client = Connection.CreateWebClient(RequestType.Get))
            {
                client.DownloadFileCompleted += OnDownloadFileCompleted;
                client.DownloadProgressChanged += OnDownloadProgressChanged;
                client.DownloadFile(uri, filePath);
            }
        }

        /// <summary>
        /// The shorthand member scoreDocumentId becomes a JSON property of the same name inside
        /// submitByForm, next to the two "ok" values.
        /// </summary>
        private static JObject GetUploadStudyJsonParameters(string scoreDocumentId)
        {
            JObject returnValue = JObject.FromObject(new
                                             {
                                                 submitByForm = new
                                                                {
                                                                    cloudProvider = "ok",
                                                                    cloudInstance = "ok",
                                                                    scoreDocumentId
                                                                }
                                             });
            return returnValue;
        }

        #region Events

        public event EventHandler DownloadFileStarted;
        public event EventHandler<AsyncCompletedEventArgs> DownloadFileCompleted;
        public event EventHandler<DownloadProgressChangedEventArgs> DownloadFileProgressChanged;
        public event EventHandler UploadStarted;
        public event EventHandler<AsyncCompletedEventArgs> UploadCompleted;
        public event EventHandler<UploadProgressChangedEventArgs> UploadProgressChanged;

        /// <summary>
        /// Logs bytes sent, then re-raises with this client as sender so subscribers never see the
        /// WebClient.
        /// </summary>
        private void OnUploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            _logger.DebugFormat("Upload progress changed  bytes sent : {0} ",e.BytesSent);
            if (UploadProgressChanged != null)
            {
                UploadProgressChanged(this, e);
            }
        }

        void OnUploadFileCompleted(object sender, UploadDataCompletedEventArgs e)
        {
            if (UploadCompleted != null)
            {
                UploadCompleted(this, e);
            }
        }

        /// <summary>
        /// Re-raises download progress with this client as sender.
        /// </summary>
        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (DownloadFileProgressChanged != null)
            {
                DownloadFileProgressChanged(this, e);
            }
        }

        /// <summary>
        /// Re-raises completion, including errors and cancellation in e, with this client as
        /// sender.
        /// </summary>
        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (DownloadFileCompleted != null)
            {
                DownloadFileCompleted(this, e);
            }
        }

        #endregion

        private void ClaimAndDownloadStudyFrom(string taskId)
        {
            StudyTask task = GetTask(taskId);
            DownloadStudyAsync(task);
        }

        /// <summary>
        /// Loops until a call succeeds. A 401 with a LoginRequired handler raises the event, and
        /// unless it is cancelled, authenticates with the returned credentials and retries. For
        /// example, GET task list gives 401, the handler supplies user and password, Authenticate
        /// posts them, and the GET is repeated. The result of Authenticate is not checked, so bad
        /// credentials lead to another 401 and another prompt. Any other failure, or a missing
        /// handler, rethrows the original exception.
        /// </summary>
        private string MakeRestCallWithLoginPrompt(string url, RequestType type, JObject args = null)
        {
            string result;

            while (true)
            {
                try
                {
                    result = Connection.MakeRestCall(url, type, args);
                    break;
                }
                catch (WebException webEx)
                {
                    var webResponse = webEx.Response as HttpWebResponse;
                    if (webResponse == null || webResponse.StatusCode != HttpStatusCode.Unauthorized ||
                        LoginRequired == null)
                    {
                        throw;
                    }
                    var loginArgs = new LoginRequiredEventArgs();
                    LoginRequired(this, loginArgs);
                    if (loginArgs.Cancel)
                    {
                        throw;
                    }
                    Authenticate(loginArgs.UserName, loginArgs.Password);
                }
            }

            return result;
        }

        #region Client Events

        /// <summary>
        /// Raised on a 401 from a prompted call; handlers fill in UserName and Password or set
        /// Cancel.
        /// </summary>
        public event EventHandler<LoginRequiredEventArgs> LoginRequired;

        #endregion
    }
}
