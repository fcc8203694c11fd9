namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// How a device is identified: not at all, by PIN, or by Bluetooth address.
    /// </summary>
    public enum DeviceIdentificationType
    {
        None = 0,
        PIN = 1,
        BDA = 2
    }
}
