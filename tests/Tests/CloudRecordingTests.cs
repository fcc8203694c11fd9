/*
 * Runs the recording-server client end to end against an in-process server built from the test
 * certificate's PEM text. The first test drives the stop path of an online recording inside a
 * WinForms message loop, where a timer answers the upload question and closes the upload dialog.
 * It runs that path twice: once against the server, where the files upload, the local folder goes
 * and no restart is raised, and once against an unused port, where the folder stays and a restart
 * is raised. The second test writes two signals, uploads them twice, downloads them and compares
 * every sample. The third calls the private import wait with a stream that ends after Created and
 * expects false.
 */
extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Lorvitor.RecordingServerCore;
using Xunit;

namespace Tests
{
    // A recording written by the program's own writer is uploaded through the recording-server connection (GrpcImportClient:
    // import, chunk PUTs, completion with the files' hashes) to the recording server's stand-in, and comes back through
    // the connection's signal downloader (GrpcSignalClient) into a local folder, which the scan result of a
    // server recording loads with the same signals and samples. Stopping a cloud online recording asks, and uploads it, through
    // what the /online handler hands the application.
    public class CloudRecordingTests
    {
        // the application as the /online handler leaves it: what it sets is read back
        public class OnlineApplication : WorkspaceTests.ApplicationProxy
        {
            /// <summary>
            /// Keyed by the property name with its four-letter prefix removed, so a value written
            /// through set_X is what a later get_X returns.
            /// </summary>
            readonly Dictionary<string, object> _set = new Dictionary<string, object>();

            /// <summary>
            /// Handles every interface call made on the DispatchProxy: setters store their value,
            /// void methods do nothing, and getters return a stored value if one exists. Anything
            /// else goes to the base proxy.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args)
            {
                // Substring(4) drops "set_", so set_Title and get_Title share the key "Title". The
                // assignment expression also gives args[0] back as the call's result.
                if (method.Name.StartsWith("set_"))
                    return _set[method.Name.Substring(4)] = args[0];
                // Void calls stop here and never reach the base proxy, so commands the handler
                // sends to the application have no effect.
                if (method.ReturnType == typeof(void))
                    return null;
                // A getter whose property was never set falls through to the base proxy.
                return method.Name.StartsWith("get_") && _set.TryGetValue(method.Name.Substring(4), out var value) ? value : base.Invoke(method, args);
            }
        }

        /// <summary>
        /// CloudMode and DefaultStartSheet are static settings that the code under test can change.
        /// They are saved first and restored in the finally block, which also stops the server.
        /// </summary>
        [Fact]
        public void Stopping_a_cloud_online_recording_asks_whether_to_upload_it_and_closing_uploads_it_or_restarts_when_that_fails()
        {
            var dir = RecordingServerCertificate.Folder;
            // The server is given the certificate and key as PEM text, not as paths. The port it
            // listens on is read later from recordingServer.Port.
            var recordingServer = new server::RecordingServer.Server(File.ReadAllText(Path.Combine(dir, "cert.pem")), File.ReadAllText(Path.Combine(dir, "key.pem")));
            // the handler keeps its upload history there
            Directory.CreateDirectory(ComponentModelUtilities.LocalApplicationPath);
            // Mono: MessageBoxEx's icon comes from libWin32.so (stubs/Win32), looked for beside the shadow-copied Core.dll
            var core = typeof(Lorvitor.SystemUI.Dialogs.MessageBoxExForm).Assembly;
            SignalSheetViewsTests.Natives(core);
            // Saved as one tuple, so the finally block can restore both settings in a single
            // assignment.
            var (savedMode, savedSheet) = (Lorvitor.ComponentModel.Constants.Settings.CloudMode, Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet);
            // Gets the caption of each visible message box the timer answers, so the test can
            // check that exactly one question was shown.
            var asked = new List<string>();
            // A Forms timer ticks on the UI thread only while messages are pumped: by the modal
            // dialogs' own loops and by the DoEvents loop below. That is how it reaches forms that
            // StopRecording and Close open modally.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            // Counts ticks after the upload task has completed while Exit is still disabled. The
            // check is ++ended > 10, so the dialog is closed on the 11th such tick, about 1.1 s at
            // 100 ms.
            var ended = 0;
            timer.Tick += (s, e) =>
            {
                // the question: Yes; the upload dialog: Exit once the upload has ended (a second later when its end came before
                // the dialog had a window to be told on, which leaves Exit disabled)
                var question = System.Windows.Forms.Application.OpenForms.OfType<Lorvitor.SystemUI.Dialogs.MessageBoxExForm>().FirstOrDefault(f => f.Visible);
                // Setting DialogResult on a modal form closes it with that result, so the question
                // returns Yes to its caller.
                if (question != null) { asked.Add(question.Text); question.DialogResult = DialogResult.Yes; }
                var upload = System.Windows.Forms.Application.OpenForms.OfType<BraneRix.UI.Forms.Dialogs.LorvitorCloudUploadRecordingDialog>().FirstOrDefault(f => f.Visible);
                if (upload == null) return;
                // Single throws if the dialog holds no control of that name or several, which
                // fails the test from inside the tick.
                var exit = (Button)upload.Controls.Find("_exitButton", true).Single();
                // The private _uploadTask field is read by reflection to tell whether the upload
                // has finished, whatever state the button is in.
                var task = (Task)typeof(BraneRix.UI.Forms.Dialogs.LorvitorCloudUploadRecordingDialog).GetField("_uploadTask", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(upload);
                // The counter is reset after a forced close, so a later dialog starts again from
                // zero.
                if (exit.Enabled) exit.PerformClick();
                else if (task.IsCompleted && ++ended > 10) { ended = 0; upload.Close(); }
            };

            // an /online recording kept locally, running in the device handler's connector (its room without devices), stopped
            // and its workspace closed; gives the recording's local folder and whether a restart was asked for
            (string, bool) StopAndClose(int port)
            {
                // A fresh id on each call keeps the two runs' folders and server entries apart.
                var recordingId = "rec-" + Guid.NewGuid().ToString("N");
                // The last name of this folder is what the test later passes to UploadedRecordings
                // as the key.
                var local = Lorvitor.ComponentModel.Utilities.GetPublicCloudRecordingFolderPath(recordingId);
                // Writes 600 samples rising by 0.5, from 0 to 299.5, into the newly created
                // folder.
                LorvitorTasksTests.WriteSignal(Directory.CreateDirectory(local).FullName, SignalTypes.ThoraxBeltAC, "Thorax", 10, Enumerable.Range(0, 600).Select(i => 0.5 * i).ToArray());
                // This recording object is handed to the connector. It is closed before the
                // workspace is closed.
                var recording = LorvitorTasksTests.Load(local);
                using (new FormsContext())
                using (var form = new Form())
                {
                    // The proxy implements IApplication through OnlineApplication.Invoke, so
                    // whatever the /online handler sets on it can be read back later by the
                    // workspace.
                    var application = DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, OnlineApplication>();
                    // Activate's task is waited on through .Result. The link carries the server
                    // port, the recording id and a tenant, and the test stops here unless the
                    // result is Valid.
                    Assert.True(new Lorvitor.Dalbevik.CommandLineHandlers.OnlineRecordingCommandLineHandler.OnlineRecordingCommandLineHandler().Activate(application, null,
                        "/online", "dalbevik://http://localhost:" + port + "/online?recordingid=" + recordingId + "&tenantId=t1").Result.Valid);
                    var workspace = new BraneRix.UI.Core.CloudWorkspace(true, application) { AddToLibrary = false };
                    // The form is registered as the workspace's IWin32Window service.
                    workspace.AddService(typeof(IWin32Window), form);
                    var restarted = false;
                    workspace.Restart += (s, e) => restarted = true;
                    var room = BraneRix.Devices.OnlineRecordingUtilities.CreateRecordingRoom(new List<DeviceInformation>(), Guid.NewGuid(), "Bed 3");
                    var connector = new BraneRix.Devices.OnlineRecordingConnector(new BraneRix.Devices.OnlineRecordingConfig(), Lorvitor.DeviceFrameworkFW.DeviceFactory.GetRootDevices(room), recording, workspace);
                    // DeviceUIHandler is not public, so its type is looked up by name (true makes
                    // a miss throw) and created through its non-public constructor.
                    var handlerType = typeof(BraneRix.Devices.DevicesTaskWindowPlugin).Assembly.GetType("BraneRix.Devices.DeviceUIHandler", true);
                    var handler = (Lorvitor.ApplicationModel.IDeviceUIHandler)Activator.CreateInstance(handlerType, true);
                    // The connector goes straight into the private _onlineConnector field, so
                    // StopRecording acts on this recording and this workspace.
                    handlerType.GetField("_onlineConnector", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(handler, connector);
                    // The list is shared by both runs, so it is emptied here and only the
                    // questions raised by this StopRecording are counted.
                    asked.Clear();

                    // StopRecording must return true. While it runs, the timer answers Yes to the
                    // upload question.
                    Assert.True(handler.StopRecording(false, true, false));
                    // Exactly one question must have been shown, and its caption is this resource
                    // key text as it stands.
                    Assert.Equal(new[] { "InLabUploadRecordingMessageBoxCaption" }, asked);
                    // Once the question has been answered, the workspace no longer asks.
                    Assert.False(workspace.ShouldAskUserToUploadRecording);
                    recording.Close();

                    // Close gives back a task whose bool result is checked below. The upload
                    // happens while it runs.
                    var closing = workspace.Close();
                    // Pumps messages every 20 ms for up to 60 seconds so the upload dialog and the
                    // timer can run. A close still pending after that fails the next assertion.
                    for (var until = DateTime.Now.AddSeconds(60); !closing.IsCompleted && DateTime.Now < until; Thread.Sleep(20))
                        System.Windows.Forms.Application.DoEvents();
                    Assert.True(closing.IsCompleted && closing.Result);
                    return (local, restarted);
                }
            }

            try
            {
                // Started before the first run, so it is already ticking when the modal question
                // opens.
                timer.Start();
                var (uploaded, restarted) = StopAndClose(recordingServer.Port);
                // The server's files for this recording id must include one whose name starts with
                // "thorax".
                Assert.Contains(recordingServer.UploadedRecordings[Path.GetFileName(uploaded)].Keys, name => name.StartsWith("thorax"));
                // the local files removed after the upload
                Assert.False(Directory.Exists(uploaded));
                Assert.False(restarted);

                // Binding to port 0 lets the operating system pick a free port. Stopping the
                // listener straight away leaves nothing on it, so the second run's connection is
                // refused.
                var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                free.Start();
                var port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                // no server: the upload fails
                var (kept, restartedAfterFailure) = StopAndClose(port);
                Assert.True(Directory.Exists(kept));
                Assert.True(restartedAfterFailure);
                // The kept folder is deleted by hand, because a failed upload leaves it in place.
                Directory.Delete(kept, true);
            }
            finally
            {
                timer.Dispose();
                (Lorvitor.ComponentModel.Constants.Settings.CloudMode, Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet) = (savedMode, savedSheet);
                recordingServer.StopAsync().Wait();
            }
        }

        [Fact]
        public async Task A_written_recording_uploaded_to_the_server_is_downloaded_with_the_same_signals_and_samples()
        {
            var dir = RecordingServerCertificate.Folder;
            var recordingServer = new server::RecordingServer.Server(File.ReadAllText(Path.Combine(dir, "cert.pem")), File.ReadAllText(Path.Combine(dir, "key.pem")));
            // Separate temporary folders for the written and the downloaded copy, each named with
            // a fresh GUID.
            var written = Path.Combine(Path.GetTempPath(), "cloud-up-" + Guid.NewGuid().ToString("N"));
            var local = Path.Combine(Path.GetTempPath(), "cloud-down-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(written);
            try
            {
                // several upload chunks
                var samples = Enumerable.Range(0, 40000).Select(i => (double)(i % 3000)).ToArray();
                // Each pass writes one signal of 40000 samples cycling 0 to 2999, under a
                // different label, into the same folder.
                foreach (var (type, label) in new[] { (SignalTypes.ThoraxBeltAC, "Thorax"), (SignalTypes.AbdomenBeltAC, "Abdomen") })
                {
                    // With Int16 format and a scale of 1, the values 0 to 2999 fit and read back
                    // unchanged. HASH is the same string as the recording id given to the
                    // connection.
                    var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = 10, Format = DataFormat.Int16, Scale = 1, HASH = "rec-c1" };
                    var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(written, template, true, false);
                    signal.CreateSession(new DateTime(2024, 3, 1, 22, 0, 0));
                    Assert.True(signal.ActiveSession.Write(samples));
                    // The session is closed and the signal disposed before the upload reads the
                    // folder.
                    signal.ActiveSession.Close();
                    signal.Dispose();
                }
                var connection = new RecordingServerConnection("localhost:" + recordingServer.Port, "rec-c1", "sc-1");
                // The access token is fetched before any upload call is made.
                await connection.UpdateAccessTokenAsync();

                // The second argument is passed as null in both uploads.
                Assert.True(await connection.UploadRecordingAsync(written, null));
                // the same import again: already there
                Assert.True(await connection.UploadRecordingAsync(written, null));

                // The downloader targets the empty local folder. Download starts the transfer, and
                // SignalDownloadTask completes with true when it is done.
                var downloader = await connection.GetDownloader(local);
                downloader.Download();
                Assert.True(await downloader.SignalDownloadTask);

                // Two .ndf files are expected, one for each written signal.
                Assert.Equal(2, Directory.GetFiles(local, "*.ndf").Length);
                var scan = new RecordingServerInLabScanResult(connection, local);
                var manager = new Lorvitor.DataManagement.LoadManager(scan, null, new LorvitorFileFormat(), null, false);
                await manager.Load(System.Threading.CancellationToken.None);
                var signals = manager.Recording.Signals;
                // Labels are sorted before comparing, so the order in which signals load does not
                // matter.
                Assert.Equal(new[] { "Abdomen", "Thorax" }, signals.Select(s => s.Info.Label).OrderBy(l => l));
                // Each signal must hold a single session whose samples equal the written array
                // exactly.
                foreach (var s in signals) Assert.Equal(samples, s.Sessions.Items.Single().ReadSamples(0, samples.Length, ReadOptions.None));
                foreach (var s in signals.OfType<IDisposable>()) s.Dispose();
            }
            finally
            {
                await recordingServer.StopAsync();
            }
        }

        // a server's import stream that says Created and then ends
        class EndingImportStream : Grpc.Core.IAsyncStreamReader<Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import.CreateImportResponse>
        {
            int _read;
            public Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import.CreateImportResponse Current { get; } = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import.CreateImportResponse
                { Status = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import.CreateImportResponse.Types.ImportStatus.Created };
            /// <summary>
            /// Gives true on the first call (0 == 0) and false from the second on (1 != 0), so
            /// exactly one Created status is read before the stream ends.
            /// </summary>
            public Task<bool> MoveNext(CancellationToken cancellationToken) => Task.FromResult(_read++ == 0);
        }

        [Fact]
        public void An_import_whose_status_stream_ends_without_a_final_status_is_reported_as_failed()
        {
            // The private static method is found by name. Its parameters are the status stream and
            // a timeout.
            var wait = typeof(Lorvitor.RecordingServerGrpc.GrpcImportClient).GetMethod("WaitForImportCompletion", BindingFlags.NonPublic | BindingFlags.Static);
            // Task.Run with a Task-returning lambda unwraps to a Task<bool>. The 5-minute timeout
            // is far past the 20-second wait below, so the method must end on the stream's end and
            // not on its timeout.
            var waiting = Task.Run(() => (Task<bool>)wait.Invoke(null, new object[] { new EndingImportStream(), TimeSpan.FromMinutes(5) }));
            Assert.True(waiting.Wait(TimeSpan.FromSeconds(20)));
            Assert.False(waiting.Result);
        }
    }
}
