using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// Abstract class for implementation of a device (driver). It supplies the
    /// platform-wide strategy for introducing new devices. In addition it
    /// outlines the basic interface for device/driver interaction.
    /// </summary>
    public abstract class DeviceBase : IDevice
    {
        /// <summary>
        /// These are public fields, not events, so any caller can replace or invoke them.
        /// </summary>
        public EventHandler FirmwareUpgradeAvailable;
        public EventHandler UnlicensedDevice;
        public EventHandler<PinNeededEventArgs> PinNeeded;

        /// <summary>
        /// The name of the device/driver.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// The unique type id. Follow a standard convention of 
        /// Company.Device, for example, Zephyr.HxM
        /// </summary>
        public abstract string TypeID { get; }
        public virtual string Description { get { return string.Empty; } }
        public virtual string Serial { get { return SerialNumber; } }
        public virtual string Provider { get { return "Example Devices"; } }
        public virtual bool SupportsOnDeviceRecordingTemplate => false;
        public virtual bool DynamicTemplate => false;

        #region allow implementations to set device type parameters

        public object SyncRoot = new object();

        #endregion

        /// <summary>
        /// This method should populate the device info passed to the method
        /// with device specific info.
        /// </summary>
        /// <param name="info">A IDeviceInfo</param>
        protected virtual void OnPopulateDeviceInfo(IDeviceInfo info) { }

        // constructors
        protected DeviceBase()
        {
        }

        /// <summary>
        /// This is called when a driver has been loaded
        /// </summary>
        /// <param name="properties"></param>
        protected virtual void OnLoadSettings(PropertyBag properties) { }

        /// <summary>
        /// This is called when the driver needs to save its settings
        /// </summary>
        /// <param name="properties"></param>
        protected virtual void OnSaveSettings(PropertyBag properties) { }

        /// <summary>
        /// Gets the version of this device.
        /// </summary>
        public abstract Version Version { get; }

        private DeviceInfo _deviceInfo;

        /// <summary>
        /// Gets device information.
        /// </summary>
        public IDeviceInfo DeviceInfo
        {
            // Each read refreshes category, version and name and calls OnPopulateDeviceInfo again;
            // the serial is set only while it is still empty.
            get
            {
                if (_deviceInfo == null)
                {
                    _deviceInfo = new DeviceInfo();
                }

                if (string.IsNullOrEmpty(_deviceInfo.Serial))
                {
                    _deviceInfo.Serial = Serial;
                }

                _deviceInfo.Category = Category;
                _deviceInfo.Version = Version.ToString();
                _deviceInfo.Name = Name;

                // SPP devices are added only while the list is empty, so repeated reads do not
                // duplicate them, and later template changes are not reflected.
                if (RecordingTemplate != null && _deviceInfo.OtherDevices.Length == 0)
                {
                    foreach (var spptemplate in RecordingTemplate.SPPChannels)
                    {
                        _deviceInfo.AddOtherDevice(spptemplate.DeviceID, spptemplate.DeviceSerial, spptemplate.BluetoothID);
                    }
                }
                OnPopulateDeviceInfo(_deviceInfo);
                return _deviceInfo;
            }
        }

        /// <summary>
        /// The device category. See IDevice for details.
        /// </summary>
        public abstract DeviceCategory Category { get; }

        private PropertyBag _properties = new PropertyBag();

        public PropertyBag Properties
        {
            get { return _properties; }
            protected set { _properties = value; }
        }
        protected string SerialNumber = "";

        public virtual void LoadProperties(PropertyBag properties)
        {
            _properties = properties;

            if (_properties.ValueExists("SerialNumber", typeof(string)))
            {
                this.SerialNumber = (string)properties["SerialNumber"];
            }
            else
            {
                // Without a stored serial a new random GUID is used, so the instance id differs on
                // every load.
                this.SerialNumber = Guid.NewGuid().ToString();
            }

            if (_properties.ValueExists("DataTimeout", typeof(TimeSpan)))
            {
                DataTimeout = (TimeSpan)properties["DataTimeout"];
            }
        }

        public static bool DumpData { get; set; }

        public TimeSpan? DataTimeout { get; private set; } = null;

        private RecordingTemplate _template;
        public virtual RecordingTemplate RecordingTemplate
        {
            get
            {
                return _template;
            }
            set
            {
                _template = value;
                OnTemplateSet();
            }
        }

        protected virtual void OnTemplateSet()
        {
            
        }

        private int _id = -1;
        public virtual int ID => GetInstanceId();

        protected void BaseClearCachedValues()
        {
            // Setting RecordingTemplate through its setter also calls OnTemplateSet with null.
            RecordingTemplate = null;
            _deviceInfo = null;
        }

        public int GenerateInstaceId(string deviceTypeId, string serial)
        {
            // string.GetHashCode may differ between processes on some runtimes, so this id is only
            // fit for use within one process.
            return (deviceTypeId + ":" + serial).GetHashCode();
        }

        protected int GetInstanceId()
        {
            // Cached on first use. A serial set later does not change the id, and a hash equal to
            // -1 is recomputed on every call.
            if (_id == -1)
            {
                _id = GenerateInstaceId(TypeID, Serial);
            }
            return _id;
        }

        public virtual DeviceConnectionMode ConnectionMode { get; set; } = DeviceConnectionMode.Background;

        public Dictionary<string, Object> AdditionalFiles { get; } = new Dictionary<string, Object>();
    }
}
