using System;
using System.ComponentModel;
using System.Net;
using Lorvitor.CloudConnector.Drarovel.Model;

namespace Lorvitor.CloudConnector.Drarovel
{
    /// <summary>
    /// Client to interact with the Drarovel API.
    /// </summary>
    public interface IDrarovelClient
    {
        /// <summary>
        /// Fired when the server responds with <see cref="HttpStatusCode.Unauthorized"/>.
        /// </summary>
        event EventHandler<LoginRequiredEventArgs> LoginRequired;

        /// <summary>
        /// Download File progress, and progress completion.
        /// </summary>
        event EventHandler DownloadFileStarted;
        /// <summary>
        /// Raised when a download ends, including by error or cancellation, which
        /// AsyncCompletedEventArgs reports.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs> DownloadFileCompleted;
        /// <summary>
        /// Reports bytes received and percentage through the standard WebClient progress arguments.
        /// </summary>
        event EventHandler<DownloadProgressChangedEventArgs> DownloadFileProgressChanged;

        /// <summary>
        /// Upload File progress, and progress completion.
        /// </summary>
        event EventHandler UploadStarted;
        /// <summary>
        /// Raised when an upload ends; check Error and Cancelled on the arguments before treating
        /// it as success.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs> UploadCompleted;
        /// <summary>
        /// Reports bytes sent against UploadSize, the size of the ZIP being uploaded.
        /// </summary>
        event EventHandler<UploadProgressChangedEventArgs> UploadProgressChanged;

        /// <summary>
        /// URLs of for the API.
        /// </summary>
        Urls Urls { get; }

        /// <summary>
        /// Underlying connection.
        /// </summary>
        Connection Connection { get; }

        /// <summary>
        /// Information about the client.
        /// </summary>
        ClientInfo Info { get; }

        /// <summary>
        /// If an authentication API calls has succeeded.
        /// </summary>
        bool IsAuthenticated { get; }

        /// <summary>
        /// Size of the file to upload. (ZIP)
        /// </summary>
        long UploadSize { get; }

        /// <summary>
        /// Maps a task identifier to the identifier of its document.
        /// </summary>
        string GetDocumentIdFrom(string taskId);

        /// <summary>
        /// List available Tasks.
        /// </summary>
        StudyTaskListItem[] ListTasks();
        /// <summary>
        /// Lists only the tasks that take a score and an interpretation, unlike ListTasks.
        /// </summary>
        StudyTaskListItem[] ListScoreAndInterpretationTasks();

        /// <summary>
        /// Task information.
        /// </summary>
        /// <param name="taskId">Task identifier.</param>
        StudyTask GetTask(string taskId);

        /// <summary>
        /// Study information.
        /// </summary>
        /// <param name="taskId">Task identifier.</param>
        StudyTask GetStudyInfo(string taskId);

        /// <summary>
        /// Process Information
        /// </summary>
        /// <param name="processId">Process identifier.</param>
        ProcessInfo GetProcessInfo(string processId);

        /// <summary>
        /// Authenticate user against Drarovel.
        /// </summary>
        /// <param name="user">Username</param>
        /// <param name="password">Password</param>
        ConnectionCode Authenticate(string user, string password);

        /// <summary>
        /// Download a batch of study.
        /// </summary>
        void ClaimAndDownloadAsync(string[] taskIds);

        /// <summary>
        /// Download a study.
        /// </summary>
        void DownloadStudyAsync(StudyTask study);

        /// <summary>
        /// Unlike the other download methods, this call has no Async suffix and returns no result.
        /// </summary>
        void DownloadScoring(StudyTask study);

        /// <summary>
        /// Upload score and/or interpretation for a study.
        /// </summary>
        void UploadAsync(StudyTask study);

        /// <summary>
        /// Claim a task.
        /// </summary>
        /// <param name="study">Task to claim/reserve.</param>
        void Claim(StudyTask study);

        /// <summary>
        /// Mark Study as Scored.
        /// </summary>
        void MarkAsScored(StudyTask study);
    }
}
