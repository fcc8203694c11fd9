/*
 * Waits until a folder has stayed quiet, then hands it to a callback. The constructor attaches a
 * file system watcher to the folder if the folder exists, and starts a repeating 3-second timer.
 * Watcher events only poke the task, which moves its quiet window forward. On each tick the
 * readiness check looks at the last poke, the folder's write and creation times, and whether the
 * folder is in use. The tick then waits, reports the folder ready, or aborts. Both ready and abort
 * dispose the watcher and stop the timer, so no further ticks arrive.
 */
using System;
using System.IO;
using System.Timers;
using log4net;
using SystemUtilities;

namespace BraneRix.UI.Core.FolderWatcher
{
    public class FolderEventProcessingTask
    {
        /// <summary>
        /// Receives the folder path, with true when the folder is ready or false on abort; it is
        /// called while the tick lock is held.
        /// </summary>
        private readonly Action<string, bool> _completeProcessing;
        private readonly string _folderPath;
        private readonly IAccessHelper _accessHelper;
        private readonly object _lock = new object();

        /// <summary>
        /// Set for the duration of a check. Monitor is reentrant, so this flag is what makes a
        /// nested call on the same thread return without checking, such as TriggerTimerElapsed from
        /// inside the callback.
        /// </summary>
        private volatile bool _checkInProgress;

        private Timer _timer;
        private DateTime _lastPokeTime;
        private FileSystemWatcher _watcher;

        /// <summary>
        /// On the 101st check, about 303 seconds after start, the folder is reported ready without
        /// any further tests.
        /// </summary>
        private const int MaxAttemptCount = 100;
        private const int IntervalMilliseconds = 3 * 1000;

        private static readonly ILog Logger = LogManager.GetLogger(typeof(FolderEventProcessingTask));

        public FolderEventProcessingTask(Action<string, bool> completeProcessing, string folderPath,
            ChangeType changeType, IAccessHelper accessHelper = null)
        {
            _completeProcessing = completeProcessing;
            _folderPath = folderPath;
            _accessHelper = accessHelper ?? new AccessHelper();
            // MinValue keeps the poke check from blocking until the first Poke. now minus MinValue
            // is large, so it never counts as recently poked before a real poke.
            _lastPokeTime = DateTime.MinValue;
            AttemptCounter = 0;
            _checkInProgress = false;
            ChangeType = changeType;

            SetWatcher();
            Start();
        }

        private void SetWatcher()
        {
            // With no folder there is no watcher, but the timer still starts and the first tick's
            // existence check aborts the task.
            if (!Directory.Exists(_folderPath))
            {
                _watcher = null;
                return;
            }

            _watcher = new FileSystemWatcher(_folderPath)
            {
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size
                               | NotifyFilters.LastWrite | NotifyFilters.LastAccess,
                EnableRaisingEvents = true,
                IncludeSubdirectories = true,
            };
            
            // Only creations and changes poke the task; deletions and renames are not subscribed.
            _watcher.Created += OnFolderChanged;
            _watcher.Changed += OnFolderChanged;
        }

        private void OnFolderChanged(object sender, FileSystemEventArgs e)
        {
            Poke();
        }

        public bool CheckInProgress
        {
            get => _checkInProgress;
        }

        public bool IsTimerRunning
        {
            get => _timer != null && _timer.Enabled;
        }

        public bool HasWatcher
        {
            get => _watcher != null;
        }

        public int AttemptCounter { get; set; }

        public ChangeType ChangeType { get; set; }

        /// <summary>
        /// Each poke restarts the 7-second quiet window tested in GetProcessingState, so repeated
        /// pokes keep postponing completion.
        /// </summary>
        public void Poke()
        {
            _lastPokeTime = DateTime.Now;
        }

        /// <summary>
        /// Unsubscribing first means any later raise from this timer calls no handler; a tick that
        /// is already running still finishes.
        /// </summary>
        public void Stop()
        {
            if (_timer == null)
                return;

            _timer.Elapsed -= OnTimerElapsed;
            _timer.Stop();
            _timer.Dispose();
            _timer = null;
        }

        private void Start()
        {
            // System.Timers raises Elapsed on pool threads, so ticks can overlap; the lock in
            // OnTimerElapsed serializes them.
            _timer = new Timer(IntervalMilliseconds);
            _timer.Elapsed += OnTimerElapsed;
            _timer.AutoReset = true;
            _timer.Enabled = true;
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            lock (_lock)
            {
                if (_checkInProgress)
                    return;

                _checkInProgress = true;
                try
                {
                    ProcessingState processingState = GetProcessingState();

                    if (processingState == ProcessingState.Abort)
                    {
                        DisposeWatcher();
                        Stop();
                        _completeProcessing?.Invoke(_folderPath, false);
                        return;
                    }

                    // NotReady returns with the timer still running, so the same check repeats on
                    // the next tick.
                    if (processingState != ProcessingState.Ready)
                        return;

                    try
                    {
                        // Exceptions from the callback are logged and the task still shuts down,
                        // so the callback is not retried.
                        _completeProcessing?.Invoke(_folderPath, true);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Caught exception while processing folder", ex);
                    }

                    DisposeWatcher();
                    Stop();
                }
                finally
                {
                    _checkInProgress = false;
                }
            }
        }

        /// <summary>
        /// Runs one check synchronously on the caller's thread, under the same lock and flag as a
        /// timer tick.
        /// </summary>
        public void TriggerTimerElapsed()
        {
            OnTimerElapsed(null, null);
        }

        private ProcessingState GetProcessingState()
        {
            // Every check counts, including ones that end NotReady, so a folder that never goes
            // quiet is still released.
            AttemptCounter++;

            if (AttemptCounter > MaxAttemptCount)
            {
                return ProcessingState.Ready;
            }
            
            try
            {
                if (!_accessHelper.DirectoryExists(_folderPath))
                {
                    Logger.Info("Aborting folder processing because directory no longer exists: " + _folderPath);
                    return ProcessingState.Abort;
                }

                // Example: a poke at t=0 makes the ticks at 3 and 6 seconds NotReady. The tick at
                // 9 passes the poke test if nothing has poked since, and is ready if both folder
                // times are more than 5 seconds old and the folder is not in use.
                var now = DateTime.Now;

                // recently poked
                if (now - _lastPokeTime <= TimeSpan.FromSeconds(7))
                    return ProcessingState.NotReady;

                // was changed recently
                if (now - _accessHelper.GetDirectoryLastWriteTime(_folderPath) <= TimeSpan.FromSeconds(5))
                    return ProcessingState.NotReady;

                // was created recently
                if (now - _accessHelper.GetDirectoryCreationTime(_folderPath) <= TimeSpan.FromSeconds(5))
                    return ProcessingState.NotReady;

                // Reached only after all the time tests pass.
                if (_accessHelper.IsDirectoryInUse(_folderPath))
                    return ProcessingState.NotReady;
                
                return ProcessingState.Ready;
            }
            catch (Exception ex)
            {
                Logger.Info("Exception while checking readiness for " + _folderPath + ": " + ex.GetType().Name + ": " + ex.Message);
                // IO errors are treated as passing and retried on the next tick; any other
                // exception aborts the task.
                return ex is IOException ? ProcessingState.NotReady : ProcessingState.Abort;
            }
        }

        private void DisposeWatcher()
        {
            // Returns early when the watcher is already disposed, so both shutdown paths can call
            // it.
            if (_watcher == null) return;
            _watcher.Created -= OnFolderChanged;
            _watcher.Changed -= OnFolderChanged;
            _watcher.Dispose();
            _watcher = null;
        }

        private enum ProcessingState
        {
            NotReady = 0,
            Ready = 1,
            Abort = 2,
        }
    }
}
