namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// How a device is identified: not at all, by PIN, or by Bluetooth address.
    /// </summary>
    public enum DeviceIdentificationType
    {
        None = 0,
        PIN = 1,
        BDA = 2,
        DeviceName = 3 // 044's FingerLink: told apart by its device name
    }
}
