namespace Lorvitor.DataManagement
{
    /// <summary>
    /// Device type names as the program writes them (ToString() of a member). Only the member its
    /// callers use: the Lorvitor recorder, whose Bluetooth PIN LorvitorDeviceUtilitiesStd works out.
    /// </summary>
    public enum DeviceTypeName
    {
        Lorvitor
    }
}
