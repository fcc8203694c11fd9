/*
 * Runs the TxLink data pump. A background thread polls a TxLinkData instance, serializes each
 * returned TxLinkDataPackage with BinaryFormatter and hands it to the Dispatcher as a
 * SerializedPackage. The wait between polls is the delay GetData reports, cut short when Stop sets
 * the wait handle. If the port cannot open, polling throws, or no package arrives within
 * DataTimeout, the thread clears streamingBreathData and raises ConnectionLost. When the DumpData
 * setting is on, raw packages are also queued, and a second thread writes them in batches to a
 * per-day database file, with Stop flushing what is left.
 */
#region Using Directives

using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DeviceFrameworkCore;
using Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses;
using Lorvitor.DeviceFrameworkFW.Models;
using BraneRix.Data.Sqlite;
using log4net;

#endregion

namespace Lorvitor.DeviceFrameworkFW.DataPumps
{
    public class TxLinkPump : IDataPump
    {
        #region private const

        private static readonly ILog log = LogManager.GetLogger(typeof(TxLinkPump));
        /// <summary>
        /// How long Stop waits for the polling thread to finish before aborting it.
        /// </summary>
        private readonly TimeSpan threadSleepTimeout = TimeSpan.FromSeconds(5);

        #endregion

        #region private members

        #region events

        private Thread streamBufferingThread;
        /// <summary>
        /// Run flag read by both worker threads and cleared by Stop or by the polling thread
        /// itself; volatile so each loop sees the change.
        /// </summary>
        private volatile bool streamingBreathData;

        #endregion events

        private TxLinkData txLinkData;
        private readonly string deviceIP;
        /// <summary>
        /// Signalled by Stop so the polling loop wakes from its between-poll wait at once.
        /// </summary>
        private readonly AutoResetEvent waitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Poll interval used when no TxLinkData exists.
        /// </summary>
        private TimeSpan sampleTimeout = TimeSpan.FromSeconds(5);
        private int deviceInstanceId;
        /// <summary>
        /// Filled by the polling thread and drained by the dump thread and by Stop's final flush.
        /// </summary>
        private ConcurrentQueue<DumpData> queue = new ConcurrentQueue<DumpData>();
        private Dispatcher dispatcher;
        private TimeSpan dataTimeout;
        private TimeSpan dataStreamNotStartedTimeout;
        private Thread dumpDataThread;
        private IData dumpData;

        #endregion

        #region Constructor & Destructor

        public TxLinkPump(int deviceInstanceId, TxLinkConfig config)
        {
            this.deviceIP = config.IPAddress;
            this.SetDeviceInstanceId(deviceInstanceId);
        }

        #endregion

        #region public delegates/events

        public event EventHandler<OnlinePumpConnectionLostEventArgs> ConnectionLost;

        #endregion

        #region public properties

        public int DeviceInstanceId => this.deviceInstanceId;

        private void SetDeviceInstanceId(int value)
        {
            this.deviceInstanceId = value;
        }

        /// <summary>
        /// Must be set before Start; a null Dispatcher makes the first dispatch throw, which ends
        /// polling with ConnectionLost.
        /// </summary>
        public Dispatcher Dispatcher
        {
            get { return this.dispatcher; }
            set { this.dispatcher = value; }
        }

        /// <summary>
        /// Must be set before Start: the polling loop reports a lost connection once this long
        /// passes without a package, and a zero value leaves almost no grace.
        /// </summary>
        public TimeSpan DataTimeout
        {
            get { return this.dataTimeout; }
            set { this.dataTimeout = value; }
        }

        public TimeSpan DataStreamNotStartedTimeout
        {
            get { return this.dataStreamNotStartedTimeout; }
            set { this.dataStreamNotStartedTimeout = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Does nothing while a polling thread is alive. The flag is set before either thread
        /// starts, so neither loop sees false and exits at once.
        /// </summary>
        public void Start()
        {
            if (this.streamBufferingThread != null && this.streamBufferingThread.IsAlive)
            {
                return;
            }

            this.streamingBreathData = true;
            log.Debug("Thread: Start");

            // Binds to the private Start(object) overload, which runs the polling loop.
            this.streamBufferingThread = new Thread(new ParameterizedThreadStart(Start));

            if (Constants.Settings.DumpData)
            {
                // The dump file is named Device_ plus the current local date in yyyy_MM_dd form.
                var pathDevice = Path.Combine(PathInfo.RecordingPath, "Device_" + DeviceClock.Now.ToString("yyyy_MM_dd") + ".db");
                log.InfoFormat("Create path: {0}", pathDevice);

                dumpData = DefaultData.Create(pathDevice);

                dumpDataThread = new Thread(StartDump);
                dumpDataThread.Start();
            }

            this.streamBufferingThread.Start();
        }

        public void Stop()
        {
            log.Info("Thread: Finish");
            this.streamingBreathData = false;

            if (this.waitHandle != null)
            {
                this.waitHandle.Set();
            }

            if (this.streamBufferingThread != null)
            {
                if (!this.streamBufferingThread.Join(this.threadSleepTimeout))
                {
                    log.InfoFormat("{0}: BreathStream did not stop within the given time. Aborting...", this.DeviceInstanceId);
                    this.streamBufferingThread.Abort();
                }
                this.streamBufferingThread = null;
            }
            try
            {
                if (this.dumpDataThread != null)
                {
                    if (this.dumpDataThread.Join(TimeSpan.FromMilliseconds(500)))
                    {
                        this.dumpDataThread.Abort();
                    }

                    // Packages left after the dump thread's last batch, which only writes above
                    // 100 items, are written here.
                    if (this.queue.Count > 0)
                    {
                        SaveData(queue.Count);
                    }
                }
            }
            catch (Exception exp)
            {
                log.Error("Dumping Data aborted with error: ", exp);
            }
        }

        /// <summary>
        /// Not used for TxLink.
        /// </summary>
        /// <param name="data">Not Used</param>
        public void Write(byte[] data)
        {

        }

        /// <summary>
        /// Stop runs first so the final flush can still use dumpData before it is disposed.
        /// </summary>
        public void Dispose()
        {
            this.Stop();
            this.dumpData?.Dispose();
        }

        /// <summary>
        /// Not used for TxLink.
        /// </summary>
        public void CheckConnection()
        {
        }

        #endregion

        #region private methods
        /// <summary>
        /// Polling thread body. ConnectionLost is raised only when this thread ends polling on its
        /// own, not when Stop ended it.
        /// </summary>
        private void Start(object state)
        {
            try
            {
                this.txLinkData = new TxLinkData(this.deviceIP);

                if (this.txLinkData == null || !(this.txLinkData.Initialize()))
                {
                    log.Error("The Data Port cannot be open. Check the setting?");
                    if (this.txLinkData != null)
                    {
                        this.txLinkData.Dispose();
                    }

                    // Clearing the flag here keeps the loop below from running after a failed
                    // open.
                    this.streamingBreathData = false;

                    if (this.ConnectionLost != null)
                    {
                        this.ConnectionLost(this, new OnlinePumpConnectionLostEventArgs(DeviceInstanceId));
                    }
                }

                var statisticsStopwatch = Stopwatch.StartNew();
                // Starts at 250 ms and is then overwritten by each GetData call through ref.
                var timeoutValue = 250;
                // MinValue marks that the offset between the local clock and the device clock is
                // not yet measured; it is taken from the first package and only logged.
                var diffServerTime = TimeSpan.MinValue;

                while (this.streamingBreathData)
                {
                    if (!this.streamingBreathData) return;
                    if (this.txLinkData != null)
                    {
                        var result = this.txLinkData.GetData(ref timeoutValue);

                        // Rechecked after the blocking call so a Stop during the request discards
                        // its result.
                        if (!this.streamingBreathData) return;
                        if (result != null)
                        {
                            // The package is dispatched under the device's StartTime, not the
                            // local time.
                            var timeStamp = result.StartTime;
                            if (diffServerTime == TimeSpan.MinValue)
                            {
                                diffServerTime = DeviceClock.Now - result.CurrentTime;
                                log.DebugFormat("Diff to Server time {0}s", diffServerTime.TotalSeconds);
                            }

                            //Serialize and Dispatch
                            var package = SerializeData(result);
                            var dataPackage = new SerializedPackage(this.DeviceInstanceId, package, timeStamp);
                            Dispatcher.Dispatch(dataPackage);

                            // The serialized bytes are queued for dumping only when the DumpData
                            // setting is on.
                            DumpDeviceData(package, StreamSource.TxLink.ToString() + "_Raw");

                            // Only a received package resets the no-data timer; null results from
                            // errors let it keep running.
                            statisticsStopwatch.Restart();
                        }

                        // Example: with DataTimeout at 30 s, polls that return null for more than
                        // 30 s in a row end the loop and raise ConnectionLost.
                        if (statisticsStopwatch.Elapsed > this.DataTimeout)
                        {
                            log.InfoFormat("No data received for {0} seconds(configured for {1} seconds). Exiting...", statisticsStopwatch.Elapsed.TotalSeconds, this.DataTimeout.Seconds);
                            this.streamingBreathData = false;
                            if (this.ConnectionLost != null)
                            {
                                this.ConnectionLost(this, new OnlinePumpConnectionLostEventArgs(DeviceInstanceId));
                            }
                        }
                    }
                    else
                    {
                        timeoutValue = this.sampleTimeout.Milliseconds;
                    }
                    // Stop's Set ends this wait early; otherwise it lasts the delay from the last
                    // GetData.
                    this.waitHandle.WaitOne(timeoutValue);
                }

                log.Info("No More Data disconnects...");
               
            }
            catch (Exception ex)
            {
                // Stop's Abort also lands here, but Stop has already cleared the flag, so no
                // ConnectionLost is raised for it.
                log.Error("BreathDataPumpTxLink aborts with Error: ", ex);
                if (this.streamingBreathData)
                {
                    this.streamingBreathData = false;
                    if (this.ConnectionLost != null)
                    {
                        this.ConnectionLost(this, new OnlinePumpConnectionLostEventArgs(DeviceInstanceId));
                    }
                }
            }
        }

        /// <summary>
        /// BinaryFormatter needs every type reachable from the package to be serializable, so the
        /// sample, event and settings classes it holds carry [Serializable].
        /// </summary>
        private byte[] SerializeData(TxLinkDataPackage package)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, package);
                return stream.ToArray();
            }
        }

        private void DumpDeviceData(byte[] data, string type)
        {
            if (Constants.Settings.DumpData)
            {
                var dumpData = new DumpData()
                {
                    Timestamp = DeviceClock.Now,
                    Data = data,
                    Type = type
                };

                queue.Enqueue(dumpData);
            }
        }

        /// <summary>
        /// Checks the queue every 200 ms while the pump runs and writes a batch once more than 100
        /// packages wait; smaller remainders are left for Stop.
        /// </summary>
        private void StartDump()
        {
            try
            {
                while (this.streamingBreathData)
                {
                    if (queue.Count > 100)
                    {
                        SaveData(queue.Count);
                    }
                    Thread.Sleep(200);
                }
            }
            catch (ThreadAbortException)
            {
                // Raised when Stop aborts this thread.
                log.Info("DumpDevice data stops due to abort.");
            }
            catch (Exception ex)
            {
                log.Error("Dumping Data aborted with error: ", ex);
            }
        }

        /// <summary>
        /// Dequeues up to count items, stopping early if the queue runs dry, and writes them in one
        /// call. count is a snapshot, so items added meanwhile wait for the next batch. Example:
        /// with 130 queued, one write stores at most 130.
        /// </summary>
        private void SaveData(int count)
        {
            var storedCount = 0;
            var datalist = new System.Collections.Generic.List<DumpData>();
            for (var i = 0; i < count; i++)
            {
                if (queue.IsEmpty)
                {
                    break;
                }

                DumpData data;

                if (queue.TryDequeue(out data))
                {
                    datalist.Add(data);
                    storedCount++;
                }
            }

            dumpData.Write(datalist);
            log.DebugFormat("Stored packages: {0}", storedCount);
        }

        #endregion private
    }
}
