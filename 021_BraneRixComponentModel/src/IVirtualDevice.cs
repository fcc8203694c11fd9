namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A device reached through a serial decoder. Callers must ask for a pin or a Bluetooth ID when
    /// the matching flag is true.
    /// </summary>
    public interface IVirtualDevice
    {
        /// <summary>
        /// Get the devices provided and supported by the serial decoder
        /// </summary>
        string[] SupportedDevices { get; }

        /// <summary>
        /// Create and return a serial decoder implementing IDevice
        /// </summary>
        /// <returns></returns>
        object GetSerialDecoder();

        /// <summary>
        /// Tells whether the device interface requires pin number or not (true/false)
        /// </summary>
        bool RequiresPinNumber { get; }

        /// <summary>
        /// Tells whether the device interface requires bluetooth ID or not (true/false)
        /// </summary>
        bool RequiresBluetoothID { get; }
    }
}
