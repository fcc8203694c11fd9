using log4net;
using log4net.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.Network;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using Lorvitor.SystemUtilities.Extensions;
using System.Threading.Tasks;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Aggregates plug-in device listeners, keeps the list of scanned devices and relays add and
    /// remove events; _syncRoot guards the scanned list and listener snapshots.
    /// </summary>
    public class Devices : IDevices
    {
        private const int HTTP_TIMEOUT = 3000;

        private readonly IRoomAndDeviceManager _roomDeviceManager;
        private readonly object _syncRoot = new object();
        private readonly List<IDeviceListenerPlugin> _deviceListenerPlugins = new List<IDeviceListenerPlugin>();
        private readonly List<IDeviceListener> _deviceListeners = new List<IDeviceListener>();
        private readonly List<DeviceInformation> _scannedDevices = new List<DeviceInformation>();

        /// <summary>
        /// Flag if an UPnPScan is in progress.
        /// </summary>
        private volatile bool _upnpScanInProgress;
        private static readonly ILog _logger = LogManager.GetLogger(typeof(Devices));

        public Devices(IDeviceListenerPlugin[] deviceListenerPlugins, IRoomAndDeviceManager roomDeviceManager)
        {
            _roomDeviceManager = roomDeviceManager;

            if (deviceListenerPlugins != null)
            {
                _deviceListenerPlugins.AddRange(deviceListenerPlugins);
            }

            // Listeners are created once here; plug-ins refusing with a LicenseException are left
            // out.
            CreateDeviceListeners();
        }

        /// <summary>
        /// Fired when a device is removed.
        /// </summary>
        public event EventHandler<DeviceInformationEventArgs> DeviceRemoved;

        /// <summary>
        /// Fired when a device is added.
        /// </summary>
        public event EventHandler<DeviceInformationEventArgs> DeviceAdded;

        #region Event Handlers

        public void OnVolumeChanged(DeviceVolumeEventArgs args)
        {
            foreach (var deviceListener in _deviceListeners)
            {
                // Only listeners that declare the Volumes flag and implement the volume interface
                // are told about volume changes.
                if ((deviceListener.ListensTo & DeviceListenerCaps.VolumeChange) == DeviceListenerCaps.VolumeChange)
                {
                    if (deviceListener is IDeviceVolumeListener volumeListener)
                    {
                        if (args.Action == DeviceAction.Added)
                        {
                            volumeListener.OnVolumeAdded(args.Volume);
                        }
                        else
                        {
                            volumeListener.OnVolumeRemoved(args.Volume);
                        }
                    }
                }
            }
        }

        #endregion

        #region IDevices

        /// <summary>
        /// Returns a list of connected recording devices.
        /// </summary>
        /// <returns></returns>
        public List<DeviceInformation> GetConnectedRecordingDevices()
        {
            var newRecordingDevices = new List<DeviceInformation>();
            foreach (var listener in _deviceListeners)
            {
                newRecordingDevices.AddRange(listener.GetConnectedRecordingDevices());
            }

            return newRecordingDevices;
        }

        /// <summary>
        /// True if the initial scan was fired. Sometime later this will be InitialScanComplete.
        /// </summary>
        public bool InitialScanStarted { get; private set; }

        /// <summary>
        /// True if the initial scan is complete. This means all devices were added we aware of at the time.
        /// </summary>
        public bool InitialScanComplete { get; private set; }

        /// <summary>
        /// Gets a list of scanned devices available.
        /// </summary>
        /// <returns>
        /// Scanned devices.
        /// </returns>
        public List<DeviceInformation> GetScannedDevices()
        {
            lock (_syncRoot)
            {
                // A copy is returned so callers can iterate while scan threads change the list.
                return new List<DeviceInformation>(_scannedDevices);
            }
        }

        /// <summary>
        /// Removes a scanned device.
        /// </summary>
        /// <param name="deviceInformation">
        /// Device information to remove.
        /// </param>
        public void Remove(DeviceInformation deviceInformation)
        {
            if (deviceInformation == null) return;

            // Listeners hear of the removal before the list is updated and before the public event
            // fires.
            NotifyListenersOfDeviceRemoval(deviceInformation);

            lock (_syncRoot)
            {
                // Devices match on both Id and Serial; all matching entries are removed.
                _scannedDevices.RemoveAll(
                       sc =>
                       sc.Id == deviceInformation.Id &&
                       sc.Serial == deviceInformation.Serial);
            }

            FireDeviceRemoved(deviceInformation);
        }

        /// <summary>
        /// Adds a scanned device.
        /// </summary>
        /// <param name="deviceInformation">
        /// Device information to add.
        /// </param>
        public void Add(DeviceInformation deviceInformation)
        {
            if (deviceInformation == null)
            {
                return;
            }

            // Image and labels are added before the lock, so the device is decorated before anyone
            // can see it.
            DeviceDecorator.AddImageAndLabelsToDevice(deviceInformation);

            lock (_syncRoot)
            {
                // Recording stations are never stored in the scanned list and duplicates by Id and
                // Serial are dropped, yet DeviceAdded fires in every case.
                if (deviceInformation.Category != DeviceCategory.RecordingStation &&
                    !_scannedDevices.Any(
                        sc =>
                        sc.Id == deviceInformation.Id &&
                        sc.Serial == deviceInformation.Serial))
                {
                    _scannedDevices.Add(deviceInformation);
                }
            }

            FireDeviceAdded(deviceInformation);
        }

        /// <summary>
        /// Performs scanning for volumes only.
        /// </summary>
        public void ScanForVolumeDevices()
        {
            foreach (var deviceListener in SafeListeners)
            {
                // Volume listeners that scan are run one by one; a failure in one does not stop
                // the rest.
                if (deviceListener is IDeviceVolumeListener && (deviceListener.ListensTo & DeviceListenerCaps.Scan) == DeviceListenerCaps.Scan)
                {
                    try
                    {
                        deviceListener.Scan();
                    }
                    catch
                    {
                        // Ignore any problems...
                    }
                }
            }
        }

        /// <summary>
        /// Starts scanning for devices.
        /// </summary>
        public void ScanAsync()
        {
            // The flag is set before either task starts so callers see a scan in progress straight
            // away; only the UPnP task clears it.
            var needsUPnPScan = NeedsUPnPScan();
            _upnpScanInProgress = needsUPnPScan;
            if (needsUPnPScan)
            {
                lock (_syncRoot)
                {
                    // The scanned list is emptied before each UPnP pass so stale devices
                    // disappear.
                    _scannedDevices.Clear();
                }
            }

            Task.Factory.StartNewWithPersistedCulture(InternalScan);

            // The UPnP broadcast runs only if some listener can receive UPnP results.
            if (needsUPnPScan)
            {
                Task.Factory.StartNewWithPersistedCulture(InternalUPnPScan);
            }
        }

        //since this is running on different thread, we need another control for clearing the screen.
        public bool UpnpScanInProgress
        {
            get { return _upnpScanInProgress; }
        }

        #endregion

        #region Methods

        private void InternalScan()
        {
            var listeners = SafeListeners;
            if (SafeListeners == null || SafeListeners.Length == 0)
            {
                return;
            }

            // InitialScanStarted is set only when there is at least one listener; with none, both
            // flags stay false.
            InitialScanStarted = true;
            ScanListeners(listeners);
            InitialScanComplete = true;
        }

        private void InternalUPnPScan()
        {
            var listeners = SafeListeners;
            if (SafeListeners == null || SafeListeners.Length == 0)
            {
                return;
            }

            ScanUPnPListeners(listeners);
            // With no listeners the method returns early and the progress flag stays true.
            _upnpScanInProgress = false;
        }

        /// <summary>
        /// Scans all listeners for devices.
        /// </summary>
        /// <param name="listeners">
        /// Listeners.
        /// </param>
        private void ScanListeners(IEnumerable<IDeviceListener> listeners)
        {
            foreach (var deviceListener in listeners)
            {
                if (deviceListener != null && (deviceListener.ListensTo & DeviceListenerCaps.Scan) == DeviceListenerCaps.Scan)
                {
                    try
                    {
                        deviceListener.Scan();
                    }
                    catch
                    {
                        // Ignore any problems...
                    }
                }
            }
        }

        private void ScanUPnPListeners(IDeviceListener[] listeners)
        {
            // Each adapter is searched separately; a network error on one is logged and the next
            // is tried.
            var networkAdapters =
                NetworkUtilities.GetNetworkAdapters(Constants.Settings.DeviceNetworkAdapter);

            foreach (var networkAdapter in networkAdapters)
            {
                try
                {
                    LocateDeviceUPNP(networkAdapter, listeners);
                }
                catch (Exception exception)
                {
                    _logger.Debug("Network Error!", exception);
                }
            }
        }

        /// <summary>
        /// Locates UPnP devices for the network adapter.
        /// </summary>
        /// <param name="adapter">
        /// Network adapter.
        /// </param>
        /// <param name="listeners">
        /// Listeners.
        /// </param>
        private void LocateDeviceUPNP(NetworkInterface adapter, IEnumerable<IDeviceListener> listeners)
        {
            var processedServices = new List<string>();

            var broadcastIpAddress = NetworkUtilities.GetBroadcastAddress(adapter);
            // Loopback adapters are skipped since a broadcast there finds no devices.
            if (IPAddress.IsLoopback(broadcastIpAddress))
            {
                return;
            }

            // Build packet first so we can send in the SAME socket (required to get other RN udp err...)
            var searchPacket = NetworkUtilities.GetUPnPDiscoveryAsByteArray();
            // SSDP replies are read into a 4 KB buffer; a longer reply is cut at that size.
            var discoveryReceive = new byte[4096];

            // Setup socket
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Port 1900 is the SSDP port; the broadcast option must be set before sending to a
            // broadcast address.
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
            socket.SendTo(searchPacket, new IPEndPoint(broadcastIpAddress, 1900));

            try
            {
                var totalTimer = new Stopwatch();
                totalTimer.Start();
                while (true)
                {
                    // The loop polls without blocking while no data is waiting and stops once the
                    // UPnP timeout elapses.
                    if (socket.Available > 0)
                    {
                        // Set receive a 500ms timeout
                        socket.ReceiveTimeout = 500;

                        int totalReceived;
                        try
                        {
                            // Read data sent from the device
                            totalReceived = socket.Receive(discoveryReceive);
                        }
                        catch (System.IO.IOException)
                        {
                            // We timed out... nothing was received.
                            // I put this as degug as its a lot of noise in the logs...
                            _logger.Debug("UPnP Receive failed, continuing...");
                            continue;
                        }

                        // A zero-byte read ends the search for this adapter.
                        if (totalReceived == 0)
                        {
                            // We timed out... nothing was received.
                            break;
                        }

                        var rawUpnp = Encoding.UTF8.GetString(discoveryReceive, 0, totalReceived);

                        //parse the response.
                        var upnpSearchResponse = UPnPSearchResponse.Parse(rawUpnp);

                        if (upnpSearchResponse == null)
                        {
                            _logger.Debug("Could not parse SSDP response ");
                            continue;
                        }

                        var deviceIp = NetworkUtilities.IPAddressFromURL(upnpSearchResponse.Location);

                        //Check if we already have this service and the same IP. If we do, we don't need to add it again.
                        //Same Service can be running on different IP.
                        if (processedServices.Contains(upnpSearchResponse.UniqueServiceName))
                        {
                            _logger.DebugFormat("Not adding device at {0}, already exists", deviceIp);
                            continue;
                        }

                        // This is the first RN we're seeing.
                        processedServices.Add(upnpSearchResponse.UniqueServiceName);

                        //Get the description from the device.
                        IUPnPDescription upnpDescription = null;
                        try
                        {
                            // A failed description fetch leaves the description null so the device
                            // is skipped below.
                            upnpDescription = UPnPDescription.Parse(HTTPUtilities.HTTPRequest(upnpSearchResponse.Location, HTTP_TIMEOUT));
                            _logger.Debug(upnpDescription.DeviceFriendlyName);
                        }
                        catch (Exception ex)
                        {
                            _logger.Debug($"Caught exception when getting UPNP device description. Ex Message: {ex.Message}. Elapsed time: {totalTimer.ElapsedMilliseconds} ms");
                        }

                        if (upnpDescription == null)
                        {
                            _logger.DebugFormat("Got null description from {0}, not adding", deviceIp);
                            continue;
                        }

                        _logger.Debug("UPnP device found: " + deviceIp + ", " + upnpDescription.DeviceFriendlyName);

                        //Notify the listeners the upnp device was found.
                        foreach (var listener in listeners)
                        {
                            (listener as IDeviceUPnPListener)?.OnUPnPDeviceFound(deviceIp, upnpDescription, upnpSearchResponse);
                        }

                        continue;
                    }
                    if (totalTimer.ElapsedMilliseconds > Constants.Settings.UPnPTimeout)
                    {
                        break;
                    }
                }

                return;
            }
            catch (SocketException)
            {
                ShutdownSocket(socket);
                return;
            }
            finally
            {
                // The socket is always closed when leaving the method, shut down first if it is
                // connected.
                if (socket.Connected)
                {
                    ShutdownSocket(socket);
                }
                else
                {
                    socket.Close();
                }
            }
        }

        private void ShutdownSocket(Socket socket)
        {
            socket.Shutdown(SocketShutdown.Both);
            socket.Close();
        }

        private bool NeedsUPnPScan()
        {
            foreach (var deviceListener in SafeListeners)
            {
                if (deviceListener is IDeviceUPnPListener) return true;
            }

            return false;
        }

        private void CreateDeviceListeners()
        {
            foreach (var deviceListenerPlugin in _deviceListenerPlugins)
            {
                try
                {
                    var deviceListener = deviceListenerPlugin.CreateListener(_roomDeviceManager);
                    _deviceListeners.Add(deviceListener);
                    deviceListener.DeviceAdded += ListenerDeviceAdded;
                    deviceListener.DeviceRemoved += ListenerDeviceRemoved;
                }
                catch (System.ComponentModel.LicenseException)
                {
                }
            }
        }

        /// <summary>
        /// Something has been removed.
        /// </summary>
        private void ListenerDeviceRemoved(object sender, DeviceInformationEventArgs e)
        {
            if (e?.Device != null)
            {
                Remove(e.Device);
            }
        }

        /// <summary>
        /// Something has been added.
        /// </summary>
        private void ListenerDeviceAdded(object sender, DeviceInformationEventArgs e)
        {
            if (e.Device == null)
                return;

            // Devices whose Id starts with LORVITOR have their name cleared before being added.
            if (e.Device.Id.StartsWith("LORVITOR", StringComparison.InvariantCultureIgnoreCase))
            {
                e.Device.Name = null;
            }

            Add(e.Device);
        }

        /// <summary>
        /// Notify listeners that a device has been removed.
        /// </summary>
        private void NotifyListenersOfDeviceRemoval(DeviceInformation device)
        {
            foreach (var deviceListener in _deviceListeners)
            {
                // A failing listener does not stop the others from being told.
                try
                {
                    deviceListener.OnDeviceRemoved(device);
                }
                catch
                {
                    //an exception in one listenrt, should continue to the next.
                }
            }
        }

        /// <summary>
        /// Fires the device removed event.
        /// </summary>
        private void FireDeviceRemoved(DeviceInformation device)
        {
            try
            {
                DeviceRemoved?.Invoke(this, new DeviceInformationEventArgs(device));
            }
            catch
            {
                //Ignore...
            }
        }

        /// <summary>
        /// Fires the device added event.
        /// </summary>
        private void FireDeviceAdded(DeviceInformation device)
        {
            try
            {
                DeviceAdded?.Invoke(this, new DeviceInformationEventArgs(device));
            }
            catch
            {
                //Ignore...
            }
        }

        /// <summary>
        /// The listeners in a thread safe way.
        /// </summary>
        private IDeviceListener[] SafeListeners
        {
            get
            {
                IDeviceListener[] listeners;
                lock (_syncRoot)
                {
                    // A snapshot array is taken under the lock so the callers can iterate outside
                    // it.
                    listeners = _deviceListeners.ToArray();
                }

                return listeners;
            }
        }

        #endregion
    }
}
