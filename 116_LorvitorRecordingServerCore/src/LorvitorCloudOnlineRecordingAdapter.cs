/*
 * Adapts a cloud recording-server connection for an online recording. When the connection task
 * completes, a five-second timer starts and an immediate attempt runs; each attempt fetches
 * configuration and patient info in the background. The first non-null configuration stored in
 * ConfigData raises ConfigurationInfoChanged with that data and stops the timer. A missing
 * configuration, or newly received patient info, raises the event with null. CreateRecording
 * builds an empty local recording, and NotifyRecordingStatus reports mode changes for the selected
 * room, logging any failure.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Mode;
using BraneRix.DataEngine;
using BraneRix.DataEngine.FileFormat;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Lorvitor.RecordingServerCore
{
    public class LorvitorCloudOnlineRecordingAdapter : IOnlineRecordingAdapter
    {
        private readonly RecordingServerConnection _connection;
        private readonly string _recordingId;
        private readonly string _scoringId;
        /// <summary>
        /// ContinueWith without options runs after any completion, so fetching starts even if this
        /// task faulted or was cancelled.
        /// </summary>
        private readonly Task _connectionTask;
        private ConfigurationData _configData;
        private readonly Timer _timer;
        /// <summary>
        /// Set for the length of one GetRecordingInfo run, so timer ticks do not start another
        /// fetch while it is set.
        /// </summary>
        private bool _getInProgress;
        private readonly ILog _logger = LogManager.GetLogger(typeof(LorvitorCloudOnlineRecordingAdapter));
        public EventHandler<ConfigurationData> ConfigurationInfoChanged { get; set; }
        public ISubjectInfo SubjectInfo { get; private set; }

        public LorvitorCloudOnlineRecordingAdapter(RecordingServerConnection connection, string recordingId,
            string scoringId, Task connectionTask)
        {
            _connection = connection;
            _recordingId = recordingId;
            _scoringId = scoringId;
            _connectionTask = connectionTask;

            // A System.Timers.Timer has AutoReset true by default, so it keeps firing every
            // interval until ConfigData stops it.
            _timer = new Timer();
            // Retry every five seconds if we haven't succeeded in getting recording info
            _timer.Interval = 5000;
            _timer.Elapsed += TimerOnElapsed;

            _connectionTask.ContinueWith(_ =>
            {
                // Start a timer that will make us attempt to get recording configuration
                // once we're connected, and then every five seconds after if relevant.
                _timer.Start();
                // The direct call gives one attempt right away instead of after the first
                // five-second wait.
                TimerOnElapsed(null, null);
            });
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            if (_getInProgress) return;
            
            // The fetch runs on the thread pool, so the timer callback returns at once.
            Task.Run(GetRecordingInfo);
        }

        public Room SelectedRoom { get; set; }

        /// <summary>
        /// The folder and RecID come from the recording ID given to the constructor. The folder is
        /// created if it is missing, and the result is returned as an already completed task.
        /// </summary>
        public Task<IRecording> CreateRecording(IWriteableFileFormat fileFormat, IPlugin[] derivedSignalsPlugins, string recordingId, string downloadFolder)
        {
            var localPath = Utilities.GetPublicCloudRecordingFolderPath(_recordingId);

            if (!Directory.Exists(localPath))
            {
                Directory.CreateDirectory(localPath);
            }

            RecordingInfo info = new RecordingInfo()
            {
                RecID = _recordingId,
                IsOnline = true,
                Storage = new RecordingStorage(localPath, "Data")
            };

            IRecording recording =
                RecordingCreator.CreateEmpty(localPath, fileFormat, info, derivedSignalsPlugins);
            recording.IsOnlineRecording = true;

            return Task.FromResult(recording);
        }

        /// <summary>
        /// Awaiting the connection task rethrows its exception if it faulted.
        /// </summary>
        public async Task FinishTask()
        {
            await _connectionTask;
        }

        public ConfigurationData ConfigData
        {
            get => _configData;
            // Null, or a value equal to the current one, is ignored, so subscribers are told once
            // per new configuration. Storing a configuration also stops the retry timer.
            private set
            {
                if (value == null || _configData == value)
                {
                    return;
                }

                _configData = value;
                ConfigurationInfoChanged?.Invoke(this, value);
                _timer?.Stop();
            }
        }

        /// <summary>
        /// Because this is async void, callers cannot observe failures, so exceptions from the
        /// server call are caught and logged here. Without a selected room nothing is sent.
        /// </summary>
        public async void NotifyRecordingStatus(object sender, OnlineRecordingMode mode)
        {
            if (SelectedRoom == null)
            {
                return;
            }

            _logger.Debug($"Notifying recording server of online recording mode changed to {mode}");

            try
            {
                await _connection.NotifyOnlineRecordingModeChanged(mode, SelectedRoom.Name);
            }
            catch (Exception e)
            {
                _logger.Error("Exception caught when notifying online recording status", e);
            }
        }

        private async Task GetRecordingInfo()
        {
            // Once a configuration is held, later ticks return here and do nothing.
            if (ConfigData != null) return;

            _getInProgress = true;
            try
            {
                _logger.Debug($"Getting device configuration from cloud for recording id: {_recordingId}");

                // Configuration and patient info are fetched one after the other. If the first
                // call throws, patient info is not requested in that attempt.
                var configInfo = await _connection.GetConfigurationInfoAsync();

                var subject = await _connection.GetPatientInfoAsync();

                if (configInfo != null)
                {
                    ConfigData = configInfo;
                }

                // Patient info is stored and announced on every attempt that returns it, while the
                // configuration is still missing.
                if (subject != null)
                {
                    SubjectInfo = subject;
                    ConfigurationInfoChanged?.Invoke(this, null);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception caught when getting configuration info for recording id {_recordingId}", e);
            }

            // Raised with null after each attempt that leaves no configuration, including attempts
            // that threw; the timer keeps running, so another attempt follows.
            if (ConfigData == null)
            {
                ConfigurationInfoChanged?.Invoke(this, null);
            }

            // Placed after the catch, so the flag is cleared even when the fetch throws.
            _getInProgress = false;
        }

	    public void FlagRecordingIsInProgress(bool isInProgress, string path)
	    {
	    }
    }
}
