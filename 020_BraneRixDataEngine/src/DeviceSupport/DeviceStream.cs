/*
 * Wraps a stream together with a length supplied by the caller so it can be handed out as an
 * IDeviceStream. Close releases the stream, drops the reference and sets Length to -1, and after
 * that Read returns -1 without touching any stream. Dispose and the finalizer both go through
 * Close.
 */
using System;
using System.IO;
using Lorvitor.ComponentModel;
using Stream = System.IO.Stream;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class DeviceStream : IDeviceStream
    {
        public DeviceStream(Stream stream, long length)
        {
            Stream = stream;
            Length = length;
        }

        ~DeviceStream()
        {
            Close();
        }

        public long Length
        { get; private set; }

        public Stream Stream
        { get; private set; }

        public void Close()
        {
            if (Stream != null)
            {
                // If closing or disposing throws, the error is swallowed and Stream keeps its
                // reference, but finalization is still suppressed and Length still becomes -1.
                try
                {
                    Stream.Close();
                    Stream.Dispose();
                    Stream = null;
                }
                catch
                {
                }

                // This is reached only while a stream is held, so a second Close finds Stream null
                // and does nothing.
                GC.SuppressFinalize(this);
                Length = -1;
            }
        }

        public int Read(byte[] buffer, int offset, int length)
        {
            if (Stream == null)
            {
                // This -1 is distinct from the 0 that Stream.Read returns at end of stream, so a
                // caller can tell a closed wrapper from an exhausted one.
                return -1;
            }

            return Stream.Read(buffer, offset, length);
        }

        public void Dispose()
        {
            Close();
        }
    }
}
