namespace BraneRix.Devices.AxisIPCameraDevice {
    using System;
    using Lorvitor.ComponentModel;
    using BraneRix.Devices.Common;
    using CommonStrings = BraneRix.CommonStrings.Strings;
    using System.Collections.Generic;
    using System.Net;
    using BraneRix.DataEngine.Network;

    /// <summary>
    /// Plugin entry for this model. CanCreate is false and it returns no listener, so devices come
    /// from AxisIPCameraDeviceListener, which Axis_M1144_L_IPCameraDevicePlugin creates.
    /// </summary>
    public class Axis_P3364_IPCameraDevicePlugin : DevicePlugin {
        #region IDevicePlugin Members
        /// <summary>
        /// Gets the plugin's unique ID.
        /// </summary>
        public override string ID {
            // Must equal Axis_P3364_IPCameraDevice.ID.
            get { return "TelmeTec.AxisP3364"; }
        } // Property ID

        /// <summary>
        /// Gets the plugin's display name.
        /// </summary>
        public override string Name {
            get { return CommonStrings.AxisP3364Name; }
        } // Property Name

        /// <summary>
        /// Gets whether the device can be created.
        /// </summary>
        public bool CanCreate {
            get { return false; }
        } // Property CanCreate

        /// <summary>
        /// Gets description of the plugin.
        /// </summary>
        public override string Description {
            get { return CommonStrings.DLinkDescription; }
        } // Property Description

        /// <summary>
        /// Create an instance of the device.
        /// </summary>
        public override IDevice CreateDevice() {
            return new Axis_P3364_IPCameraDevice(string.Empty);
        }

        // The newer base: the camera made from its stored information, offered for online recordings.
        public override IDevice CreateDevice(DeviceInformation deviceInformation) {
            return VideoDevice.FromInformation(new Axis_P3364_IPCameraDevice(deviceInformation.Name), deviceInformation);
        }

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType) {
            return recordingType == RecordingTypeEnum.Online;
        } // method CreateDevice

        /// <summary>
        /// Create a discovery listenter.
        /// </summary>
        public IDeviceListener CreateListener() {
            // No listener comes from here. Discovery for all three models runs through the
            // listener of Axis_M1144_L_IPCameraDevicePlugin.
            return null;
        } // method CreateListener

        /// <summary>
        /// Gets whether this device plays a certain role in acquiring or playing back a signal.
        /// </summary>
        public override DeviceCategory Category {
            get { return DeviceCategory.VideoCamera; }
        } // Property Category
        #endregion // IDevicePlugin Members
    } // class Axis_P3364_IPCameraDevicePlugin

    /// <summary>
    /// Plugin entry for this model. It relies on the shared listener for discovery and cannot
    /// create devices manually.
    /// </summary>
    public class Axis_P5534_IPCameraDevicePlugin : DevicePlugin {
        #region IDevicePlugin Members
        /// <summary>
        /// Gets the plugin's unique ID.
        /// </summary>
        public override string ID {
            // Must equal Axis_P5534_IPCameraDevice.ID.
            get { return "TelmeTec.AxisP5534"; }
        } // Property ID

        /// <summary>
        /// Gets the plugin's display name.
        /// </summary>
        public override string Name {
            get { return CommonStrings.AxisP5534Name; }
        } // Property Name

        /// <summary>
        /// Gets whether the device can be created.
        /// </summary>
        public bool CanCreate {
            get { return false; }
        } // Property CanCreate

        /// <summary>
        /// Gets description of the plugin.
        /// </summary>
        public override string Description {
            get { return CommonStrings.DLinkDescription; }
        } // Property Description

        /// <summary>
        /// Create an instance of the device.
        /// </summary>
        public override IDevice CreateDevice() {
            return new Axis_P5534_IPCameraDevice(string.Empty);
        }

        // The newer base: the camera made from its stored information, offered for online recordings.
        public override IDevice CreateDevice(DeviceInformation deviceInformation) {
            return VideoDevice.FromInformation(new Axis_P5534_IPCameraDevice(deviceInformation.Name), deviceInformation);
        }

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType) {
            return recordingType == RecordingTypeEnum.Online;
        } // method CreateDevice

        /// <summary>
        /// Create a discovery listenter.
        /// </summary>
        public IDeviceListener CreateListener() {
            // Discovery for this model runs through the listener of
            // Axis_M1144_L_IPCameraDevicePlugin.
            return null;
        } // method CreateListener

        /// <summary>
        /// Gets whether this device plays a certain role in acquiring or playing back a signal.
        /// </summary>
        public override DeviceCategory Category {
            get { return DeviceCategory.VideoCamera; }
        } // Property Category
        #endregion // IDevicePlugin Members
    } // class Axis_P5534_IPCameraDevicePlugin

    /// <summary>
    /// The only plugin in this file that returns a listener. That listener creates devices for
    /// every model number in its table, not only this model.
    /// </summary>
    public class Axis_M1144_L_IPCameraDevicePlugin : DevicePlugin {
        #region IDevicePlugin Members
        /// <summary>
        /// Gets the plugin's unique ID.
        /// </summary>
        public override string ID {
            get { return "TelmeTec.AxisM1144L"; }
        } // Property ID

        /// <summary>
        /// Gets the plugin's display name.
        /// </summary>
        public override string Name {
            get { return CommonStrings.AxisM1144LName; }
        } // Property Name

        /// <summary>
        /// Gets whether the device can be created.
        /// </summary>
        public bool CanCreate {
            get { return false; }
        } // Property CanCreate

        /// <summary>
        /// Gets description of the plugin.
        /// </summary>
        public override string Description {
            get { return CommonStrings.DLinkDescription; }
        } // Property Description

        /// <summary>
        /// Create an instance of the device.
        /// </summary>
        public override IDevice CreateDevice() {
            return new Axis_M1144_L_IPCameraDevice(string.Empty);
        }

        // The newer base: the camera made from its stored information, offered for online recordings.
        public override IDevice CreateDevice(DeviceInformation deviceInformation) {
            return VideoDevice.FromInformation(new Axis_M1144_L_IPCameraDevice(deviceInformation.Name), deviceInformation);
        }

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType) {
            return recordingType == RecordingTypeEnum.Online;
        } // method CreateDevice

        /// <summary>
        /// Create a discovery listenter.
        /// </summary>
        public IDeviceListener CreateListener() {
            // Each call builds a new listener with its own model table.
            return new AxisIPCameraDeviceListener();
        } // method CreateListener

        /// <summary>
        /// Gets whether this device plays a certain role in acquiring or playing back a signal.
        /// </summary>
        public override DeviceCategory Category {
            get { return DeviceCategory.VideoCamera; }
        } // Property Category
        #endregion // IDevicePlugin Members
    } // class Axis_M1144_L_IPCameraDevicePlugin

    /// <summary>
    /// Turns UPnP discovery results into devices. Scan does nothing, so devices appear only when
    /// OnUPnPDeviceFound is called.
    /// </summary>
    internal class AxisIPCameraDeviceListener : IDeviceListener, IDeviceUPnPListener {
        #region Data Members
        /// <summary>
        /// Maps the UPnP model number to a factory. Lookup needs an exact key, so a model number
        /// that is not listed is ignored.
        /// </summary>
        private readonly SortedList<string, Func<IUPnPDescription, IUPnPSearchResponse, IDevice>> _cameraCreationCallbacks;
        #endregion // Data Members

        public AxisIPCameraDeviceListener() {
            // SortedList.Add throws on a duplicate key, so each model number may appear only once.
            var list = new SortedList<string, Func<IUPnPDescription, IUPnPSearchResponse, IDevice>>();
            list.Add("P3364-LV", CreateP3364);
            list.Add("P3364-LVE", CreateP3364);
            list.Add("P3364-V", CreateP3364);
            list.Add("P3364-VE", CreateP3364);
            list.Add("P3364", CreateP3364);

            list.Add("P5534", CreateP5534);

            list.Add("M1144-L", CreateM1144L);
            // The M1145 variants reuse the M1144-L device, with the same URLs and IDs.
            list.Add("M1145", CreateM1144L);
            list.Add("M1145-L", CreateM1144L);

            _cameraCreationCallbacks = list;
        }

        #region IDeviceListener Members
        public DeviceListenerCaps ListensTo {
            get { return DeviceListenerCaps.UPNP; }
        } // Property ListensTo

        /// <summary>
        /// Kept empty. Discovery is pushed in through the UPnP callback.
        /// </summary>
        public void Scan() {
        } // method Scan

        public event EventHandler<DeviceInformationEventArgs> DeviceAdded;

        public event EventHandler<DeviceInformationEventArgs> DeviceRemoved;

        /// <summary>
        /// Removal is not tracked and DeviceRemoved is never raised here.
        /// </summary>
        public IEnumerable<DeviceInformation> GetConnectedRecordingDevices() {
            return new List<DeviceInformation>();
        }

        public void OnDeviceRemoved(DeviceInformation deviceInfo) {
        } // method OnDeviceRemoved
        #endregion // IDeviceListener Members

        #region IDeviceUPnPListener Members
        public void OnUPnPDeviceFound(IPAddress address, IUPnPDescription description, IUPnPSearchResponse response) {
            // The model name must contain "AXIS" (case-sensitive) and the model number must be in
            // the table. Otherwise the result is dropped silently.
            if (description.DeviceModelName.Contains("AXIS") && _cameraCreationCallbacks.ContainsKey(description.DeviceModelNumber)) {
                IDevice device = _cameraCreationCallbacks[description.DeviceModelNumber](description, response);

                if (device != null) {
                    // Without any subscribers the created device is discarded.
                    if (DeviceAdded != null) {
                        DeviceAdded(this, new DeviceInformationEventArgs(((VideoDevice)device).ToDeviceInformation()));
                    }
                }
            }
        } // method OnUPnPDeviceFound
        #endregion // IDeviceUPnPListener Members

        /// <summary>
        /// The camera address is taken from the host of the UPnP Location URL. The serial number
        /// comes from the description.
        /// </summary>
        private static IDevice CreateP3364(IUPnPDescription description, IUPnPSearchResponse response) {
            Axis_P3364_IPCameraDevice device = new Axis_P3364_IPCameraDevice(string.Empty);

            device.SerialNumber = description.DeviceSerialNumber;
            device.IPAddress = NetworkUtilities.IPAddressFromURL(response.Location).ToString();
            return device;
        } // method CreateP3364

        /// <summary>
        /// Same as CreateP3364, but for the P5534 device.
        /// </summary>
        public IDevice CreateP5534(IUPnPDescription description, IUPnPSearchResponse response) {
            Axis_P5534_IPCameraDevice device = new Axis_P5534_IPCameraDevice(string.Empty);

            device.SerialNumber = description.DeviceSerialNumber;
            device.IPAddress = NetworkUtilities.IPAddressFromURL(response.Location).ToString();
            return device;
        } // method CreateP5534

        /// <summary>
        /// Used for the M1144-L, M1145 and M1145-L model numbers.
        /// </summary>
        public IDevice CreateM1144L(IUPnPDescription description, IUPnPSearchResponse response) {
            Axis_M1144_L_IPCameraDevice device = new Axis_M1144_L_IPCameraDevice(string.Empty);
            device.SerialNumber = description.DeviceSerialNumber;
            device.IPAddress = NetworkUtilities.IPAddressFromURL(response.Location).ToString();
            return device;
        } // method CreateM1144L
    } // class AxisIPCameraDeviceListener
} // namespace BraneRix.Devices.AxisIPCameraDevice
