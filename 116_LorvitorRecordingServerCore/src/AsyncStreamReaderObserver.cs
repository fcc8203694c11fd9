using Grpc.Core;
using log4net;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Lorvitor.RecordingServerCore
{
    /// <summary>
    /// Observes events of a server stream and adds them to a queue in real time when available.
    /// Pending change events are queued and informed to the clients when requested.
    /// This stream observer restarts when gRPC drops the connection, and the status is updated based on the result.
    /// </summary>
    /// <typeparam name="T">Type of the streamed responses</typeparam>
    public class AsyncStreamReaderObserver<T> 
    {
        /// <summary>
        /// Delegate passed from the outside to start or restart the Stream. 
        /// It is expected to create a new streamReader from gRPC 
        /// </summary>
        private readonly Func<Task<IAsyncStreamReader<T>>> _getStreamReader;
        /// <summary>
        /// Optional: every use goes through a null-conditional, so a null deputy just skips the
        /// connection active/inactive reports.
        /// </summary>
        private readonly ConnectionMonitorDeputy _deputy;

        /// <summary>
        /// The stream reader that is being observed
        /// </summary>
        private IAsyncStreamReader<T> _streamReader;

        /// <summary>
        /// Thread that runs the observation loop
        /// </summary>
        private Thread _observeChangesThread;

        /// <summary>
        /// Timer to delay startup
        /// </summary>
        private Timer _startStreamTimer;

        /// <summary>
        /// Timer that will trigger reboot of the stream when no activity has occurred for some time
        /// </summary>
        private Timer _idleTimer;

        /// <summary>
        /// CancellationToken source which will cancel the observation task when canceled.
        /// Its canceled when gRPC triggers and scheduled restarts. 
        /// We create a new token source for the next observation task.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Indicates that the observation Task is started successfully. This can be false when _getStreamReader throws and exception.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Current status of the observation Task
        /// </summary>
        private StreamReaderStatus _status;

        private static readonly ILog Logger = LogManager.GetLogger(typeof(AsyncStreamReaderObserver<T>));

        /// <summary>
        /// Logs all the changes in the serverCommands list
        /// </summary>
        private readonly ConcurrentQueue<T> _pendingChangeQueue = new ConcurrentQueue<T>();

        /// <summary>
        /// Defines if we're allowed to restart the stream or not. We need a mechanism to terminate the retrial loop.
        /// Used to prevent the task from restarting after RunCleanup, 
        /// </summary>
        private volatile bool _rebootStream = true;

        /// <summary>
        /// Delegate to handle incoming changes of the stream
        /// </summary>
        public event EventHandler ServerChanges;

        /// <summary>
        /// Delegate to handle changes of the status of the process
        /// </summary>
        public event EventHandler<StreamReaderStatusChangedEventArgs> StatusChanged;

        /// <summary>
        /// Only one MoveNext runs at a time; it is released before the item is queued, so queuing
        /// and events happen outside the lock.
        /// </summary>
        private readonly SemaphoreSlim _readSemaphore = new(1);

        /// <summary>
        /// 3,660,000 ms = 61 min x 60 s x 1000; with no item for that long, the idle timer cancels
        /// the current read so the stream gets restarted.
        /// </summary>
        private const int DefaultIdleTimeout = 3660000; // 1 hour and 1 minute
        /// <summary>
        /// Wait before reconnecting after a failure, so a server that is down is not hit in a tight
        /// retry loop.
        /// </summary>
        private const int GraceBeforeRestartingStreamMs = 10000; // 10 s delay before restarting 

        public AsyncStreamReaderObserver(Func<Task<IAsyncStreamReader<T>>> getStreamReader, ConnectionMonitorDeputy deputy, int? idleTimeoutMs = null, int? graceBeforeRestartMs = null)
        {
            _getStreamReader = getStreamReader;
            _deputy = deputy;

            // System.Timers.Timer repeats by default, so each Elapsed handler stops the timer
            // before doing its work.
            _startStreamTimer = new Timer(graceBeforeRestartMs ?? GraceBeforeRestartingStreamMs);
            _startStreamTimer.Elapsed += OnStartStreamTimerElapsed;

            _idleTimer = new Timer(idleTimeoutMs ?? DefaultIdleTimeout);
            _idleTimer.Elapsed += OnIdleTimerElapsed;

            // Set through the property, but _status already defaults to NotStarted, so no
            // StatusChanged fires here.
            Status = StreamReaderStatus.NotStarted;
            _cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Current status of the stream.
        /// Triggers StatusChanged upon updating to a different status.
        /// </summary>
        private StreamReaderStatus Status
        {
            get => _status;

            set
            {
                if (_status == value)
                {
                    return;
                }

                StreamReaderStatus previousStatus = _status;
                _status = value;
                // Raised on the thread that changed the status, which may be the observer thread,
                // a timer thread or a thread-pool continuation.
                StatusChanged?.Invoke(this, new StreamReaderStatusChangedEventArgs(previousStatus, _status));
            }
        }

        /// <summary>
        /// Starts a Thread <see cref="ObserveChanges"/> to observe stream events and queue ServerChanges. 
        /// </summary>
        public async Task StartObserving()
        {
            Logger.Debug($"Starting observation thread for {typeof(T)}");

            try
            {
                _streamReader = await _getStreamReader();
            }
            catch (Exception e)
            {
                // A failed connect is not thrown to the caller; the restart timer keeps retrying
                // every grace period until it succeeds or Close runs.
                Logger.Debug("Failed to start stream reader when starting observation. Restarting", e);
                _deputy?.InformConnectionInactive();
                _startStreamTimer.Start();
                return;
            }

            StartObservationThreadInternal();
        }

        /// <summary>
        /// Starts a Thread <see cref="ObserveChanges"/> to observe stream events and queue ServerChanges. 
        /// The calling Thread will be blocked until the first event is received from the stream.
        /// </summary>
        public async Task<T> GetInitialState(CancellationToken cancellationToken)
        {
            Logger.Debug($"Starting observation thread for {typeof(T).Name} and getting initial state");

            // Once the loop is running, the returned value is default and not a real state, so
            // callers must treat default as "no data".
            if (_isInitialized)
            {
                return default;
            }

            try
            {
                _streamReader = await _getStreamReader();
            }
            catch (Exception e)
            {
                Logger.Debug("Failed to start stream reader while getting initial state. Restarting", e);
                _deputy?.InformConnectionInactive();
                _startStreamTimer.Start();
                return default;
            }

            // The result of MoveNext is ignored; if the stream ends at once, Current is returned
            // as it stands.
            await _streamReader.MoveNext(cancellationToken);

            // The first item is not put in the pending queue; it only goes back to the caller.
            StartObservationThreadInternal();

            // This return because we dont know if the current response is an initial response or actual data change. 
            // We just need to return something so that the caller can use it.
            // So we are copying the data in _streamReader.Current and returning it from this method.
            // Also, we are not queing the ServerChanges because the caller might have been out of stream for long
            // and they already request OG_GetRecordingServerInfo again.
            return _streamReader.Current;
        }


        /// <summary>
        /// Returns all the server changes collected so far and removes them from the queue
        /// </summary>
        /// <returns></returns>
        public List<T> GetPendingChanges()
        {
            List<T> pendingChanges = new List<T>();

            while (true)
            {
                // The IsEmpty check is only a shortcut; TryDequeue failing also ends the loop, so
                // a race with another reader just gives a shorter list.
                if (_pendingChangeQueue.IsEmpty)
                {
                    break;
                }

                if (!_pendingChangeQueue.TryDequeue(out T response))
                {
                    break;
                }

                pendingChanges.Add(response);
            }

            return pendingChanges;
        }

        /// <summary>
        /// Resets the server observation thread. It cancels the running Task and restarts it after a grace period.
        /// </summary>
        private async Task ResetObservationThread()
        {
            Logger.Debug($"Re-Starting observation thread for {typeof(T).Name}");
            _idleTimer?.Stop();
            // Cleared before reconnecting, so if _getStreamReader throws, the old reader is never
            // used again.
            _streamReader = null;
            _isInitialized = false;

            try
            {
                _streamReader = await _getStreamReader();
            }
            catch (Exception e)
            {
                Logger.Debug("Failed to start stream reader while resetting. Restarting", e);
                _deputy?.InformConnectionInactive();
                _startStreamTimer?.Start();
                return;
            }

            StartObservationThreadInternal();
        }

        private void StartObservationThreadInternal()
        {
            // A new token source is made for every thread, because a cancelled one, from idle
            // timeout or Close, cannot be reset.
            _cancellationTokenSource = new CancellationTokenSource();
            _observeChangesThread = new Thread(ObserveChanges);
            _observeChangesThread.Start();
            // Set only after the thread has started; GetInitialState checks it to avoid opening a
            // second stream.
            _isInitialized = true;
            RestartIdleTimer();
        }

        /// <summary>
        /// Triggered a grace period after the HandleStreamException <br/>
        ///  to avoid over-triggering the connection retrial loop
        /// </summary>
        private async void OnStartStreamTimerElapsed(object sender, ElapsedEventArgs e)
        {
            _startStreamTimer.Stop();
            await ResetObservationThread();
        }

        private void OnIdleTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Logger.Debug($"Stream {typeof(T).Name} idle for over one hour. Restarting the stream and token.");
            _idleTimer?.Stop();
            _cancellationTokenSource.Cancel();
        }

        private void RestartIdleTimer()
        {
            // Stop and then Start resets the countdown, so the idle timeout is measured from the
            // latest item.
            _idleTimer?.Stop();
            _idleTimer?.Start();
        }

        private void HandleStreamException(Exception ex)
        {
            // After Close, any exception from the cancelled read is dropped and no restart is
            // scheduled.
            if (Status == StreamReaderStatus.Stopped)
            {
                return;
            }

            // A second failure while already restarting means the reconnect did not work, so the
            // connection is reported inactive only now.
            if (Status == StreamReaderStatus.ReStarting)
            {
                Logger.Debug($"Stream {typeof(T).Name} was already restarting. Informing Inactive");
                _deputy?.InformConnectionInactive();
            }
            else
            {
                Status = StreamReaderStatus.ReStarting;
            }

            if (ex is RpcException rpcEx)
            {
                Logger.Debug($"Caught gRPC exception {rpcEx.StatusCode} while observing {typeof(T).Name} updates. Message: {rpcEx.Message}");
            }
            else
            {
                Logger.Error($"Exception while observing {typeof(T).Name} updates", ex);
            }

            if (!_rebootStream)
            {
                return; // So that AddChangeEvent doesn't start the Idle timer
            }

            // Null-conditional, because Close may already have disposed the timer and set it to
            // null.
            _startStreamTimer?.Start();
        }

        /// <summary>
        /// Observes changes in the stream and queues them so they are consumed with a gRPC request.
        /// When an exception is thrown by MoveNext (when gRPC loses the connection), then the status is updated 
        /// and starts a task to try to reconnect with the client. 
        /// </summary>
        private async void ObserveChanges()
        {
            CancellationTokenSource changeToMonitoringTokenSource = null;
            while (true)
            {
                try
                {
                    await _readSemaphore.WaitAsync();

                    // If the reader is waiting for its first item, Monitoring is set after 1 s
                    // without data, so a quiet but healthy stream still counts as connected.
                    if (Status != StreamReaderStatus.Monitoring)
                    {
                        changeToMonitoringTokenSource = ChangeStatusToMonitoringTask();
                    }

                    // An idle timeout or Close cancels this token; the exception that follows goes
                    // through HandleStreamException, which schedules the reconnect.
                    var hasNext = await _streamReader.MoveNext(_cancellationTokenSource.Token);
                    if (!hasNext)
                    {
                        // A normal end of stream stops the loop without scheduling a restart.
                        changeToMonitoringTokenSource?.Cancel();
                        break;
                    }

                    Status = StreamReaderStatus.Monitoring;

                    RestartIdleTimer();
                }
                catch (Exception e)
                {
                    changeToMonitoringTokenSource?.Cancel();
                    HandleStreamException(e);
                    break;
                }
                finally
                {
                    _readSemaphore.Release();
                }
                try
                {
                    // Current is read outside the semaphore; an InvalidOperationException from it
                    // skips this item and goes on to the next read.
                    _pendingChangeQueue.Enqueue(_streamReader.Current);

                    // trigger event for those interested in this event
                    ServerChanges?.Invoke(this, EventArgs.Empty);
                    _deputy?.InformConnectionActive();
                }
                catch (InvalidOperationException)
                {
                    // Do not throw, just retry to access it
                }
            }
        }

        /// <summary>
        /// Creates a task that waits for 1 second and then changes Status to Monitoring if cancellation is not requested
        /// </summary>
        private CancellationTokenSource ChangeStatusToMonitoringTask()
        {
            CancellationTokenSource statusCts = new CancellationTokenSource();
            // The continuation runs for a cancelled delay too; the token check stops it from
            // setting Monitoring then.
            _ = Task.Delay(TimeSpan.FromSeconds(1), statusCts.Token).ContinueWith(_ =>
            {
                if (statusCts.Token.IsCancellationRequested)
                {
                    return;
                }

                Status = StreamReaderStatus.Monitoring;
                RestartIdleTimer();

                Logger.Debug($"Status changed to Monitoring for {typeof(T).Name}");

            }, TaskScheduler.Default);

            return statusCts;
        }

        /// <summary>
        /// Terminates the observation task and the restart timer
        /// </summary>
        public void Close()
        {
            // Set first, so the exception from the cancel below does not start another reconnect.
            _rebootStream = false;
            _cancellationTokenSource.Cancel();
            // Set before the timers are disposed, so HandleStreamException returns early and never
            // touches a null timer.
            Status = StreamReaderStatus.Stopped;
            _startStreamTimer.Stop();
            _startStreamTimer.Elapsed -= OnStartStreamTimerElapsed;
            _startStreamTimer.Dispose();
            _startStreamTimer = null;
            _idleTimer.Stop();
            _idleTimer.Elapsed -= OnIdleTimerElapsed;
            _idleTimer.Dispose();
            _idleTimer = null;
        }
    }
}
