/*
 * Recognises launches whose first argument is "/online" and whose second argument starts with
 * "dalbevik:", and prepares the application for an online recording session. Activation parses the
 * second argument, sets cloud mode, purges expired in-lab recordings, builds a server connection
 * and an adapter, and starts the adapter's token refresh. If a local folder for the recording
 * exists, the recording is queued as an in-lab scan; otherwise an online start page is selected.
 * The application then receives callbacks for deleting local files, uploading before exit and
 * asking whether to upload. The upload callback reads _connection and _recordingId when it runs,
 * and the same activation assigns both.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Mode;
using Lorvitor.PriraRa;
using Lorvitor.RecordingServerCore;
using Lorvitor.RecordingServerCore.Oidc;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using IWin32Window = System.Windows.Forms.IWin32Window;
using Constants = Lorvitor.ComponentModel.Constants;
using Utilities = Lorvitor.ComponentModel.Utilities;

namespace Lorvitor.Dalbevik.CommandLineHandlers.OnlineRecordingCommandLineHandler
{
    /// <summary>
    /// Handles a launch with "/online" followed by a "dalbevik:" link, switching the app into cloud
    /// mode and wiring the upload-on-close callbacks into the application.
    /// </summary>
    public class OnlineRecordingCommandLineHandler : ICommandLineHandler
    {
        /// <summary>
        /// Assigned at the end of _HandleValidArgument and read by the delegate built in
        /// UploadRecording.
        /// </summary>
        private RecordingServerConnection _connection;
        private string _recordingId;
        private const string ArgumentPrefix = "dalbevik:";

        public CommandlineActivation Activation => CommandlineActivation.Application;

        /// <summary>
        /// Example: ["/online", "dalbevik:..."] returns true, while ["/online"] or ["/offline",
        /// "dalbevik:..."] returns false; both comparisons are case-sensitive.
        /// </summary>
        public bool CanHandle(string[] args)
        {
            if (args == null || args.Length == 0) return false;
            if (args[0] != "/online") return false;
            var arg = args.Length > 1 ? args[1] : null;
            return arg != null && arg.StartsWith(ArgumentPrefix);
        }

        public CommandDescription Description => null;
        
        public bool ContinueOnFailedActivation => false;

        /// <summary>
        /// Reads args[1] without checks, relying on CanHandle; a parsed result goes to
        /// _HandleValidArgument, and an exception's message becomes a failed Validation.
        /// </summary>
        public async Task<Validation> Activate(object state, CommandActivationInfo info, params string[] args)
        {
            return await ArgumentParseResult.Parse(args[1]).Match(
                async res => await _HandleValidArgument(res, state),
                _HandleInvalidArgument
            );
        }

        private Task<Validation> _HandleValidArgument(ArgumentParseResult res, object state)
        {
            // launch in cloud mode
            Constants.Settings.CloudMode = CloudMode.OnlineMode;

            // Runs synchronously on the activating thread and may delete folders before any
            // connection is made.
            RemoveExpiredInLabRecordings();

            // A missing scoring id falls back to a fixed literal, and that value goes to both the
            // connection and the adapter.
            var scoringId = res.ScoringId ?? "manual-scoring";
            var connection = new RecordingServerConnection(res.Host, res.RecordingId, scoringId);

            // Created cold so the adapter receives the unwrapped task before the refresh begins;
            // Unwrap completes when the inner UpdateAccessTokenAsync task does.
            var refreshTokenTask = new Task<Task>(connection.UpdateAccessTokenAsync);

            var onlineRecordingAdapter =
                new LorvitorCloudOnlineRecordingAdapter(connection, res.RecordingId, scoringId, refreshTokenTask.Unwrap());

            // The adapter's task completes when the token refresh finishes, and a failed sign-in faults it
            // (the adapter then logs each failed fetch) instead of being thrown on a pool thread.
            refreshTokenTask.Start();

            // An existing local folder means the recording continues as an in-lab scan; otherwise
            // scan stays null and SetPending receives null.
            var cloudPath = GetCloudPathForRecordingIdIfExists(res.RecordingId);

            LorvitorScanResult scan = null;
            if (cloudPath != null) scan = new RecordingServerInLabScanResult(connection, cloudPath);
            else Constants.Settings.DefaultStartSheet = "BraneRix.OnlineStartPage";

            // When state is not an IApplication, none of the callbacks are wired, but activation
            // still reports success.
            if (state is IApplication app)
            {
                app.SetPending(scan);
                app.ExitOnRecordingClose = true;
                app.DeleteLocalRecordingFiles = RemoveFiles(res.RecordingId);
                app.UploadBeforeExitMethod = UploadRecording(onlineRecordingAdapter);
                app.AskUserToUploadRecording = AskUserToUploadRecording(connection);
                app.OnlineRecordingAdapter = onlineRecordingAdapter;
            }

            _connection = connection;
            _recordingId = res.RecordingId;
            
            // Every parsed argument ends here with success; the work above is synchronous.
            return Task.FromResult(Validation.Success);
        }

        private static Task<Validation> _HandleInvalidArgument(Exception ex)
        {
            return Validation.Failure(ex.Message).AsTask();
        }

        /// <summary>
        /// Empties the folder before deleting it, because Directory.Delete without recursion throws
        /// on a non-empty folder; a folder that no longer exists at call time makes the delegate do
        /// nothing.
        /// </summary>
        private static Action RemoveFiles(string recordingId)
        {
            return () =>
            {
                var cloudPath = GetCloudPathForRecordingIdIfExists(recordingId);
                if (cloudPath == null) return;
                var directory = new DirectoryInfo(cloudPath);
                foreach (var file in directory.GetFiles())
                {
                    file.Delete();
                    _logger.Info("Deleted " + file.FullName);
                }

                foreach (var subDirectory in directory.GetDirectories())
                {
                    subDirectory.Delete(true);
                    _logger.Info($"Deleted sub directory {subDirectory}");
                }
                Directory.Delete(cloudPath);
                _logger.Info("Deleted directory " + cloudPath);
            };
        }

        /// <summary>
        /// Returns true to let the caller go on, and false for Cancel at either prompt or any other
        /// dialog result.
        /// </summary>
        private static Func<IWorkspace, bool> AskUserToUploadRecording(RecordingServerConnection connection)
        {
            return (IWorkspace workspace) =>
            {
                // A null Recording makes the lifted comparison false, so the user is still asked;
                // a zero-length recording clears this callback and proceeds without asking.
                if (workspace.Recording?.Duration == TimeSpan.Zero)
                {
                    workspace.Application.AskUserToUploadRecording = null;
                    return true;
                }
                var owner =
                    workspace.GetService(typeof(IWin32Window) as Type) as IWin32Window as Form;

                var result = MessageBoxEx.Show(owner,
                    string.Format(Strings.InLabFinishAndUploadRecordingMessageBoxText, connection.ServerPath),
                    Strings.InLabUploadRecordingMessageBoxCaption,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);

                // Yes keeps the upload callback and clears only this prompt. No, once confirmed,
                // clears all three callbacks so nothing is uploaded or deleted, and logs the
                // recording as LocalOnly. Cancel leaves every callback in place.
                switch (result)
                {
                    case DialogResult.Yes:
                        workspace.Application.AskUserToUploadRecording = null;
                        return true;
                    case DialogResult.Cancel:
                        return false;
                    case DialogResult.No:
                        var confirmDialogResult =
                            MessageBoxEx.Show(owner,
                                string.Format(Strings.InLabConfirmStopAndStoreRecordingMessageBoxText,
                                    connection.ServerPath),
                                Strings.InLabUploadRecordingMessageBoxCaption,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question);

                        if (confirmDialogResult == DialogResult.Cancel) return false;

                        // Fire-and-forget: the returned task and any exception it raises are not
                        // observed.
                        Task.Run(() => connection.NotifyOnlineRecordingModeChanged(OnlineRecordingMode.Server, String.Empty));
                        workspace.Application.AskUserToUploadRecording = null;
                        workspace.Application.UploadBeforeExitMethod = null;
                        workspace.Application.DeleteLocalRecordingFiles = null;

                        LogInLabRecordingInDatabase(workspace.Recording, RecordingState.LocalOnly);
                        return true;
                    default:
                        return false;
                }
            };
        }

        /// <summary>
        /// Chooses the upload delegate. If the server reports the recording as already uploaded,
        /// the delegate reports success without sending anything; if the check throws, the error is
        /// logged and the real upload is used.
        /// </summary>
        private static async Task<Func<string, IProgress<double>, Task<bool>>> GetUploadFunction(string recordingId, RecordingServerConnection connection)
        {
            // Check if the recording has already been uploaded. If so, return a function that always returns true
            try
            {
                if (await connection.HasRecordingBeenUploadedAsync(recordingId))
                {
                    return (_, __) => Task.FromResult(true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception caught when checking if recording has been uploaded", ex);
            }

            return connection.UploadRecordingAsync;
        }

        private Func<IWin32Window, Task<bool>> UploadRecording(IOnlineRecordingAdapter adapter)
        {
            // Steps: resolve the local folder (null if it is gone), take the medical record id
            // from the adapter, choose the upload delegate, show the modal dialog, notify the
            // server only on success, then return the dialog's flag.
            return async (window) =>
            {
                var localFolderPath = GetCloudPathForRecordingIdIfExists(_recordingId);
                var medicalRecord = adapter.SubjectInfo?.ID ?? String.Empty;
                var uploadFunction = await GetUploadFunction(_recordingId, _connection);

                using var uploadDialog =
                    new BraneRix.UI.Forms.Dialogs.LorvitorCloudUploadRecordingDialog(new Lorvitor.ComponentModel.Cloud.UploadRecordingArgs(medicalRecord, _connection.TargetPath, localFolderPath,
                        uploadFunction));

                uploadDialog.StartPosition = FormStartPosition.CenterParent;
                // Blocks until the dialog closes; using disposes the dialog when the delegate
                // returns.
                uploadDialog.ShowDialog(window);

                if (uploadDialog.UploadSuccessful)
                {
                    // Awaited, so an exception here reaches whoever invoked the upload delegate.
                    await _connection.NotifyOnlineRecordingClosed();
                }


                return uploadDialog.UploadSuccessful;
            };
        }

        /// <summary>
        /// Returns null when the folder is absent, and callers treat that as no local copy.
        /// </summary>
        private static string GetCloudPathForRecordingIdIfExists(string recordingId)
        {
            var cloudPath = Utilities.GetPublicCloudRecordingFolderPath(recordingId);
            return Directory.Exists(cloudPath) ? cloudPath : null;
        }

        /// <summary>
        /// For each expired in-lab entry with no upload attempt, deletes its folder if present,
        /// marks it Deleted and passes it back to Add.
        /// </summary>
        private static void RemoveExpiredInLabRecordings()
        {
            using var manager = new UploadEntryManager();
            manager.Load();

            foreach (var uploadEntry in manager.GetExpiredInLabRecordingsWithoutUploadAttempt())
            {
                _logger.Debug($"Removing expired in-lab recording (path: {uploadEntry.RecordingPath})");
                if (Directory.Exists(uploadEntry.RecordingPath))
                {
                    Directory.Delete(uploadEntry.RecordingPath, true);
                }

                uploadEntry.Deleted = true;
                manager.Add(uploadEntry);
            }
        }

        /// <summary>
        /// Missing recording info leaves the matching fields null; CompletedTimestamp is
        /// DateTime.MinValue unless the state is UploadComplete, so the LocalOnly call above stores
        /// MinValue.
        /// </summary>
        private static void LogInLabRecordingInDatabase(IRecording recording, RecordingState state)
        {
            var entry = new UploadEntry()
            {
                RecordingId = recording.Info?.RecID,
                RecordingPath = recording.Info?.Storage?.FullPath,
                DeviceSerialNumber = recording.Info?.DeviceInfo?.Serial,
                RecordingState = state,
                CreatedTimestamp = DateTime.UtcNow,
                CompletedTimestamp = state == RecordingState.UploadComplete ? DateTime.UtcNow : DateTime.MinValue,
                Deleted = false,
                IsInLab = true
            };

            using var manager = new UploadEntryManager();
            manager.Load();
            manager.Add(entry);
        }

        /// <summary>
        /// Shared by the static helpers and by the delegates they return.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(OnlineRecordingCommandLineHandler));
    }
}
