using System;
using System.IO;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for download device data streams. Just wraps the stream.
    /// </summary>
    public interface IDeviceStream : IDisposable
    {
        /// <summary>
        /// Stream length in bytes.
        /// </summary>
        long Length { get; }

        /// <summary>
        /// Closes the stream
        /// </summary>
        void Close();

        /// <summary>
        /// Read up to length bytes from the stream and write them into the buffer starting
        /// from offset. Returns the number of bytes actually read. This function may not
        /// fill the buffer completely and there is no guarantee in which this function
        /// returns the requested number of bytes.
        /// </summary>
        int Read(byte[] buffer, int offset, int length);

	    /// <summary>
	    /// Underlying stream; Read and Close act on the same data.
	    /// </summary>
	    Stream Stream { get; }
    }
}
