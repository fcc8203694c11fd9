/*
 * Wraps a recording held on a remote recording server so it can be opened like a local scan. The
 * constructor starts SetupTask on the thread pool. SetupTask refreshes the access token, starts
 * the device event stream, gets a signal downloader for the storage folder and starts it, then
 * reports its outcome through IsSetupComplete. FileDownloadTask runs after it, waits for the
 * downloader, registers the folder's .ndf files through Init, and reports through IsDataReady.
 * LoadRecording later builds the cloud-backed recording and fills its info from server calls,
 * logging and skipping any that fail.
 */
using Grpc.Core;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.PriraRa;
using Lorvitor.Cloud.RecordingServerGrpc;
using System;
using System.IO;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel.DeviceEventCounters;
using Version = System.Version;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvitor.RecordingServerCore
{
    public class RecordingServerScanResult : LorvitorScanResult, ICloudConnectedScanResult
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RecordingServerScanResult));
        private readonly RecordingServerConnection _connection;
        private readonly string _recordingPath;

        // Task that gets the user to log in to get the access token and
        // requests the signals to be loaded  from the clinical server.
        // This task returns true once it has successfully loaded
        // the signals and erred if it could not load the signals. 
        // Since this is a function that requires user interation
        // it is necessary to indicate when something happens.
        private readonly TaskCompletionSource<bool> _setupTaskCompletionSource;

        // The task that returns that all files are downloaded 
        // and ready to be accessed.
        private readonly TaskCompletionSource<bool> _fileDownloadTaskCompletionSource;
        /// <summary>
        /// Fixed at construction and passed to both the scorings object and the scoring reader, so
        /// both use the same key.
        /// </summary>
        private readonly ScoringKey _scoringKey;
        /// <summary>
        /// Created once; CreateDataWrapper hands out this same instance, and PopulateNotes reads
        /// notes through it.
        /// </summary>
        private readonly LorvitorCloudRecordingDataWrapper _wrapper;

        /// <summary>
        /// Stays null until SetupTask reaches GetDownloader. SignalDownloadProgress and
        /// SignalDownloadTask dereference it, so await IsSetupComplete and check for true before
        /// reading them.
        /// </summary>
        private RecordingServerSignalDownloader _signalDownloader;
        
        /// <summary>
        /// Returns at once and leaves the server work in the background. Every field is assigned
        /// before Task.Run because SetupTask reads them.
        /// </summary>
        public RecordingServerScanResult(RecordingServerConnection connection, string recordingPath)
        {
            StoragePath = recordingPath;
            VideoDownloadStatus = VideoDownloadStatus.None;
            _scoringKey = RecordingServerScoringKey.ScoringKey;
            _connection = connection;
            _recordingPath = recordingPath;
            _setupTaskCompletionSource = new TaskCompletionSource<bool>();
            _fileDownloadTaskCompletionSource = new TaskCompletionSource<bool>();
            _wrapper = new LorvitorCloudRecordingDataWrapper(_connection);
            var runTask = Task.Run(SetupTask);
            // FileDownloadTask runs whether setup succeeded or not. SetupTask catches every
            // exception, so runTask completes normally, and FileDownloadTask checks the setup
            // result itself. Results are seen only through the two completion sources.
            runTask.ContinueWith(_ => FileDownloadTask());
        }

        private async Task SetupTask()
        {
            try
            {
                // Make sure that if the access token (that the device requires to
                // stream inputs) is about to expire before it actually does.
                await _connection.UpdateAccessTokenAsync();

                // Make sure that the device can send inputs. This has to be
                // started *after* the access token has been uplodaed, otherwise
                // there will not be a valid access token there and the stream
                // will just keep retrying to get an access token until it succeeds.
                await _connection.InitializeDeviceEventStream();

                // Requests the signals from the server.
                _signalDownloader = await _connection.GetDownloader(StoragePath);
                // Subscribed before Download() so any status change raised once the download
                // starts reaches VideoDownloadStatus.
                _signalDownloader.VideoDownloadStatusChanged += SignalDownloaderOnVideoDownloadStatusChanged;
                _signalDownloader.Download();

                // Mark the setup task as complete.
                _setupTaskCompletionSource.SetResult(true);
            }
            catch (Exception e)
            {
                Logger.Error($"Error setting up signal download", e);
                // Failure is reported as false rather than as an exception, so awaiting
                // IsSetupComplete never throws. FileDownloadTask then takes its failure branch.
                _setupTaskCompletionSource.SetResult(false);
            }
        }

        private async Task FileDownloadTask()
        {
            try
            {
                // SetupTask sets its result on both paths before finishing, and this method runs
                // as its continuation. So IsCompleted holds here, and reading Result does not
                // block.
                if (
                    _setupTaskCompletionSource.Task.IsCompleted &&
                    _setupTaskCompletionSource.Task.Result
                )
                {
                    // Wait until the signals have been loaded.
                    if (!await _signalDownloader.SignalDownloadTask)
                    {
                        // The downloader itself reported false. IsDataReady gets false, and Init
                        // is never called.
                        Logger.Error($"Failed to download data from recording server");
                        _fileDownloadTaskCompletionSource.SetResult(false);
                        return;
                    }

                    // Storage is opened over the same folder the downloader filled; the second
                    // argument is passed as null.
                    var recordingStorage = new RecordingStorage(_recordingPath, null);
                    // Lists only the folder's top level, in no guaranteed order. If no .ndf files
                    // exist, Files ends up empty and OnLoadSignals adds nothing.
                    string[] fullList = Directory.GetFiles(_recordingPath, "*.ndf");

                    //Init with reference links
                    Init(fullList, recordingStorage);

                    _fileDownloadTaskCompletionSource.SetResult(true);
                }
                else
                {
                    // Setup failed cannot continue.
                    Logger.Error($"Failed to complete setup task");
                    _fileDownloadTaskCompletionSource?.SetResult(false);
                }
                
            }
            catch (IOException e)
            {
                // An IOException gets its own message so local file conflicts can be told apart in
                // the log from other server failures.
                Logger.Error(@"Local file system error when getting data from Recording Server. Recording already open.",e);
                _fileDownloadTaskCompletionSource?.SetResult(false);
            } 
            catch (Exception e)
            {
                Logger.Error(@"Error getting data from Recording Server",e);
                _fileDownloadTaskCompletionSource?.SetResult(false);
            }
        }

        /// <summary>
        /// Runs on whatever thread the downloader raises the event from, and just mirrors the
        /// latest status.
        /// </summary>
        private void SignalDownloaderOnVideoDownloadStatusChanged(object sender, VideoDownloadEventArgs e)
        {
            VideoDownloadStatus = e.Status;
        }

        public VideoDownloadStatus VideoDownloadStatus { get; private set; }

        /// <summary>
        /// Task that returns when the signals have been loaded
        /// (and files are therefore available for accessing).
        /// </summary>
        public Task<bool> IsDataReady => _fileDownloadTaskCompletionSource.Task;

        /// <summary>
        /// Task that returns if the setup to be able to access/get
        /// signal data has been completed.
        /// </summary>
        public Task<bool> IsSetupComplete => _setupTaskCompletionSource.Task;

        /// <summary>
        /// Data comes through the cloud wrapper, not the native on-disk format, and lives in a
        /// folder instead of one file.
        /// </summary>
        public override bool IsNativeFormat => false;

        public override bool IsFolderBased => true;

        public override Version Version => new Version(1, 0, 0);

        public override bool HasALocalDatabase => false;

        public override string StoragePath { get; }
        /// <summary>
        /// Returns early if signals are already present, so a repeated load doesn't add duplicates.
        /// Each file is parsed separately. A file that throws is logged and skipped, and a null
        /// result is ignored. Example: with three files where the second throws, two signals are
        /// added.
        /// </summary>
        protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
        {
            if (signals.Count > 0)
            {
                return;
            }
            if (Files.Length == 0)
            {
                return;
            }
            foreach (var file in Files)
            {
                try
                {
                    var signal = LorvitorCloudRecordingUtilities.ParseSignalFromFile(file);
                    if (signal != null)
                    {
                        signals.Add(signal);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Error loading signals", e);
                }
            }

        }

        /// <summary>
        /// On any failure this returns a placeholder SubjectInfo whose FirstName is "Empty !", so
        /// callers always get an object, never null.
        /// </summary>
        protected override async Task<SubjectInfo> OnLoadSubjectInfo()
        {
            try
            {
                return await _connection.GetPatientInfoAsync();
             }
            catch (Exception e)
            {
                Logger.Error("Exception caught when loading subject info", e);
            }

            return new SubjectInfo { FirstName = "Empty !" };
        }

        protected override async Task OnLoadMarkers(TemporaryScorings scorings, ISignals signals,
            CancellationToken cancellationToken)
        {
            // Sticky notes come from the scorings' source, so markers and notes loaded here share
            // that collection.
            var reader = new RecordingServerScoringReader(_connection, _scoringKey, scorings.Source.StickyNotes, false);
            await scorings.Load(reader, cancellationToken);
        }

        /// <summary>
        /// Nothing happens if the connection has no pending counters. They are applied only when
        /// deviceEvents is a LorvitorCloudDeviceEvents, which LoadRecording supplies.
        /// </summary>
        protected override void OnLoadDeviceEvents(ref IDeviceEvents deviceEvents)
        {
            var counters = _connection.GetPendingDeviceEvents();
            if (counters == null) return;
            if (deviceEvents is LorvitorCloudDeviceEvents deviceEvents_wrapper)
            {
                deviceEvents_wrapper.Load(counters);
            }
        }

        /// <summary>
        /// This override supplies nothing; LoadRecording fills _recordingInfo through the Populate
        /// methods instead.
        /// </summary>
        protected override RecordingInfo OnLoadRecordingInfo(IRecordingStorage storage)
        {
            return null;
        }

        /// <summary>
        /// Runs in this order: device info and recording type, then signals, markers and events
        /// through LoadData, then notes. PopulateNotes writes into _recordingInfo.SubjectInfo, so
        /// that object must exist by the time it runs. Otherwise the error is caught and logged
        /// there.
        /// </summary>
        public override async Task<IRecording> LoadRecording(LoadOptions options, CancellationToken cancellationToken)
        {
            IDeviceEvents deviceEvents = new LorvitorCloudDeviceEvents();
            ISignals signals = new Signals();
            var stickyNotes = new LorvitorCloudStickyNotes();
            // The same deviceEvents instance goes to the scorings and to LoadData, so events
            // loaded in OnLoadDeviceEvents are the ones the scorings see.
            IScorings scorings = new LorvitorCloudScorings(_connection, _scoringKey, deviceEvents, stickyNotes);
            TemporaryScorings scoringsTemp = new TemporaryScorings(scorings);
            IMediaChannels mediaChannels = new MediaChannels();
            await PopulateRecordingInfo();
            await LoadData(options, signals, scoringsTemp, mediaChannels, deviceEvents, cancellationToken);
            await PopulateNotes();

            LorvitorCloudRecording recording = new LorvitorCloudRecording(_recordingInfo, signals, scorings, Files,
                mediaChannels, _connection, _signalDownloader);

            if (_signalDownloader != null)
            {
                // Once the recording takes over the downloader, this scan result stops tracking
                // it. VideoDownloadStatus keeps the last value it saw.
                _signalDownloader.VideoDownloadStatusChanged -= SignalDownloaderOnVideoDownloadStatusChanged;
            }

            return recording;
        }

        public IRecordingDataWrapper CreateDataWrapper()
        {
            return _wrapper;
        }

        public IProgress<double> SignalDownloadProgress => _signalDownloader.Progress;
        public Task<bool> SignalDownloadTask => _signalDownloader.SignalDownloadTask;

        /// <summary>
        /// Each step catches its own errors, so a failed device lookup still lets the recording
        /// type be fetched.
        /// </summary>
        private async Task PopulateRecordingInfo()
        {
            await PopulateDeviceInformation();
            await PopulateConfiguredRecordingType();
        }

        private async Task PopulateNotes()
        {
            try
            {
                // Notes are applied in the order returned. A later note of the same category
                // overwrites an earlier one; with two Technician notes, the second wins. Unknown
                // categories are ignored.
                var notes = await _wrapper.GetRecordingNotes();
                foreach (var note in notes)
                {
                    switch (note.Category)
                    {
                        case RecordingNoteCategory.Patient:
                            _recordingInfo.SubjectInfo.Notes = note.Data;
                            break;
                        case RecordingNoteCategory.Technician:
                            _recordingInfo.TechnicianInfo = new TechnicianInfo
                                { FullName = note.CreatorName, Notes = note.Data };
                            break;
                        case RecordingNoteCategory.Interpretation:
                            _recordingInfo.InterpretationNotes = note.Data;
                            break;
                        case RecordingNoteCategory.Unknown:
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("Failed to populate recording notes", e);
            }
        }

        private async Task PopulateDeviceInformation()
        {
            try
            {
                var deviceInformationRecords = await _connection.GetDeviceInformation();
                foreach (var deviceInfo in deviceInformationRecords)
                {
                    // A server record is added only when no existing device's Id Contains its Id,
                    // which keeps repeated loads from listing the same device twice.
                    if (!_recordingInfo.Devices.Any(x => x.Id.Contains(deviceInfo.Id)))
                    {
                        _recordingInfo.AddDevice(deviceInfo);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("Failed to populate device information", e);
            }
        }

        private async Task PopulateConfiguredRecordingType()
        {
            try
            {
                // On failure the previous RecordingType is left unchanged and only logged.
                _recordingInfo.RecordingType = await _connection.GetConfiguredRecordingType();
            }
            catch (Exception e)
            {
                Logger.Error("Failed to populate configured recording type", e);
            }
        }
        
    }
}
