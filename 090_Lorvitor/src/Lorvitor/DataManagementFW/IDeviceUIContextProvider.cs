namespace Lorvitor.DataManagementFW
{
    /// <summary>
    /// Any components that support Device Block User Interface Formats need to provide their DeviceUIContext object
    /// </summary>
    public interface IDeviceUIContextProvider
    {
        /// <summary>
        /// Context object supplied by components that support device block UI formats.
        /// </summary>
        DeviceUIContext DeviceUIContext { get; set; }
    }
}
