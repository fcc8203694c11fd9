namespace BraneRix.ComponentModel
{
    // IDeviceStream is an IDisposable structure to allow one
    // layer of streams to close another stream when it is closed,
    // eg. as in UploadDeviceStreamWrapper.
    // There is no need to use IDeviceStream in other ways than through Stream.
    public interface IDeviceStream : System.IDisposable
    {
        /// <summary>
        /// Implementations close the wrapped Stream together with this object, so one stream layer
        /// can close the one beneath it.
        /// </summary>
        int Length { get; }

        void Close();

        int Read(byte[] buffer, int offset, int length);

        System.IO.Stream Stream { get; }
    }
}
