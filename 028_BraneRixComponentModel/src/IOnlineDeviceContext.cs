/*
 * Context for an online device: destination recording, writable file format and a recovery flag.
 */
namespace BraneRix.ComponentModel
{
    public interface IOnlineDeviceContext
    {
        IRecording DestinationRecording { get; }

        IWriteableFileFormat FileFormat { get; }

        bool RecoveringDevice { get; }
    }
}
