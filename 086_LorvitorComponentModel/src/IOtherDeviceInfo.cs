namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Information about another device that co-operated with a device during a recording.
    /// </summary>
    public interface IOtherDeviceInfo
    {
        /// <summary>
        /// Identifier, serial, Bluetooth device address and recording template name of the other
        /// device.
        /// </summary>
        string DeviceID { get; set; }
        string DeviceSerial { get; set; }
        string DeviceBDA { get; set; }
        string RecordingTemplate { get; set; }
    }
}
