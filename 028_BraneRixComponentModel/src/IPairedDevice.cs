/*
 * Pairs a main device with a host device, both read-only.
 */
namespace BraneRix.ComponentModel
{
    public interface IPairedDevice
    {
        IDevice MainDevice { get; }

        IDevice HostDevice { get; }
    }
}
