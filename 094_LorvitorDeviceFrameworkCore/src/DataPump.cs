/*
 * Reads bytes asynchronously from a stream in chunks of up to 8192 bytes, wraps each accepted
 * chunk as a SerializedPackage stamped with the device id, source and clock time, and queues it
 * for a dispatch thread that hands it to the assigned Dispatcher. Start launches the dispatch
 * thread and the read chain; Stop clears the shared volatile isRunning flag that every loop and
 * callback checks, then closes the stream. CheckConnection compares the first and last data times
 * against two timeouts, and a zero-byte read also reports a lost connection; a flag set before the
 * event fires and never cleared blocks repeat reports. When dumping is enabled in settings, read
 * and written bytes are also queued and a third thread writes them to a store in batches.
 */
using log4net;
using Lorvitor.ComponentModel;
using BraneRix.Data;
using BraneRix.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Linq.Expressions;

namespace Lorvitor.DeviceFrameworkCore
{
    public class DataPump : IDataPump, IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DataPump));
        private EventHandler<OnlinePumpConnectionLostEventArgs> connectionLost;

        /// <summary>
        /// Shared by reads, writes and Stop; Stop closes it, which ends the read chain.
        /// </summary>
        private readonly Stream stream;
        /// <summary>
        /// Volatile because the read callback, the dispatch loop and the dump loop run on other
        /// threads and poll it to decide whether to go on.
        /// </summary>
        private volatile bool isRunning = false;
        private readonly string deviceName = "";
        /// <summary>
        /// UTC tick counts where 0 means no data yet; the read callback sets both, and
        /// CheckConnectionState reads them to decide on a timeout.
        /// </summary>
        private long lastDataTicks = 0;
        private long firstDataTicks = 0;
        /// <summary>
        /// Once set, BeginReading and EndReading return at once and RaiseConnectionLost does
        /// nothing; nothing in this class clears it.
        /// </summary>
        private bool connectionLostRaised = false;
        private DateTime startTime;
        private readonly  TimeSpan startupGracePeriod = TimeSpan.FromSeconds(5);
        private int deviceInstanceId = 0;
        private Dispatcher dispatcher = null;
        private IData dumpStore;
        /// <summary>
        /// Becomes true at the first accepted chunk; from then on every chunk is forwarded whatever
        /// its size.
        /// </summary>
        private bool dataPassed = false;
        /// <summary>
        /// Replaced with a new collection on each Start, so packages left from an earlier run are
        /// not dispatched.
        /// </summary>
        private BlockingCollection<SerializedPackage> dispatchQueue = new BlockingCollection<SerializedPackage>();
        /// <summary>
        /// Auto-reset, so each Set releases one wait in DispatchLoop; Enqueue and Stop set it.
        /// </summary>
        private readonly AutoResetEvent dispatchSignal = new AutoResetEvent(false);
        private Thread dispatchThread;
        /// <summary>
        /// Filled by the read callback and by Write, then drained in batches by DumpLoop and by a
        /// final flush in Stop.
        /// </summary>
        private readonly ConcurrentQueue<DumpData> dumpQueue = new ConcurrentQueue<DumpData>();
        private Thread dumpThread;
        /// <summary>
        /// DataTimeout limits the silence allowed after data has started;
        /// DataStreamNotStartedTimeout limits the wait from Start to the first byte.
        /// </summary>
        private TimeSpan dataTimeout = TimeSpan.FromSeconds(15);
        private TimeSpan dataStreamNotStartedTimeout = TimeSpan.FromMinutes(1.5);
        private StreamSource source = 0;
        private readonly bool hasExplicitSource = false;
        private readonly Guid instanceId = Guid.NewGuid();

        /// <summary>
        /// Throws on a null stream; the source keeps the enum default and log names get no source
        /// suffix.
        /// </summary>
        public DataPump(string deviceName, int deviceId, Stream stream) {
            if (stream == null)
            {

                throw new ArgumentNullException();
            }

            this.stream = stream;
            deviceInstanceId = deviceId;

            this.deviceName = deviceName;
            this.source = default(StreamSource);
        }
        /// <summary>
        /// Chains to the other constructor, then records the source and marks it explicit so that
        /// GetLogName appends it.
        /// </summary>
        public DataPump(string deviceName, int deviceId, Stream stream, StreamSource source) : this(deviceName, deviceId, stream) {
           this.source = source;
           hasExplicitSource = true;
        }

        /// <summary>
        /// Add and remove use a compare-exchange retry loop: each pass builds a new delegate from
        /// the current one and swaps it in only if no other thread changed the field in between, so
        /// concurrent subscriptions are not lost.
        /// </summary>
        public event EventHandler<OnlinePumpConnectionLostEventArgs> ConnectionLost
        {
            add
            {
                EventHandler<OnlinePumpConnectionLostEventArgs> previousHandler;
                EventHandler<OnlinePumpConnectionLostEventArgs> currentHandler = this.connectionLost;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<OnlinePumpConnectionLostEventArgs> newHandler = (EventHandler<OnlinePumpConnectionLostEventArgs>)Delegate.Combine(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<OnlinePumpConnectionLostEventArgs>>(ref this.connectionLost, newHandler, previousHandler);
                } while (currentHandler != previousHandler);
            }
            remove
            {
                EventHandler<OnlinePumpConnectionLostEventArgs> previousHandler;
                EventHandler<OnlinePumpConnectionLostEventArgs> currentHandler = this.connectionLost;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<OnlinePumpConnectionLostEventArgs> newHandler = (EventHandler<OnlinePumpConnectionLostEventArgs>)Delegate.Remove(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<OnlinePumpConnectionLostEventArgs>>(ref this.connectionLost, newHandler, previousHandler);
                } while (currentHandler != previousHandler);
            }
        }

        public int DeviceInstanceId
        {
            get
            {
                return this.deviceInstanceId;
            }
        }

        public Dispatcher Dispatcher
        {
            get
            {
                return this.dispatcher;
            }
            set
            {
                this.dispatcher = value;
            }
        }

        public TimeSpan DataTimeout
        {
            get
            {
                return this.dataTimeout;
            }
            set
            {
                this.dataTimeout = value;
            }
        }

        public TimeSpan DataStreamNotStartedTimeout
        {
            get
            {
                return this.dataStreamNotStartedTimeout;
            }
            set
            {
                this.dataStreamNotStartedTimeout = value;
            }
        }

        public StreamSource Source
        {
            get
            {
                return this.source;
            }
        }

        /// <summary>
        /// Stops first, so the dump thread and the final flush are done before the dump store is
        /// disposed; the Dispatcher is dropped afterwards.
        /// </summary>
        public void Dispose()
        {
            DataPump.log.DebugFormat(StringCache.Get(-1449027143), this.GetLogName(), this.instanceId);
            Stop();
            this.dumpStore?.Dispose();
            Dispatcher = null;
        }


        public void Start()
        {
            if (this.isRunning)
            {
                DataPump.log.Info(string.Format(StringCache.Get(-1449027084), this.GetLogName(), this.instanceId));
            }
            else
            {
                // The dump store and thread are created here; the thread is started only once
                // isRunning is set, so DumpLoop does not exit at once.
                if (Constants.Settings.DumpData)
                {
                    string dumpFilePath = Path.Combine(Environment.ExpandEnvironmentVariables(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), StringCache.Get(-1449027314))), this.deviceName + StringCache.Get(-1449027230) + DeviceClock.Now.ToString(StringCache.Get(-1449027222)) + StringCache.Get(-1449027260) + this.Source.ToString() + StringCache.Get(-1449027245));

                    DataPump.log.InfoFormat(StringCache.Get(-1449027236), dumpFilePath);
                    dumpStore = DefaultData.Create(dumpFilePath);
                    dumpThread = new Thread(new ThreadStart(this.DumpLoop));
                }
                // Waits up to a second for a dispatch thread left from an earlier run before
                // isRunning is set again, so that thread does not resume looping alongside the new
                // one.
                Stopthread();

                dispatchQueue = new BlockingCollection<SerializedPackage>();
                // Set before the threads start and before the first read, because DispatchLoop,
                // DumpLoop and BeginReading all return at once while it is false.
                isRunning = true;
                if (Constants.Settings.DumpData)
                {
                    dumpThread.Start();
                }
                dispatchThread = new Thread(new ThreadStart(this.DispatchLoop));
                dispatchThread.Start();
                // CheckConnectionState measures the not-started timeout from this moment.
                startTime = DateTime.UtcNow;
                DataPump.log.DebugFormat(StringCache.Get(-1449027400), this.GetLogName(), this.instanceId);

                // One buffer serves every read; EndReading copies the filled part before passing
                // the buffer to the next BeginRead.
                byte[] buffer = new byte[8192];
                this.BeginReading(buffer);

            }
        }

        /// <summary>
        /// Returns at once when not running, so a repeated Stop, or the one inside Dispose, does
        /// nothing.
        /// </summary>
        public void Stop()
        {
            
            if (!isRunning)
            {
                return;
            }
            try
            {
                DataPump.log.DebugFormat(StringCache.Get(-1449027340), this.GetLogName());
                isRunning = false;
                // Wakes the dispatch loop so it sees isRunning is false and exits within the
                // 1-second join.
                dispatchSignal.Set();
                Stopthread();
                // Closing the stream ends the read chain; a pending read callback finds isRunning
                // false and returns without calling EndRead.
                stream.Close();
                try
                {
                    if (dumpThread != null)
                    {
                        if (dumpThread.Join(TimeSpan.FromMilliseconds(500d)))
                        {
                            dumpThread.Abort();
                        }
                        // Records that DumpLoop did not write before it stopped are written here,
                        // so bytes queued after its last pass are not lost.
                        if (dumpQueue.Count > 0)
                        {
                            this.FlushDumpData(dumpQueue.Count);
                        }
                    }
                }
                catch (Exception ex)
                {
                    DataPump.log.Error(this.GetLogName() + StringCache.Get(-1449027362), ex);
                }
            }
            catch (Exception ex)
            {
                DataPump.log.Error(this.GetLogName() + StringCache.Get(-1449027581), ex);
            }
        }
            
        /// <summary>
        /// Waits up to one second for the dispatch thread and aborts it if it is still alive after
        /// that.
        /// </summary>
        private void Stopthread()
        {

            if (dispatchThread != null && dispatchThread.IsAlive && !dispatchThread.Join(1000))
            {
                dispatchThread.Abort();
                dispatchThread = null;
            }
        }

        /// <summary>
        /// Queues the outgoing bytes for the dump before writing them, then flushes the stream;
        /// nothing is sent when the stream cannot write, and failures are logged rather than
        /// thrown.
        /// </summary>
        public void Write(byte[] data)
        {
            try
            {
                if (stream != null && stream.CanWrite)
                {
                    this.AddDumpData(data, Source.ToString() + StringCache.Get(-1449027478));
                    stream.Write(data, 0, data.Length);
                    stream.Flush();
                }
            }
            catch (Exception ex)
            {
                DataPump.log.Error(this.GetLogName() + StringCache.Get(-1449027461), ex);
            }
        }

        /// <summary>
        /// CheckConnectionState runs only through this method and the class has no timer of its
        /// own, so a caller must invoke it repeatedly for timeouts to be noticed.
        /// </summary>
        public void CheckConnection()
        {
            this.CheckConnectionState();
        }

        /// <summary>
        /// Starts one asynchronous read; EndReading calls back here after each non-empty chunk, so
        /// reads form a chain that runs until the pump stops, a loss is reported or a read fails.
        /// The chain also ends quietly when the stream cannot read.
        /// </summary>
        private void BeginReading(byte[] buffer)
        {
            if (!isRunning || connectionLostRaised)
            {
                return;
            }
            try
            {
                if (stream != null && stream.CanRead)
                    this.stream.BeginRead(buffer, 0, buffer.Length, new AsyncCallback(this.EndReading), buffer);
            }
            catch (IOException eIOException)
            {
                if (eIOException.InnerException is SocketException)
                    DataPump.log.Debug(this.GetLogName() + StringCache.Get(-1449026652), eIOException);
                else
                    DataPump.log.Error(this.GetLogName() + StringCache.Get(-1449026630), eIOException);
            }
            catch (Exception eEndReading)
            {
                DataPump.log.Error(this.GetLogName() + StringCache.Get(-1449026630), eEndReading);
            }
        }

        public void EndReading(IAsyncResult ar)
        {
            if (!isRunning || connectionLostRaised)
            {
                return;
            }

            // The buffer travels as the async state so the callback can reach the bytes and hand
            // the same buffer to the next read.
            byte[] responsedata = (byte[])ar.AsyncState;


            // Stays 0 if EndRead throws an IOException or ObjectDisposedException; while the pump
            // is still running, that counts as end of stream and reports a lost connection.
            int bytesRead = 0;
            try
            {
                bytesRead = stream.EndRead(ar);
            }
            catch (IOException)
            {
                DataPump.log.Debug(StringCache.Get(-1449026583));
            }
            catch (ObjectDisposedException)
            {
                DataPump.log.Debug(this.GetLogName() + StringCache.Get(-1449026565));
            }
            catch (Exception ex)
            {
                DataPump.log.Debug(this.GetLogName() + StringCache.Get(-1449026771), ex);
                // Any other read error stops the whole pump, so isRunning is false below and only
                // a debug line is logged.
                this.Stop();
            }

            if (isRunning)
            {
                if (bytesRead > 0)
                {
                    if (firstDataTicks == 0L) {
                        firstDataTicks = DateTime.UtcNow.Ticks;
                    }
                    // Copies only the bytes read, so the package does not share the buffer that
                    // the next read overwrites.
                    var data = responsedata.Take(bytesRead).ToArray();

                    // Start-up filter: until one chunk has passed, a full 8192-byte chunk is
                    // dropped unless 5 seconds have passed since the first data. For example, a
                    // first 8192-byte read at 2 s is logged and dropped, while a 300-byte read is
                    // accepted and sets dataPassed, after which chunks of any size go through.
                    if (this.dataPassed || (bytesRead < 8192 || (DateTime.UtcNow.Ticks - firstDataTicks >= startupGracePeriod.Ticks)))
                    {
                        dataPassed = true;
                        var package = new SerializedPackage(DeviceInstanceId, data, Source, DeviceClock.Now);

                        this.Enqueue(package);
                        // Only accepted chunks refresh the timeout clock; chunks dropped at
                        // start-up do not.
                        System.Threading.Interlocked.Exchange(ref lastDataTicks, DateTime.UtcNow.Ticks);
                    }
                    else {                                                                
                        DataPump.log.DebugFormat(StringCache.Get(-1449026797), this.GetLogName(), bytesRead);
                    }

                    // Every chunk is dumped, including those the start-up filter dropped.
                    this.AddDumpData(data, Source.ToString() + StringCache.Get(-1449026689));
                    
                    this.BeginReading(responsedata);
                }
                else
                {
                    // A zero-byte read ends the chain: no new read is started and the lost
                    // connection is reported.
                    this.RaiseConnectionLost(StringCache.Get(-1449026741), new object[1] { this.GetLogName() });
                }
            }
            else
            {
                DataPump.log.Debug(this.GetLogName() + StringCache.Get(-1449026887));
            }
        }

        /// <summary>
        /// Adds the package and then signals, so a DispatchLoop waiting on the event takes it
        /// without sitting out its one-second wait.
        /// </summary>
        private void Enqueue(SerializedPackage package)
        {
            dispatchQueue.Add(package);
            dispatchSignal.Set();
        }

        /// <summary>
        /// Takes packages while a Dispatcher is set, waiting up to 10 ms for each one; when nothing
        /// is taken, or no Dispatcher is assigned, it waits on the signal for up to a second, so
        /// packages stay queued until a Dispatcher is set. An exception from Dispatch is logged and
        /// ends the loop.
        /// </summary>
        private void DispatchLoop()
        {
            DataPump.log.Info(this.GetLogName() + StringCache.Get(-1449026926));
            try
            {
                while (isRunning)
                {
                    SerializedPackage serializedPackage;
                    if (Dispatcher != null && dispatchQueue.TryTake(out serializedPackage, 10))
                    {
                        Dispatcher.Dispatch(serializedPackage);
                        continue;
                    }
                    dispatchSignal.WaitOne(1000);
                }
            }
            catch (ThreadAbortException)
            {
                DataPump.log.Info(this.GetLogName() + StringCache.Get(-1449026879));
            }
            catch (Exception ex)
            {
                DataPump.log.Error(this.GetLogName() + StringCache.Get(-1449027032), ex);
            }
        }

        /// <summary>
        /// Returns the device name alone, or with the formatted source appended when a source was
        /// passed to the constructor.
        /// </summary>
        private string GetLogName()
        {
            string sourceSuffix = "";
            if (hasExplicitSource)
            {
                sourceSuffix = string.Format(StringCache.Get(-1449027058), this.Source);
            }
            return this.deviceName + sourceSuffix;
        }

        /// <summary>
        /// Returns early while stopped, after a loss has been reported, or when no handler is
        /// subscribed. Once data has flowed, silence longer than DataTimeout reports a loss: with
        /// the default 15 s and the last data 20 s ago, it fires.
        /// </summary>
        private void CheckConnectionState()
        {
            if (!isRunning || connectionLost == null || connectionLostRaised)
            {
                return;
            }
            long ticksSinceLastData = DateTime.UtcNow.Ticks - lastDataTicks;
            if (lastDataTicks != 0L && ticksSinceLastData > DataTimeout.Ticks)
            {
                this.RaiseConnectionLost(StringCache.Get(-1449027046), this.GetLogName(), ticksSinceLastData, DataTimeout.Ticks);
                return;
            }
            // Returns when data has started, since the check above covers that case, or while the
            // start-up window is open; with the default 1.5 minutes, a check 100 s after Start
            // with no data falls through and reports a loss.
            if (firstDataTicks != 0L || DateTime.UtcNow - startTime <= DataStreamNotStartedTimeout)
                return;
            this.RaiseConnectionLost(StringCache.Get(-1449026120), this.GetLogName(), ticksSinceLastData, DataTimeout);
        }

        private void RaiseConnectionLost(string format, params object[] args)
        {
            if (connectionLostRaised)
            {
                return;
            }
            // Set before logging and invoking handlers, so a handler that calls back into the pump
            // cannot report the loss a second time.
            connectionLostRaised = true;
            DataPump.log.DebugFormat(format, args);

            if (connectionLost != null)
            {
                connectionLost(this, new OnlinePumpConnectionLostEventArgs(DeviceInstanceId));
            }
        }

        /// <summary>
        /// Only queues the record; DumpLoop or Stop writes it to the store. With dumping turned off
        /// nothing is kept.
        /// </summary>
        private void AddDumpData(byte[] data, string type)
        {
            if (!Constants.Settings.DumpData)
            {
                return;
            }
            DumpData dumpData = new DumpData()
            {
                Timestamp = DeviceClock.Now,
                Data = data,
                Type = type
            };
            dumpQueue.Enqueue(dumpData);
        }

        /// <summary>
        /// Polls every 200 ms and writes a batch only when more than 100 records are waiting: 101
        /// queued records are written on the next pass, while 100 stay queued; Stop writes whatever
        /// is left.
        /// </summary>
        private void DumpLoop()
        {
            try
            {
                while (isRunning)
                {
                    if (dumpQueue.Count > 100)
                    {
                        this.FlushDumpData(dumpQueue.Count);
                    }
                    System.Threading.Thread.Sleep(200);
                }
            }
            catch (ThreadAbortException)
            {
                DataPump.log.Info(this.GetLogName() + StringCache.Get(-1449026254));
            }
            catch (Exception ex)
            {
                DataPump.log.Error(this.GetLogName() + StringCache.Get(-1449026283), ex);
            }
        }

        /// <summary>
        /// Takes at most maxCount records. Items another thread enqueues meanwhile wait for the next
        /// flush.
        /// </summary>
        private void FlushDumpData(int maxCount)
        {
            int flushedCount = 0;
            List<DumpData> items = new List<DumpData>();
            // Stops early once the queue is empty, so flushedCount can be below maxCount.
            for (int index = 0; index < maxCount && !dumpQueue.IsEmpty; ++index)
            {
                DumpData result;
                if (dumpQueue.TryDequeue(out result))
                {
                    items.Add(result);
                    ++flushedCount;
                }
            }
            this.dumpStore.Write<DumpData>(items);
            DataPump.log.Debug(string.Format(StringCache.Get(-1449026185), this.GetLogName(), flushedCount));
        }
    }
}
