namespace BraneRix.ComponentModel.UI
{
    /// <summary>
    /// A device template is a control which connects to and manages a digital device.
    /// For instance a CM1 or CM3000.
    /// </summary>
    public interface IDeviceTemplate
    {
        /// <summary>
        /// Identifies the device type that this template handles.
        /// </summary>
        string DeviceID { get; }
    }
}
