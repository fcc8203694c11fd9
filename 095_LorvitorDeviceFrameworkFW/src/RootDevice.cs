using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BraneRix.DataEngine.DeviceSupport;
using Lorvitor.ComponentModel;
using Lorvitor.DeviceFrameworkCore;
using Lorvitor.DeviceFrameworkFW.DataPumps;
using Lorvitor.DeviceFrameworkFW.Models;

namespace Lorvitor.DeviceFrameworkFW
{
    /// <summary>
    /// The top of a room's device tree (DeviceFactory.GetRootDevices): it holds the room's devices, and for a recording
    /// hands its online devices, with the pumps their parent devices give, to a Dispatcher over the recording's writer.
    /// </summary>
    public class RootDevice : DeviceBase, IOnlineDevice, IRootDevice
    {
        private readonly List<IDevice> _devices;
        private string _roomName;
        private Dispatcher _dispatcher;
        private OnlineStatus _status;

        public RootDevice(List<IDevice> devices, string roomName)
        {
            _devices = devices ?? new List<IDevice>();
            _roomName = roomName;
        }

        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;

        public override string Name => _roomName;
        public override string TypeID => typeof(RootDevice).FullName;
        public override Version Version => new Version(1, 0);
        public override DeviceCategory Category => DeviceCategory.Other;

        public List<IDevice> Devices => _devices;

        public OnlineStatus Status
        {
            get => _status;
            set
            {
                var old = _status;
                _status = value;
                if (old != value)
                    StatusChanged?.Invoke(this, new OnlineStatusChangeEventArgs(this, StatusMessage, old, value));
            }
        }

        public string StatusMessage { get; set; }
        public bool RequiresInitialization => GetAllOnlineDevices().Any(d => d.RequiresInitialization);
        public bool IsInitialized => GetAllOnlineDevices().All(d => d.IsInitialized);
        TimeSpan? IOnlineDevice.DataTimeout => null;

        /// <summary>The room's name goes to every parent device (access points name their streams with it).</summary>
        public void SetRoomName(string roomName)
        {
            _roomName = roomName;
            _devices.OfType<IParentDevice>().ToList().ForEach(p => p.SetRoomName(roomName));
        }

        /// <summary>Every device of the tree, the children of parent devices included.</summary>
        public List<T> GetAllDevices<T>()
        {
            return AllDevices(_devices).OfType<T>().ToList();
        }

        public List<IOnlineDevice> GetAllOnlineDevices()
        {
            return GetAllDevices<IOnlineDevice>();
        }

        public IImpedanceCheckDevice GetImpedanceCheckDevice()
        {
            return GetAllDevices<IImpedanceCheckDevice>().FirstOrDefault();
        }

        private static IEnumerable<IDevice> AllDevices(IEnumerable<IDevice> devices)
        {
            foreach (var device in devices.Where(d => d != null))
            {
                yield return device;
                if (device is IParentDevice parent && parent.ChildDevices != null)
                    foreach (var child in AllDevices(parent.ChildDevices))
                        yield return child;
            }
        }

        /// <summary>Each online device gets the recording's writer and the template made for its device type.</summary>
        public void Initialize(IRecordingWriter writer, List<RecordingTemplate> recordingTemplates, string recordingId)
        {
            foreach (var device in GetAllOnlineDevices())
            {
                var template = recordingTemplates?.FirstOrDefault(t => t.DeviceType == device.TypeID);
                if (template != null)
                    device.RecordingTemplate = template;
                device.ConnectionMode = ConnectionMode;
            }
        }

        /// <summary>
        /// Starts the recording in the background: a Dispatcher over the writer takes each device with the pump its parent
        /// device gives for it, or the network pump its settings name (none for a device that brings its own transport).
        /// </summary>
        public void StartAsync(IRecordingWriter writer, List<RecordingTemplate> recordingTemplates, string recordingId)
        {
            Initialize(writer, recordingTemplates, recordingId);
            Task.Run(() => Start(writer));
        }

        public void Start(IRecordingWriter writer)
        {
            var dispatcher = new Dispatcher(writer);
            _dispatcher = dispatcher;
            var parents = GetAllDevices<IParentDevice>();
            foreach (var parent in parents)
                dispatcher.AddParent(parent);
            foreach (var device in AllDevices(_devices))
            {
                var pump = parents.Select(p => p.GetDataPump(device.ID)).FirstOrDefault(p => p != null) ?? CreateNetworkPump(device);
                dispatcher.AddDevice(pump, device);
            }
            dispatcher.Start();
            Status = OnlineStatus.Recording;
        }

        /// <summary>The pump of a device reached over the network by itself, at the address its settings hold.</summary>
        private static IDataPump CreateNetworkPump(IDevice device)
        {
            if (!device.Properties.ValueExists("IPAddress"))
                return null;
            var ipAddress = device.Properties["IPAddress"].ToString();
            switch (device.TypeID)
            {
                case DeviceUtilities.DeviceIDs.ResMed_TxLink2:
                    return new TxLink2Pump(device.ID, new TxLink2Config(ipAddress));
                case DeviceUtilities.DeviceIDs.ResMed_TxLink:
                    return new TxLinkPump(device.ID, new TxLinkConfig(ipAddress));
                default:
                    return null;
            }
        }

        public void StopAsync()
        {
            Task.Run(() => Stop());
        }

        public void Stop()
        {
            var dispatcher = _dispatcher;
            _dispatcher = null;
            if (dispatcher == null)
                return;
            dispatcher.Stop();
            Status = OnlineStatus.Offline;
        }

        public void SetStatus(OnlineStatus status, string message)
        {
            StatusMessage = message;
            Status = status;
        }

        public void SetWriter(IRecordingWriter writer) { }
        public void Initialize()
        {
            GetAllOnlineDevices().ForEach(d => d.Initialize());
        }
        public void Start() { }
        public void ReStart()
        {
            GetAllOnlineDevices().ForEach(d => d.ReStart());
        }
        public void Parse(SerializedPackage package)
        {
            _dispatcher?.Dispatch(package);
        }
        public void Parse(JsonSerializedPackage package)
        {
            _dispatcher?.Dispatch(package);
        }
    }
}
