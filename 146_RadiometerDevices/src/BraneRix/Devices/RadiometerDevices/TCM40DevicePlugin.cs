namespace BraneRix.Devices.RadiometerDevices
{
    #region Using Directives

    

    #endregion

    /// <summary>
    /// Defines TCM40 device plugin that can be added to an SPP channel.
    /// </summary>
    public class TCM40DevicePlugin : Lorvitor.ComponentModel.DevicePlugin
    {
        #region Methods
        #region Constructors
        /// <summary>
        /// Parameterless so the plugin host can create the plugin without arguments; a device is
        /// only built through CreateDevice.
        /// </summary>
        public TCM40DevicePlugin()
        {
        }
        #endregion
        #endregion
        #region Properties
        #region Identifiers
        /// <summary>
        /// Gets the ID of the device.
        /// </summary>
        public override string ID => StringResolver.Resolve(636239504);
        /// <summary>
        /// Gets the name of this device. E.g. "BT Mems Sensor".
        /// </summary>
        public override string Name => Lorvitor.CommonStrings.Strings.RadiometerTCM40Name;
        /// <summary>
        /// Gets whether the device is virtual. I.e. does not have a physical
        /// representation and is created, for instance, by a digital signal
        /// processing module.
        /// </summary>
        public override bool IsVirtual => true;
        /// <summary>
        /// Gets the description of this device.
        /// </summary>
        public override string Description => Lorvitor.CommonStrings.Strings.RadiometerTCM40Description;
        #endregion
        #region Factories
        /// <summary>
        /// Creates a device based on the information passed to this class on
        /// device registration. 
        /// </summary>
        /// <param name="deviceInfo">The information that was used when this add-in
        /// was registered - typically a serial number.</param>
        /// <returns>A device.</returns>
        public override Lorvitor.ComponentModel.IDevice CreateDevice(Lorvitor.ComponentModel.DeviceInformation deviceInfo)
        {
            // Properties stored at registration are applied to a fresh device, so each call
            // returns a separate instance rather than a shared one.
            var device = new TCM40Device();
            device.LoadProperties(deviceInfo.Properties);
            return device;
        }
        /// <summary>
        /// Creates a device using a default set of parameters.
        /// </summary>
        /// <returns>A device.</returns>
        public override Lorvitor.ComponentModel.IDevice CreateDevice()
        {
            // Returns a device without loading registration properties, so it keeps whatever
            // defaults TCM40Device sets itself.
            return new TCM40Device();
        }
        #endregion
        #region Categories
        /// <summary>
        /// Gets the category of devices that.
        /// </summary>
        public override Lorvitor.ComponentModel.DeviceCategory Category => Lorvitor.ComponentModel.DeviceCategory.VitalSign;
        #endregion
        #region Usage
        /// <summary>
        /// Returns true if the device can be used in the specified recording 
        /// type. 
        /// </summary>
        /// <remarks>
        /// Some devices produce signals that are three-dimensional, meaning that
        /// they produce multiple channels. A respiratory belt is a good example
        /// of this.
        /// <para>
        /// A recording type is a class that defines how a device's signals are
        /// to be recorded. Generally-speaking, if a device has multiple,
        /// interdependent channels, it can only be used in the recording type that
        /// was specially designed to accodomted it (e.g. a digital respiratory
        /// belt is typically a 16-channel device that typically makes use only of
        /// its 16th channel and so is only suitable for the digital recording 
        /// type).
        /// </para>
        /// <para>
        /// Other devices, such as a heart rate sensor, can be used in all
        /// recording types. Recording types, by design, are such that they can
        /// usually accomodate any recording input that is not 3-dimensional in 
        /// nature.
        /// </para>
        /// </remarks>
        public override bool CanBeUsedInRecordingType(Lorvitor.ComponentModel.RecordingTypeEnum recordingType)
        {
            // Only the analogue recording type accepts this device; every other recording type
            // returns false.
            return recordingType == Lorvitor.ComponentModel.RecordingTypeEnum.Analogue;
        }
        /// <summary>
        /// Returns the channels configuration to set up a BT SPP port for this device
        /// </summary>
        public override Lorvitor.ComponentModel.SPPTemplates SppChannels => TemplateFactory.CreateSppTemplates(StringResolver.Resolve(636239504), Name, string.Empty, string.Empty);

        /// <summary>
        /// The parent device ID is not used; this device is always identified by channel.
        /// </summary>
        public override Lorvitor.ComponentModel.DeviceIdentificationType IdentificationType(string parentDeviceId)
        {
            return Lorvitor.ComponentModel.DeviceIdentificationType.ByChannel;
        }
        #endregion
        #endregion
    }
}
