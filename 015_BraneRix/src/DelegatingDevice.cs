/*
 * Wraps a discovered access point so it can stand in for an A1 device that is created later and
 * delegated to. Until a delegate exists, the identity properties (Name, ID, Serial, Version,
 * Category) fall back to the host's IP address, internal serial and fixed defaults; afterwards
 * they come from the delegate. OnLoadSettings builds the delegate from the stored
 * DelegatedDeviceID and installs it through the DelegatedDevice setter. The setter re-registers
 * the wrapper in the device collection and wires the delegate's events back to this object.
 * Lifecycle calls (initialize, start, stop, recording and template changes) are forwarded to the
 * delegate when it implements IOnlineDevice.
 */
using System;
using System.Net;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.QuadeZo.A1;

/// <summary>
/// Wrapper object to add delegation support to Lorvitor A1 device.
/// </summary>
internal sealed class DelegatingDevice : CompositeDevice, IDelegateDevice
{
    private IPAddress hostIPAddress;
    private IDevice delegatedDevice;
    /// <summary>
    /// Read by the DelegatedDevice getter: when false, the getter returns null, so members that go
    /// through it report fallback values. Members that read delegatedDevice directly still reach
    /// the wrapped device.
    /// </summary>
    private volatile bool delegationActive = true;
    /// <summary>
    /// Set only by the discovery constructor. It stops OnLoadSettings from replacing the address
    /// and serial with LastHostIPAddress, and it is written into the settings as IsPlaceholder.
    /// </summary>
    private bool isPlaceholder;
    /// <summary>
    /// Returned by ID while nothing is delegated; the default constructor replaces this value.
    /// </summary>
    private string deviceId = "33e109f0-a4c0-11df-bfbb-005056c00008";
    private string deviceVersion = "4.5.3.8113";
    private string deviceName = "Lorvitor-A1";
    /// <summary>
    /// Returned by Serial while nothing is delegated. It is filled from the UPnP description's
    /// serial number or from the text of a parsed host IP address.
    /// </summary>
    private string internalSerial;
    private string delegatedDeviceBDA;
    private string delegatedDeviceID;
    private string delegatedDeviceSerial;

    /// <summary>Default constructor.</summary>
    public DelegatingDevice()
    {
        // Starts Offline with an empty message and -1 as the trials count; status later follows
        // the delegate through the StatusChanged handler.
        SetStatus(OnlineStatus.Offline, string.Empty, -1);

        DelegatedDeviceID = string.Empty;
        DelegatedDeviceSerial = string.Empty;

        deviceId = "33e109f0-a4c0-11df-bfbb-005056c00001";
    }

    public DelegatingDevice(IPAddress ipAddress, IUPnPDescription description, IUPnPSearchResponse response)
    {
        // The serial from the description becomes the fallback Serial, and the address becomes the
        // fallback Name.
        SetInternalSerial(description.DeviceSerialNumber);
        hostIPAddress = ipAddress;

        SetStatus(OnlineStatus.Offline, string.Empty, -1);

        DelegatedDeviceID = string.Empty;
        DelegatedDeviceSerial = string.Empty;
        // Marks the instance as discovered, so stored LastHostIPAddress values are not applied
        // over the discovered address.
        isPlaceholder = true;
    }

    private string GetInternalSerial()
    {
        return internalSerial;
    }

    private void SetInternalSerial(string serial)
    {
        internalSerial = serial;
    }

    /// <summary>Gets or sets the device's host IDevice object.</summary>
    public IDevice DelegatedDevice
    {
        get
        {
            if (!delegationActive) return null;
            return delegatedDevice;
        }
        set
        {
            // Assigning the current instance again returns early, so the wrapper is not removed
            // from and re-added to the collection.
            if (value == delegatedDevice) return;

            var devices = GetDevices();
            // Without a devices collection the setter returns before SetDevice, so the delegate
            // stays unchanged.
            if (devices == null) return;

            // The wrapper is taken out before the swap and added back at the end, so the
            // collection re-reads its changed ID, Serial and Name.
            devices.Remove(this);
            SetDevice(value);

            // Copies ID, Serial and BDA from the new delegate, or clears all three when it is
            // null.
            UpdateDeviceData();

            if (value == null)
            {
                // When delegation is cleared, any entry still found for this wrapper is removed as
                // well before the wrapper is added again.
                var entry = devices.FindEntry(this);
                if (entry != null)
                    devices.RemoveEntry(entry);
            }

            devices.Add(this);
        }
    }

    protected override void OnRecordingSet()
    {
        base.OnRecordingSet();

        if (delegatedDevice != null)
        {
            lock (SyncRoot)
            {
                // Keeps the delegate's recording in step with the wrapper's, under SyncRoot.
                delegatedDevice.Recording = Recording;
            }
        }
    }

    protected override void OnTemplateSet()
    {
        base.OnTemplateSet();

        if (delegatedDevice != null)
        {
            lock (SyncRoot)
            {
                delegatedDevice.RecordingTemplate = RecordingTemplate;
            }
        }
    }

    protected override void OnPopulateDeviceInfo(IDeviceInfo deviceInfo)
    {
        base.OnPopulateDeviceInfo(deviceInfo);

        // Goes through the DelegatedDevice getter, so no firmware version is copied while
        // DelegationActive is false.
        if (DelegatedDevice != null)
            deviceInfo.FirwareVersion = DelegatedDevice.DeviceInfo.FirwareVersion;
    }

    public override void SetDevices(IDevices devices)
    {
        base.SetDevices(devices);
        // The collection is passed on only when the delegate is composite.
        var device = delegatedDevice as ICompositeDevice;
        if (device != null)
            device.SetDevices(devices);
    }

    /// <summary>Always returns false.</summary>
    public override bool IsStandaloneDevice { get { return false; } }

    protected override bool OnInitializeDevice(IOnlineDeviceContext context)
    {
        // With no online delegate, initialization reports failure.
        if (!(delegatedDevice is IOnlineDevice))
            return false;

        var onlineDevice = (IOnlineDevice)delegatedDevice;
        onlineDevice.Context = Context;
        onlineDevice.Initialize();

        // Reports success for any status after Initialize other than ConnectionFailed.
        return (onlineDevice.Status != OnlineStatus.ConnectionFailed);
    }

    protected override bool OnStartDevice(IOnlineDeviceContext context)
    {
        if (!(delegatedDevice is IOnlineDevice))
            return false;

        var onlineDevice = (IOnlineDevice)delegatedDevice;
        onlineDevice.Context = Context;
        onlineDevice.Start();

        return true;
    }

    protected override void OnStopDevice()
    {
        if (!(delegatedDevice is IOnlineDevice))
            return;

        var onlineDevice = (IOnlineDevice)delegatedDevice;
        onlineDevice.Stop();
    }

    protected override void OnLoadSettings(PropertyBag settings)
    {
        base.OnLoadSettings(settings);

        if (DelegatedDevice != null)
        {
            //device already delegated - don't do anything.
        }
        else
        {
            if (settings.ValueExists("DelegatedDeviceID", typeof(string)))
                DelegatedDeviceID = settings["DelegatedDeviceID"] as string;

            //Load the IP address if specified in the settings and not overriden by the Serial.
            if (!isPlaceholder && settings.ValueExists("LastHostIPAddress", typeof(string)))
            {
                // TryParse leaves hostIPAddress null when parsing fails, so the serial below is
                // then left unchanged.
                IPAddress.TryParse(settings.GetString("LastHostIPAddress", string.Empty), out hostIPAddress);
                if (hostIPAddress != null)
                    SetInternalSerial(hostIPAddress.ToString());
            }

            // These two reads use the same keys that OnSaveSettings writes, so a save followed by
            // a load round-trips the values.
            deviceVersion = settings.GetString("DeviceID", "4.5.3.8113");
            deviceName = settings.GetString("BluetoothSSID", "Lorvitor-A1");

            // Records the placeholder flag in the bag that is later handed to the delegate as its
            // Properties.
            settings["IsPlaceholder"] = isPlaceholder;

            // A delegate is created only when DelegatedDeviceID is exactly "US-520". Any other
            // value leaves device null, so nothing is delegated.
            IDevice device = null;

            //Create instance to be delegated
            if (DelegatedDeviceID == "US-520")
            {
                device = new LorvitorA1OnlineDevice(this.HostIPAddress, (BluetoothAddress)null, DelegatedDeviceSerial);
                device.Recording = Recording;
            }

            if (device != null)
            {
                ((ICompositeDevice)device).SetDevices(GetDevices());

                // Writes the host values into the bag so the delegate can read them through its
                // Properties.
                settings["LastHostIPAddress"] = this.hostIPAddress;
                settings["DeviceID"] = deviceVersion;
                settings["BluetoothSSID"] = deviceName;

                device.Properties = settings;

                // Assigned through the property setter, so the collection update, the ID/Serial
                // copy and the event wiring all run.
                DelegatedDevice = device;
            }
        }
    }

    protected override void OnSaveSettings(PropertyBag settings)
    {
        base.OnSaveSettings(settings);

        // Persists the identity that OnLoadSettings later uses to decide whether to create a
        // delegate.
        settings["DelegatedDeviceID"] = DelegatedDeviceID;
        settings["DelegatedDeviceSerial"] = DelegatedDeviceSerial;
        settings["DelegatedDeviceBDA"] = DelegatedDeviceBDA;

        // The address is stored as text and only when it is known.
        if (this.hostIPAddress != null) settings["LastHostIPAddress"] = this.hostIPAddress.ToString();
        settings["DeviceID"] = deviceVersion;
        settings["BluetoothSSID"] = deviceName;

        if (delegatedDevice != null)
        {
            var dict = delegatedDevice.Properties;
            // The delegate's copy of LastHostIPAddress is dropped before merging, leaving the
            // host's string value written above as the source for that key.
            if (dict.ValueExists("LastHostIPAddress"))
                dict.RemoveKey("LastHostIPAddress");
            settings.Add(dict);
        }
    }

    /// <summary>The name of the device depending on the state.</summary>
    public override string Name
    {
        get
        {
            if (DelegatedDevice != null)
                return delegatedDevice.Name;

            // Falls back to the IP address text, or to a localized resource string when no address
            // is known.
            return hostIPAddress != null ? hostIPAddress.ToString() : Strings.Devices_BlueGigaAccesspoint;
        }
    }

    /// <summary>Unique identifier which identifies the device.</summary>
    public override string ID
    {
        get
        {
            if (DelegatedDevice != null)
                return delegatedDevice.ID;
            return deviceId;
        }
    }

    /// <summary>Unique serial number which identifies the device instance.</summary>
    public override string Serial
    {
        get
        {
            if (DelegatedDevice != null)
                return delegatedDevice.Serial;
            return GetInternalSerial();
        }
    }

    /// <summary>The version of the device.</summary>
    public override Version Version
    {
        get
        {
            if (DelegatedDevice != null)
                return delegatedDevice.Version;

            // Reported as 1.0.0 until a delegate exists.
            return new Version(1, 0, 0);
        }
    }

    /// <summary>Category to which the device belongs.</summary>
    public override DeviceCategory Category
    {
        get
        {
            if (DelegatedDevice != null)
                return delegatedDevice.Category;

            // An undelegated wrapper presents itself as an access point.
            return DeviceCategory.Accesspoint;
        }
    }

    /// <summary>The Bluetooth address of the A1 device if it has been detected.</summary>
    public string DelegatedDeviceBDA { get { return delegatedDeviceBDA; } set { delegatedDeviceBDA = value; } }

    /// <summary>The Serial Number of the A1 device.</summary>
    public string DelegatedDeviceSerial { get { return delegatedDeviceSerial; } set { delegatedDeviceSerial = value; } }

    /// <summary>The ID of the A1 device.</summary>
    public string DelegatedDeviceID { get { return delegatedDeviceID; } set { delegatedDeviceID = value; } }

    /// <summary>The IP Address of the A1 if it has been detected.</summary>
    public IPAddress HostIPAddress { get { return hostIPAddress; } }

    /// <summary>
    /// The wrapper itself acts as the host for its delegate.
    /// </summary>
    public IDevice HostDevice { get { return this; } }

    /// <summary>Gets or sets whether the device is surrogating as a A1</summary>
    public bool DelegationActive { get { return delegationActive; } set { delegationActive = value; } }

    /// <summary>Determines if the device requires initialization.</summary>
    public override bool RequiresInitilization
    {
        get
        {
            // Without a delegate, no initialization is required and the device counts as not
            // initialized (see IsInitialized).
            if (DelegatedDevice == null) return false;
            return ((IOnlineDevice)DelegatedDevice).RequiresInitilization;
        }
    }

    /// <summary>Determines if the device is already initialized.</summary>
    public override bool IsInitialized
    {
        get
        {
            if (DelegatedDevice == null) return false;
            return ((IOnlineDevice)DelegatedDevice).IsInitialized;
        }
    }

    /// <summary>Determines if template can be changed dynamically.</summary>
    public override bool DynamicTemplate
    {
        // False when nothing is delegated. This reads the field, so it ignores DelegationActive.
        get { return (delegatedDevice != null && delegatedDevice.DynamicTemplate); }
    }

    /// <summary>Determines if recording template can be stored on device.</summary>
    public override bool SupportsOnDeviceRecordingTemplate
    {
        get { return (delegatedDevice != null && delegatedDevice.SupportsOnDeviceRecordingTemplate); }
    }

    //Update Delegate Device
    private void UpdateDeviceData()
    {
        if (delegatedDevice != null)
        {
            // Mirrors the delegate's identity so OnSaveSettings can persist it.
            DelegatedDeviceID = delegatedDevice.ID;
            DelegatedDeviceSerial = delegatedDevice.Serial;

            //Update Bluetooth Address if property is present in the device
            var properties = delegatedDevice.Properties;
            // The previous BDA is kept when the delegate's properties have no string under this
            // key.
            if (properties.ValueExists("DelegatedDeviceBDA", typeof(string)))
                DelegatedDeviceBDA = properties["DelegatedDeviceBDA"] as string;
        }
        else
        {
            DelegatedDeviceBDA = string.Empty;
            DelegatedDeviceID = string.Empty;
            DelegatedDeviceSerial = string.Empty;
        }
    }

    private void SetDevice(IDevice value)
    {
        // Unsubscribes from the old delegate first, so a replaced device no longer drives this
        // wrapper's status or events.
        if (delegatedDevice != null)
        {
            ((IOnlineDevice)delegatedDevice).StatusChanged -= SetDevice;
            ((IOnlineDevice)delegatedDevice).ConnectionLost -= SetDevice;
            ((IOnlineDevice)delegatedDevice).RecordingStopped -= SetDevice;
            ((IOnlineDevice)delegatedDevice).WaitingForDevice -= SetDevice;
        }
        if (value != null)
        {
            ((IOnlineDevice)value).StatusChanged += SetDevice;
            ((IOnlineDevice)value).ConnectionLost += SetDevice;
            ((IOnlineDevice)value).RecordingStopped += SetDevice;
            ((IOnlineDevice)value).WaitingForDevice += SetDevice;
        }
        // The field is assigned last, after the new subscriptions are in place.
        delegatedDevice = value;
    }

    private void SetDevice(object sender, WaitingForDeviceEventArgs e)
    {
        // Passes the delegate's timeout and waiting times through to this device's own event.
        base.RaiseWaitingForDevice(e.TimeoutTime, e.WaitingTime);
    }

    private void SetDevice(object sender, OnlineRecordingStoppedEventArgs e)
    {
        base.RaiseRecordingStopped(e.Message);
    }

    private void SetDevice(object sender, OnlineConnectionLostEventArgs e)
    {
        // The delegate's event counts as handled only if the wrapper's own ConnectionLost raise
        // reports it handled.
        e.Handled = base.RaiseConnectionLost();
    }

    private void SetDevice(object sender, OnlineStatusChangeEventArgs e)
    {
        // Status is read from the current delegate rather than from the event; only the message
        // and trial count come from the arguments.
        if (delegatedDevice != null)
            base.SetStatus(((IOnlineDevice)delegatedDevice).Status, e.Message, e.TrialsCount);
    }
}
