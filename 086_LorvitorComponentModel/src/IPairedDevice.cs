namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for a device that is paired with another device.
    /// This allows the system to decide what recording files and other information belong to
    /// one recording. For Eos-XTi this is the XTi2 and XTi1 device -- the XT is 'paired' two a
    /// main device that takes care of configuring, event handling, etc.
    /// </summary>
    public interface IPairedDevice
    {
        /// <summary>
        /// This is the device that configures the device, has event marker storage
        /// and 'owns' the recording
        /// </summary>
        IDevice MainDevice { get; }

        /// <summary>
        /// This is the paired device that is a receiver and does not have additional capabilities.
        /// </summary>
        IDevice HostDevice { get; }
    }
}
