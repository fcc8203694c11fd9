/*
 * Groups several devices into one online device. It keeps a list of entries naming members by
 * device ID and serial, resolves them through the IDevices lookup given to SetDevices, and fans
 * out Context, Recording, Initialize, Start and Stop to those members. Subclasses do their own
 * work in OnInitializeDevice, OnStartDevice and OnStopDevice, which run before the members are
 * touched, and can add extra members through OnPopulatingDevices. The entry list is guarded by
 * locking the list object itself. Entries are saved and loaded as one string under the "Devices"
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using System.Threading;
using BraneRix.CommonStrings;

namespace BraneRix.DataEngine.DeviceSupport
{
    public abstract class CompositeDevice : DeviceBase, ICompositeDevice, IOnlineDevice
    {
        /// <summary>
        /// Locked with Monitor on itself by the public accessors; LoadEntries and OnSaveSettings
        /// use it without the lock.
        /// </summary>
        private List<CompositeDeviceEntry> m_entries = new List<CompositeDeviceEntry>();
        /// <summary>
        /// Starts as Initializing and changes only through SetStatus.
        /// </summary>
        private OnlineStatus m_status = OnlineStatus.Initializing;
        /// <summary>
        /// Set by SetDevices. FindDevice, and Devices whenever an enabled entry exists, dereference
        /// it, so it must be set first or they throw NullReferenceException.
        /// </summary>
        private IDevices m_devices;
        private IOnlineDeviceContext m_context;

        protected CompositeDevice()
        {
        }

        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;

        public event EventHandler<OnlineConnectionLostEventArgs> ConnectionLost;

        public event EventHandler<WaitingForDeviceEventArgs> WaitingForDevice;

        public event EventHandler<OnlineRecordingStoppedEventArgs> RecordingStopped;

        protected IDevices GetDevices()
        {
            return this.m_devices;
        }

        public CompositeDeviceEntry[] DeviceEntries
        {
            get
            {
                // Copies the list under the lock so callers can enumerate the result while entries
                // are added or removed.
                CompositeDeviceEntry[] snapshot = null;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this.m_entries, ref lockTaken);
                    snapshot = this.m_entries.ToArray();
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this.m_entries);
                }
                return snapshot;
            }
        }

        /// <summary>添加新的设备</summary>
        public void Add(CompositeDeviceEntry entry)
        {
            // An entry whose DeviceID and Serial match an existing one is ignored. The check takes
            // and releases its own lock before the add below, so two concurrent calls with the
            // same pair can both pass it.
            if (this.Find(entry.DeviceID, entry.Serial) != null)
                return;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.m_entries, ref lockTaken);
                // New entries always start enabled, as in LoadEntries.
                entry.Enabled = true;
                this.m_entries.Add(entry);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(this.m_entries);
            }
        }

        /// <summary>删除设备</summary>
        public bool Remove(CompositeDeviceEntry entry)
        {
            bool removed = false;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.m_entries, ref lockTaken);
                // Uses the list's default equality, so another entry with the same ID and serial
                // is removed only if CompositeDeviceEntry's Equals treats it as equal.
                removed = this.m_entries.Remove(entry);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(this.m_entries);
            }
            return removed;
        }

        public bool Remove(string deviceID, string serialNumber)
        {
            // Looks up by ID and serial, then removes that exact instance; returns false when
            // nothing matches.
            CompositeDeviceEntry compositeDeviceEntry = this.Find(deviceID, serialNumber);
            if (compositeDeviceEntry != null)
                return this.Remove(compositeDeviceEntry);
            return false;
        }

        public void Clear()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.m_entries, ref lockTaken);
                this.m_entries.Clear();
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(this.m_entries);
            }
        }

        /// <summary>查找对应的设备</summary>
        public CompositeDeviceEntry Find(string deviceID)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.m_entries, ref lockTaken);
                // Returns the first entry with this ID, whatever its serial, or null.
                return this.m_entries.Find((Predicate<CompositeDeviceEntry>)(entry => entry.DeviceID == deviceID));
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(this.m_entries);
            }
        }

        public CompositeDeviceEntry Find(string deviceID, string serialNumber)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.m_entries, ref lockTaken);
                return this.m_entries.Find((Predicate<CompositeDeviceEntry>)(entry => entry.DeviceID == deviceID && entry.Serial == serialNumber));
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(this.m_entries);
            }
        }

        public virtual void SetDevices(IDevices devices)
        {
            this.m_devices = devices;
        }

        public IDevice FindDevice(CompositeDeviceEntry entry)
        {
            // Passes serial first, then device ID, the same argument order Devices uses.
            return this.m_devices.Find(entry.Serial, entry.DeviceID);
        }

        public virtual IDevice[] Devices
        {
            get
            {
                // Builds a new array on each read. Enabled entries are resolved through m_devices,
                // and only online or virtual devices are kept, so disabled, unresolved or other
                // devices drop out. The subclass's extras are appended after the lock is released.
                List<IDevice> list = new List<IDevice>();
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this.m_entries, ref lockTaken);
                    foreach (CompositeDeviceEntry compositeDeviceEntry in this.m_entries)
                    {
                        if (compositeDeviceEntry.Enabled)
                        {
                            IDevice device = this.m_devices.Find(compositeDeviceEntry.Serial, compositeDeviceEntry.DeviceID);
                            if (device != null && (device is IOnlineDevice || device is IVirtualDevice))
                                list.Add(device);
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this.m_entries);
                }
                IDevice[] collection = this.OnPopulatingDevices();
                if (collection != null)
                    list.AddRange((IEnumerable<IDevice>)collection);
                return list.ToArray();
            }
        }

        protected virtual IDevice[] OnPopulatingDevices()
        {
            // The default null adds no extra members.
            return (IDevice[])null;
        }

        public virtual OnlineStatus Status
        {
            get
            {
                return this.m_status;
            }
        }

        /// <summary>由于是复合设备,因此设备中没有驱动支持</summary>
        public bool IsSupportDevice
        {
            get
            {
                return false;
            }
        }

        protected override void OnRecordingSet()
        {
            // Members are updated here only when the recording is cleared to null. A non-null
            // recording reaches them in Initialize and Start, which assign it again. A member that
            // throws is skipped.
            base.OnRecordingSet();
            if (this.Recording != null)
                return;
            foreach (IDevice device in this.Devices)
            {
                try
                {
                    device.Recording = this.Recording;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Replaces all entries with those parsed from the settings string and enables each. It
        /// doesn't lock, and OnLoadSettings calls it only while the list is empty.
        /// </summary>
        private void LoadEntries(string value)
        {
            this.m_entries.Clear();
            this.m_entries.AddRange((IEnumerable<CompositeDeviceEntry>)CompositeDeviceEntry.FromString(value));
            foreach (CompositeDeviceEntry compositeDeviceEntry in this.m_entries)
                compositeDeviceEntry.Enabled = true;
        }

        protected void RaiseWaitingForDevice(TimeSpan timeoutTime, TimeSpan span)
        {
            // Does nothing without handlers; otherwise passes both time spans on unchanged.
            if (this.WaitingForDevice == null)
                return;
            WaitingForDeviceEventArgs e = new WaitingForDeviceEventArgs((IOnlineDevice)this, timeoutTime, span);
            this.WaitingForDevice(this, e);
        }

        protected bool RaiseConnectionLost()
        {
            // Returns true only when a handler marks the event Handled; with no handlers it
            // returns false.
            if (this.ConnectionLost != null)
            {
                OnlineConnectionLostEventArgs e = new OnlineConnectionLostEventArgs((IDevice)this);
                this.ConnectionLost(this, e);
                if (e.Handled)
                    return true;
            }
            return false;
        }

        protected void RaiseRecordingStopped(string message)
        {
            if (this.RecordingStopped == null)
                return;
            OnlineRecordingStoppedEventArgs e = new OnlineRecordingStoppedEventArgs((IDevice)this, message);
            this.RecordingStopped(this, e);
        }

        /// <summary>初始化设备</summary>
        public void Initialize()
        {
            // A missing context reports Error but doesn't end the call, so OnInitializeDevice
            // still runs with null and decides whether to go on.
            if (this.m_context == null)
                this.SetStatus(OnlineStatus.Error, Strings.RecordingContextMissing);
            if (!this.OnInitializeDevice(this.m_context))
                return;
            // Each member gets this device's recording and, if online, the shared context before
            // its Initialize. An exception from one member is swallowed so the rest still run.
            foreach (IDevice device in this.Devices)
            {
                try
                {
                    device.Recording = this.Recording;
                    IOnlineDevice onlineDevice = device as IOnlineDevice;
                    if (onlineDevice != null)
                    {
                        onlineDevice.Context = this.m_context;
                        onlineDevice.Initialize();
                    }
                }
                catch
                {
                }
            }
        }

        protected abstract bool OnInitializeDevice(IOnlineDeviceContext context);

        /// <summary>开始设备</summary>
        public void Start()
        {
            if (this.m_context == null)
                this.SetStatus(OnlineStatus.Error, Strings.RecordingContextMissing);
            // Members are started only after OnStartDevice returns true. Each member's failure is
            // swallowed, and Running is reported even if some member failed.
            if (!this.OnStartDevice(this.m_context))
                return;
            foreach (IDevice device in this.Devices)
            {
                try
                {
                    device.Recording = this.Recording;
                    IOnlineDevice onlineDevice = device as IOnlineDevice;
                    if (onlineDevice != null)
                        onlineDevice.Start();
                }
                catch
                {
                }
            }
            this.SetStatus(OnlineStatus.Running, Strings.StartingDevice);
        }

        protected abstract bool OnStartDevice(IOnlineDeviceContext context);

        /// <summary>结束设备</summary>
        public void Stop()
        {
            // Unlike Initialize and Start, the member Stop calls aren't wrapped. An exception from
            // one ends the loop and Terminated is never set.
            this.OnStopDevice();
            foreach (IDevice device in this.Devices)
            {
                IOnlineDevice onlineDevice = device as IOnlineDevice;
                if (onlineDevice != null)
                    onlineDevice.Stop();
            }
            this.SetStatus(OnlineStatus.Terminated, Strings.TerminatingDevice);
        }

        protected abstract void OnStopDevice();

        protected void SetStatus(OnlineStatus status, string message, int trialCount = -1)
        {
            // Stores the status before raising StatusChanged, so Status is already current inside
            // handlers. Handler exceptions are swallowed. trialCount defaults to -1.
            this.m_status = status;
            if (this.StatusChanged == null)
                return;
            try
            {
                this.StatusChanged(this, new OnlineStatusChangeEventArgs((IOnlineDevice)this, message, trialCount));
            }
            catch
            {
            }
        }

        protected override void OnLoadSettings(PropertyBag properties)
        {
            // Loads only while no entries exist and a string "Devices" value is present, so
            // entries added in code aren't overwritten.
            if (this.DeviceEntries.Length != 0 || !properties.ValueExists("Devices", typeof(string)))
                return;
            this.LoadEntries((string)properties["Devices"]);
        }

        protected override void OnSaveSettings(PropertyBag properties)
        {
            // Writes all entries, disabled ones included, as one string through
            // CompositeDeviceEntry.ToString.
            properties["Devices"] = CompositeDeviceEntry.ToString(this.m_entries.ToArray());
        }

        /// <summary>指定或获取设备的记录上下文</summary>
        public IOnlineDeviceContext Context
        {
            get
            {
                return this.m_context;
            }
            set
            {
                // Also pushes the context to every online member Devices lists now; members listed
                // later get it in Initialize.
                this.m_context = value;
                foreach (IOnlineDevice onlineDevice in this.Devices.OfType<IOnlineDevice>())
                    onlineDevice.Context = this.m_context;
            }
        }

        public virtual bool IsInitialized
        {
            get
            {
                // Always true unless a subclass overrides it.
                return true;
            }
        }

        /// <summary>指明本设备是否单机采集设备</summary>
        public abstract bool IsStandaloneDevice { get; }

        /// <summary>获取是否需要进行初始化操作</summary>
        public abstract bool RequiresInitilization { get; }
    }
}
