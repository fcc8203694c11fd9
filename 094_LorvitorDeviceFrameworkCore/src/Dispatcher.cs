/*
 * Coordinates a set of online devices and their data pumps on three background threads. Devices
 * registered through AddDevice are kept by ID, hooked to the dispatcher's send, relay and
 * connection-lost handlers, and started. The dispatcher thread then starts pending devices, checks
 * pump connections and marks relay devices offline when their packages stop arriving. Lost
 * connections are handled on BackgroundWorkers that dispose the pump and clear the parents'
 * stopping flag, while two more threads drive the recording writer's sampling-rate work. Start
 * must run before the loops do anything, and Stop winds everything down in a fixed order that
 * Dispose runs first.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;

#endregion

namespace Lorvitor.DeviceFrameworkCore
{
    public class Dispatcher : IDisposable
    {
        /// <summary>
        /// Counts live instances across the process: raised in the constructor, lowered at the end
        /// of Dispose, and used only in log output.
        /// </summary>
        private static int instanceCount;
        private static readonly ILog Log = LogManager.GetLogger(typeof (Dispatcher));
        /// <summary>
        /// Registered devices keyed by device ID, each with its optional data pump and a Started
        /// flag; AddDevice ignores a second device whose ID is already present.
        /// </summary>
        private readonly Dictionary<int, DispatcherDeviceItem> devices;
        /// <summary>
        /// Parents collected by AddParent without duplicates; Start, Stop and RestartDevice set
        /// IsStopping on each of them.
        /// </summary>
        private readonly List<IParentDevice> parents;

        /// <summary>
        /// Access points registered by AddDevice; Stop calls Stop on each one after the devices
        /// have been stopped.
        /// </summary>
        private readonly List<IAccessPoint> accessPoints;

        /// <summary>
        /// The dispatcher thread
        /// </summary>
        private readonly Thread dispatcherThread;

        /// <summary>
        /// The device watcher
        /// </summary>
        private readonly Thread deviceWatcherThread;

        /// <summary>
        /// The sample thread
        /// </summary>
        private readonly Thread sampleThread;

        /// <summary>
        /// Each signal lets Stop wake the matching loop at once instead of waiting out its 1000,
        /// 300 or 1000 ms timeout.
        /// </summary>
        private readonly AutoResetEvent dispatcherSignal = new AutoResetEvent(false);
        private readonly AutoResetEvent deviceWatcherSignal = new AutoResetEvent(false);
        private readonly AutoResetEvent sampleSignal = new AutoResetEvent(false);
        /// <summary>
        /// Time of the latest relayed package per device ID, written by OnRelayData and read by
        /// MonitorSPPDevices; both lock on the dictionary instance itself.
        /// </summary>
        public Dictionary<int, DateTime> SppDevices = new Dictionary<int, DateTime>();
        /// <summary>
        /// Sampling-rate updates run every 2 minutes until 60 minutes after the first update, then
        /// every 5 minutes; SampleLoop switches between them.
        /// </summary>
        private readonly TimeSpan initialSamplingInterval = TimeSpan.FromMinutes(2);
        private readonly TimeSpan regularSamplingInterval = TimeSpan.FromMinutes(5);
        private readonly TimeSpan initialSamplingPeriod = TimeSpan.FromMinutes(60);
        private readonly IRecordingWriter recordingWriter;
        /// <summary>
        /// Running reconnect workers and the device IDs they serve, both guarded by workerLock; an
        /// ID in reconnectingDeviceIds blocks a second reconnect for the same device.
        /// </summary>
        private readonly List<BackgroundWorker> reconnectWorkers = new List<BackgroundWorker>();
        private readonly List<int> reconnectingDeviceIds = new List<int>();
        private readonly object deviceLock = new object();
        private readonly object workerLock = new object();
        /// <summary>
        /// stopped makes later Stop calls return at once and makes Dispatch, OnSendToDevice and
        /// OnRelayData drop their work; running is what ends the three thread loops.
        /// </summary>
        private bool stopped;

        /// <summary>
        /// Set by AddDevice so the next StartPendingDevices pass looks for unstarted entries;
        /// cleared at the end of that pass.
        /// </summary>
        private volatile bool devicesAdded;

        // stop signal for thread
        private volatile bool running = true;
        private TimeSpan sppDeviceTimeout;
        private bool isReplaying;

        /// <summary>
        /// Builds the three threads without starting them; Start launches them, and since a Thread
        /// object can be started only once, a second call to Start makes Thread.Start throw
        /// ThreadStateException.
        /// </summary>
        public Dispatcher(IRecordingWriter writer)
        {
            instanceCount++;
            Log.Info(string.Format("Dispatcher constructor with instance count {0}", instanceCount));
            // We need to set dispatcher value here if there is no configuration in XML
            SppDeviceTimeout = TimeSpan.FromSeconds(5);
            dispatcherThread = new Thread(DispatcherLoop);
            deviceWatcherThread = new Thread(DeviceWatcherLoop);
            sampleThread = new Thread(SampleLoop);
            recordingWriter = writer;
            parents = new List<IParentDevice>();
            accessPoints = new List<IAccessPoint>();
            devices = new Dictionary<int, DispatcherDeviceItem>();
        }

        /// <summary>
        /// Gets or sets the SPP device timeout.
        /// </summary>
        /// <value>The SPP device timeout.</value>
        public TimeSpan SppDeviceTimeout
        {
            get { return sppDeviceTimeout; }
            set { sppDeviceTimeout = value; }
        }

        public bool IsReplaying
        {
            get { return isReplaying; }
            set { isReplaying = value; }
        }


        #region IDisposable Members

        /// <summary>
        /// Stop runs first to end the loops and stop devices and pumps. Then, under deviceLock,
        /// every handler that AddDevice attached is removed, with failures swallowed so one device
        /// cannot halt the cleanup of the rest, and all collections are emptied, leaving the
        /// instance with no devices.
        /// </summary>
        public void Dispose()
        {
            Stop();

            Log.DebugFormat("Dispatcher.Dispose() using lock");
            lock (deviceLock)
            {
                foreach (var item in devices.Values)
                {
                    if (item.Device != null)
                    {
                        try
                        {
                            var d = item.Device as IOnlineMessagingDevice;
                            if (d != null)
                            {
                                d.SendToDevice -= OnSendToDevice;
                            }

                            var o = item.Device as IOnlineConnectedDevice;
                            if (o != null)
                            {
                                o.ConnectionLost -= OnDeviceConnectionLost;
                            }

                            var r = item.Device as IOnlineRelayDevice;
                            if (r != null)
                            {
                                r.RelayData -= OnRelayData;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                devices.Clear();
                parents.Clear();
                accessPoints.Clear();
                SppDevices.Clear();
                reconnectWorkers.Clear();
                reconnectingDeviceIds.Clear();
            }
            instanceCount--;
            Log.Debug(string.Format("Dispatcher.Dispose returned, refcount {0}", instanceCount));
        }

        #endregion

        /// <summary>
        /// Returns true when FirstOrDefault finds no device whose status is Offline, which includes
        /// an empty dictionary. The second test re-reads the found device's status, so it passes
        /// only if that device turned Online in between.
        /// </summary>
        private bool AreDevicesOnline()
        {
            lock (deviceLock)
            {
                var offlineItem = devices.Values.FirstOrDefault(item => item.Device.Status == OnlineStatus.Offline);
                return offlineItem == null || offlineItem.Device.Status == OnlineStatus.Online;
            }
        }

        /// <summary>
        /// Calls UpdateSamplingrate once the current interval has passed and devices are ready,
        /// meaning all online or replaying. Example: the interval starts at 2 min, so the first
        /// update comes after more than 2 min. Once more than 60 min have passed since that first
        /// update, the interval becomes 5 min for good. firstUpdate uses DateTime.MinValue to mean
        /// no update yet.
        /// </summary>
        private void SampleLoop()
        {
            try
            {
                var lastUpdate = DeviceClock.Now;
                var firstUpdate = DateTime.MinValue;
                var interval = initialSamplingInterval;
                while (running)
                {
                    var ready = IsReplaying || AreDevicesOnline();
                    var elapsed = DeviceClock.Now - lastUpdate;
                    if (elapsed > interval && ready)
                    {
                        Log.Info(string.Format("Updating sampling rate at {0}, elapsed {1}", DeviceClock.Now, elapsed));
                        recordingWriter.UpdateSamplingrate();
                        lastUpdate = DeviceClock.Now;
                        if (firstUpdate == DateTime.MinValue)
                        {
                            firstUpdate = DeviceClock.Now;
                        }
                    }

                    if (firstUpdate != DateTime.MinValue && DeviceClock.Now - firstUpdate > initialSamplingPeriod)
                    {
                        interval = regularSamplingInterval;
                    }

                    // While replaying the loop does not wait at all and polls again immediately;
                    // otherwise it sleeps up to 1 s or until Stop sets sampleSignal.
                    if (!IsReplaying)
                    {
                        sampleSignal.WaitOne(TimeSpan.FromMilliseconds(1000));
                    }
                }
            }
            catch (ThreadAbortException)
            {
                Log.Info("Sample counter thread was aborted");
            }
            catch (Exception ex)
            {
                Log.Error("Unhandled exception in sample counter thread", ex);
                // Lets the exception escape the thread after logging, unlike the other two loops,
                // which only log.
                throw;
            }
        }

        /// <summary>
        /// Asks the recording writer to gather sampling-rate samples whenever at least 5 s have
        /// passed on DeviceClock since the last gather. It wakes every 300 ms, or without any wait
        /// while replaying.
        /// </summary>
        private void DeviceWatcherLoop()
        {
            try
            {
                var lastGather = DeviceClock.Now;
                while (running)
                {
                    if ((DeviceClock.Now - lastGather).TotalSeconds >= 5)
                    {
                        recordingWriter.GatherSamplesForSamplingRate();
                        lastGather = DeviceClock.Now;
                    }

                    if (!IsReplaying)
                    {
                        deviceWatcherSignal.WaitOne(TimeSpan.FromMilliseconds(300));
                    }
                }
            }
            catch (ThreadAbortException)
            {
                Log.Info("Device watcher thread was aborted");
            }
            catch (Exception ex)
            {
                Log.Error("Unhandled exception in device watcher thread", ex);
            }
        }

        /// <summary>
        /// Registers the device, then attaches the pump to the entry keyed by
        /// pump.DeviceInstanceId; AddPump does nothing if no entry has that ID. The pump takes the
        /// device's DataTimeout only when device and pump share an ID, and both are started only
        /// when the device is an IOnlineDevice and a pump was given.
        /// </summary>
        public void AddDevice(IDataPump pump, IDevice device)
        {
            AddDevice(device);
            if (pump != null)
            {
                AddPump(pump.DeviceInstanceId, pump);
            }

            var onlineDevice = device as IOnlineDevice;

            // Set the timeout if the device asks for one
            if (onlineDevice != null && pump != null)
            {
                // and it's the true device connection - not the command pump
                if (device.ID == pump.DeviceInstanceId)
                {
                    if (onlineDevice.DataTimeout.HasValue)
                    {
                        pump.DataTimeout = onlineDevice.DataTimeout.Value;
                    }
                }
                // and start the device stuff
                onlineDevice.Start();
                pump.Start();
            }
        }

        /// <summary>
        /// Binds the pump to an existing device entry and subscribes to its ConnectionLost so a
        /// lost link starts a reconnect; a null pump or an unknown ID leaves everything unchanged.
        /// The pump also receives this dispatcher as its Dispatcher.
        /// </summary>
        public void AddPump(int deviceInstaceId, IDataPump pump)
        {
            if (pump == null)
            {
                return;
            }

            var item = CheckForDevice(deviceInstaceId);

            if (item != null)
            {
                // Update the server
                item.DataPump = pump;
            }
            else
            {
                Log.Debug(string.Format("Found no device with id {0}", deviceInstaceId));
                return;
            }

            pump.ConnectionLost += OnPumpConnectionLost;
            pump.Dispatcher = this;
        }

        /// <summary>
        /// Under deviceLock, adds only IOnlineDevice instances that are not IRootDevice and whose
        /// ID is new. Each one gets the send, connection-loss and relay handlers matching the
        /// interfaces it implements, receives the recording writer, and is started unless it is an
        /// IVideoDevice. Parent and access-point registration happen for every device, added or
        /// not.
        /// </summary>
        public void AddDevice(IDevice device)
        {
            lock (deviceLock)
            {
                // Set even when nothing is added, so the next StartPendingDevices pass scans for
                // entries whose Started is still false, as it is on every new entry.
                devicesAdded = true;

                var ret = device as IOnlineDevice;

                // Do we need to add the device
                if (ret != null && !devices.ContainsKey(device.ID) && !(ret is IRootDevice))
                {
                    var item = new DispatcherDeviceItem
                    {
                        Id = device.ID,
                        Device = ret
                    };

                    devices.Add(device.ID, item);

                    var md = ret as IOnlineMessagingDevice;
                    if (md != null)
                    {
                        md.SendToDevice += OnSendToDevice;
                    }

                    var cd = ret as IOnlineConnectedDevice;
                    if (cd != null)
                    {
                        cd.ConnectionLost += OnDeviceConnectionLost;
                    }

                    var rd = ret as IOnlineRelayDevice;
                    if (rd != null)
                    {
                        rd.RelayData += OnRelayData;
                    }

                    ret.SetWriter(recordingWriter);
                    if (!(ret is IVideoDevice))
                    {
                        ret.Start();
                    }
                }

                var parent = device as IParentDevice;

                // We need to add as parent
                AddParent(parent);

                var accessParent = device as IAccessPoint;

                if (accessParent != null)
                {
                    // Contains keeps an access point from being listed twice when the same device
                    // is added again.
                    if (!accessPoints.Contains(accessParent))
                    {
                        accessPoints.Add(device as IAccessPoint);
                    }
                }
            }
        }

        /// <summary>
        /// Both connection-lost events end in StartReconnect, keyed by the device ID carried in the
        /// event.
        /// </summary>
        private void OnPumpConnectionLost(object sender, OnlinePumpConnectionLostEventArgs e)
        {
            Log.DebugFormat("DataPump connection lost for device with id:{0}", e.DeviceId);
            StartReconnect(e.DeviceId);
        }

        private void OnDeviceConnectionLost(object sender, OnlineConnectionLostEventArgs e)
        {
            Log.DebugFormat("Connection lost for device type:{0}", e.Device.TypeID);
            StartReconnect(e.Device.ID);
        }

        /// <summary>
        /// Runs until Stop clears running. Each pass starts pending devices, asks every attached
        /// pump to check its connection and marks silent relay devices offline, then waits up to 1
        /// s or until dispatcherSignal is set.
        /// </summary>
        private void DispatcherLoop(object state)
        {
            try
            {
                while (running)
                {
                    // First loop
                    StartPendingDevices();
                    {
                        // Takes a snapshot with ToArray under deviceLock because AddDevice may
                        // change the dictionary from another thread during iteration.
                        DispatcherDeviceItem[] snapshot;
                        lock (deviceLock)
                        {
                            snapshot = devices.Values.ToArray();
                        }
                        foreach (var item in snapshot.Where(d => d.DataPump != null))
                        {
                            item.DataPump.CheckConnection();
                        }
                        // Monitor the SPP devices
                        MonitorSPPDevices();
                    }

                    // Wait any time something new is to be done
                    dispatcherSignal.WaitOne(TimeSpan.FromMilliseconds(1000));
                }
            }
            catch (ThreadAbortException tbe)
            {
                Log.Info("Dispatcher thread was aborted");
            }
            catch (Exception ex)
            {
                Log.Error("Unhandled exception during monitoring the system", ex);
            }
        }

        /// <summary>
        /// Monitoring the spp devices
        /// </summary>
        public void MonitorSPPDevices()
        {
            KeyValuePair<int, DateTime>[] deviceTimes;
            lock (SppDevices)
            {
                deviceTimes = SppDevices.ToArray();
            }

            foreach (var deviceTime in deviceTimes)
            {
                if ((DateTime.Now - deviceTime.Value).TotalSeconds > SppDeviceTimeout.TotalSeconds)
                {
                    var item = CheckForDevice(deviceTime.Key);

                    if (item != null &&
                        item.Device.Status.NotIn(OnlineStatus.Offline, OnlineStatus.Online_only_devices))
                    {
                        item.Device.Status = OnlineStatus.Offline;
                    }
                }
            }
        }

        /// <summary>
        /// The ID check and the worker list are changed under workerLock, as on completion and during Stop.
        /// </summary>
        private void StartReconnect(int deviceId)
        {
            lock (workerLock)
            {
                if (reconnectingDeviceIds.Contains(deviceId))
                {
                    Log.DebugFormat("Reconnect for deviceId:{0} is already running", deviceId);
                    return;
                }

                // The ID is reserved inside the same lock as the check, so two loss events for one
                // device cannot both pass it.
                reconnectingDeviceIds.Add(deviceId);
            }

            // Each reconnect runs on its own BackgroundWorker with the device ID as argument; it
            // is listed in reconnectWorkers before running so Stop can cancel it.
            var device = new BackgroundWorker();
            device.WorkerSupportsCancellation = true;
            device.DoWork += OnReconnectWork;
            device.RunWorkerCompleted += OnReconnectCompleted;
            lock (workerLock)
            {
                reconnectWorkers.Add(device);
            }
            device.RunWorkerAsync(deviceId);
        }

        /// <summary>
        /// Runs after OnReconnectWork and frees the device ID, which that method copied into
        /// e.Result before anything else, so a later connection loss can start a new reconnect.
        /// </summary>
        private void OnReconnectCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                lock (workerLock)
                {
                    var w = (BackgroundWorker) sender;

                    if (reconnectWorkers.Contains(w))
                    {
                        reconnectWorkers.Remove(w);
                    }

                    if (reconnectingDeviceIds.Contains((int) e.Result))
                    {
                        reconnectingDeviceIds.Remove((int) e.Result);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("DeviceDisconnectedWorkerCompleted threw an Exception", ex);
            }
        }

        /// <summary>
        /// Detaches and disposes the device's pump and clears it from the entry; an unknown ID or a
        /// device without a pump ends here. Unless the device is Stopping or Online_only_devices,
        /// it is set Offline and RestartDevice is called.
        /// </summary>
        private void OnReconnectWork(object sender, DoWorkEventArgs e)
        {
            // Set first so OnReconnectCompleted always gets the ID back, even when the rest
            // returns early.
            e.Result = e.Argument;

            try
            {
                var deviceId = (int) e.Argument;
                var item = CheckForDevice(deviceId);

                if (item != null && item.DataPump != null)
                {
                    Log.DebugFormat("Disposing datapump for device with type:{0}",
                        item.Device.TypeID);
                    item.DataPump.ConnectionLost -= OnPumpConnectionLost;
                    item.DataPump.Dispose();
                    item.DataPump = null;
                }
                else
                {
                    Log.Debug(string.Format("No device with id:{0} or device type has no serialTransport", deviceId));
                    return;
                }

                if (!e.Cancel &&
                    !item.Device.Status.In(OnlineStatus.Stopping, OnlineStatus.Online_only_devices))
                {
                    item.Device.Status = OnlineStatus.Offline;
                    Log.InfoFormat("Restarting datapump for device with name:{0}", item.Device.Name);
                    Thread.Sleep(1);
                    RestartDevice(item.Id);
                }
            }
            catch (Exception ex)
            {
                Log.Error("DeviceDisconnectedWorker threw an Exception", ex);
            }
        }

        /// <summary>
        /// Looks up the device and, if it is found, clears IsStopping on every registered parent;
        /// with no matching device nothing changes.
        /// </summary>
        private void RestartDevice(int requestedId)
        {
            var deviceId = -1;
            var requested = requestedId;
            TimeSpan? timeout = null;
            var item = CheckForDevice(requested);
            if (item == null)
            {
                Log.Info(string.Format("No device found for id:{0} - no restart should be done", requested));
                return;
            }

            Log.DebugFormat("Restarting datapump for device with name:{0}", item.Device.Name);
            timeout = item.Device.DataTimeout;
            deviceId = item.Device.ID;

            if (deviceId != -1)
            {
                parents.ForEach(parent =>
                {
                    var ids = new[] {requested};
                    foreach (var id in ids)
                    {
                        parent.IsStopping = false;
                    }
                });
            }
        }


        /// <summary>
        /// De thread en de producerende workers worden gestart
        /// </summary>
        public void Start()
        {
            // Clears leftover reconnect state before the threads start, so IDs reserved before a
            // Stop do not block new reconnects.
            stopped = false;
            lock (workerLock)
            {
                reconnectWorkers.Clear();
                reconnectingDeviceIds.Clear();
            }

            // Start threads
            dispatcherThread.Start();
            deviceWatcherThread.Start();
            sampleThread.Start();

            // Start streams
            foreach (var parent in parents)
            {
                parent.IsStopping = false;
            }

            // Start children data. fe the system is restarted
            StartPendingDevices();
        }

        /// <summary>
        /// Does nothing unless AddDevice has run since the last pass. Otherwise it copies the
        /// unstarted entries under deviceLock and, outside the lock, starts each entry's pump if it
        /// has one and then its device, logging each failure separately. Started is set even when a
        /// start threw, so a failing device is not retried on later passes.
        /// </summary>
        private void StartPendingDevices()
        {
            if (!devicesAdded)
            {
                return;
            }

            DispatcherDeviceItem[] items;
            lock (deviceLock)
            {
                items = devices.Values.Where(item => !item.Started).ToArray();
            }
            Log.Info("Starting devices");
            foreach (var item in items)
            {
                try
                {
                    item.DataPump?.Start();
                }
                catch (Exception ex)
                {
                    Log.Error("Start pump threw an Exception", ex);
                }

                try
                {
                    item.Device.Start();
                }
                catch (Exception ex)
                {
                    Log.Error("Start device threw an Exception", ex);
                }

                item.Started = true;
            }

            devicesAdded = false;
        }

        /// <summary>
        /// De thread wordt gestopt en alle aktieve workers worden onderbroken
        /// </summary>
        public void Stop()
        {
            // Stop order: signal the loops to end, cancel reconnect workers, tell parents to stop,
            // join each thread for up to 100 ms and Abort it otherwise, then stop devices, access
            // points and finally pumps. Later calls return at once until Start clears stopped.
            if (stopped)
            {
                return;
            }

            Log.Info("Stopping");
            // Clearing running and setting the three signals lets each loop exit on its next check
            // instead of after its wait timeout.
            running = false;
            dispatcherSignal.Set();
            deviceWatcherSignal.Set();
            sampleSignal.Set();

            // Stop all worker threads
            lock (workerLock)
            {
                foreach (var w in reconnectWorkers)
                {
                    w.CancelAsync();
                }
            }

            // First of all allow all parents to stop
            foreach (var parent in parents)
            {
                parent.IsStopping = true;
            }

            // Wait for thread to end and abort when it does not do it by itself
            try
            {
                Log.Info("Stopping dispatcher thread");
                if (!dispatcherThread.Join(TimeSpan.FromMilliseconds(100)))
                {
                    dispatcherThread.Abort();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Stopping dispatcher thread threw an Exception", ex);
            }

            // Wait for device watcher thread to end and abort when it does not do it by itself
            try
            {
                Log.Info("Stopping device watcher thread");
                if (!deviceWatcherThread.Join(TimeSpan.FromMilliseconds(100)))
                {
                    deviceWatcherThread.Abort();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Stopping device watcher thread threw an Exception", ex);
            }

            // Wait for sample counter thread to end and abort when it does not do it by itself
            try
            {
                Log.Info("Stopping sample counter thread");
                if (!sampleThread.Join(TimeSpan.FromMilliseconds(100)))
                {
                    sampleThread.Abort();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Stopping sample counter thread threw an Exception", ex);
            }


            // Allow all devices to stop
            lock (deviceLock)
            {
                foreach (var item in devices.Values)
                {
                    try
                    {
                        // Started is reset so StartPendingDevices treats the device as unstarted
                        // again.
                        item.Device.Stop();
                        item.Started = false;
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Stopping device with id" + item.Id, ex);
                    }
                }
            }
            // Force stopping of all accesspoints
            accessPoints.ForEach(accessPoint => accessPoint.Stop());

            // Now allow the system stop element and kill them if needed
            lock (deviceLock)
            {
                foreach (var item in devices.Values.Where(d => d.DataPump != null))
                {
                    try
                    {
                        // The handler is removed before Stop and Dispose so that a ConnectionLost
                        // raised while the pump shuts down does not reach StartReconnect.
                        item.DataPump.ConnectionLost -= OnPumpConnectionLost;
                        item.DataPump.Stop();
                        item.DataPump.Dispose();
                        item.DataPump = null;
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Stopping data pump with id" + item.Id, ex);
                    }
                }
            }

            stopped = true;
        }

        /// <summary>
        /// Hands a package to the device with the package's DeviceID. An unknown ID makes the
        /// indexer throw KeyNotFoundException, which is logged, and the package is dropped; after
        /// Stop, packages are dropped without logging.
        /// </summary>
        public void Dispatch(SerializedPackage package)
        {
            if (stopped)
            {
                return;
            }

            DispatcherDeviceItem item = null;

            try
            {
                item = devices[package.DeviceID];
            }
            catch (Exception e)
            {
                Log.Error("Fetching device id threw an Exception", e);
            }

            if (item != null)
            {
                item.Device.Parse(package);
            }
        }

        /// <summary>
        /// Same routing for JSON packages, but here the try also covers Parse, so an exception from
        /// the device's parser is logged with the same message.
        /// </summary>
        public void Dispatch(JsonSerializedPackage package)
        {
            if (stopped)
            {
                return;
            }
            try
            {
                var item = devices[package.DeviceID];
                item?.Device.Parse(package);
            }
            catch (Exception e)
            {
                Log.Error("Fetching device id threw an Exception", e);
            }
        }

        /// <summary>
        /// Forwards a device's outgoing bytes to the pump of the entry keyed by e.DeviceInstanceId.
        /// Nothing is written when the ID is unknown or the entry has no pump at that moment, for
        /// example while a reconnect has cleared it.
        /// </summary>
        private void OnSendToDevice(object sender, WriteToDeviceArs e)
        {
            if (stopped)
            {
                Log.Debug("Discarding write since dispatcher is turned off");
                return;
            }

            DispatcherDeviceItem item = null;

            try
            {
                item = devices[e.DeviceInstanceId];
            }
            catch (Exception ex)
            {
                Log.Error("test id threw an Exception", ex);
            }

            item?.DataPump?.Write(e.Data);
        }

        /// <summary>
        /// Stamps the relayed package's device with DateTime.Now, which MonitorSPPDevices compares
        /// against SppDeviceTimeout, then dispatches the package; a null event or null payload is
        /// ignored.
        /// </summary>
        private void OnRelayData(object sender, EventArgs<SerializedPackage> e)
        {
            if (stopped)
            {
                return;
            }

            if (e?.Data != null)
            {
                //Update the DateTime of the most recent package received by a device
                lock (SppDevices)
                {
                    SppDevices[e.Data.DeviceID] = DateTime.Now;
                }
                Dispatch(e.Data);
            }
        }


        /// <summary>
        /// Returns the entry for the ID, or null when there are no devices or the ID is missing; a
        /// missing ID is logged from the caught KeyNotFoundException.
        /// </summary>
        private DispatcherDeviceItem CheckForDevice(int deviceId)
        {
            if (devices == null || devices.None())
            {
                return null;
            }

            lock (deviceLock)
            {
                DispatcherDeviceItem ret = null;
                try
                {
                    ret = devices[deviceId];
                }
                catch (Exception e)
                {
                    Log.Error("test id threw an Exception", e);
                }

                return ret;
            }
        }

        /// <summary>
        /// Ignores null and any parent already in the list.
        /// </summary>
        public void AddParent(IParentDevice parent)
        {
            if (parent != null && !parents.Contains(parent))
            {
                parents.Add(parent);
            }
        }
    }
}
