/*
 * A FileStream whose Read, Seek and Write calls are each serialised by a per-instance lock, plus a
 * method that positions and writes under one lock.
 */
using System.IO;

namespace Lorvitor.SystemUtilities
{
    public class ThreadSafeFileStream : FileStream
    {
        public ThreadSafeFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
            : base(path, mode, access, share, bufferSize, options)
        {
        }

        private readonly object _syncRoot = new object();

        public override int Read(byte[] array, int offset, int count)
        {
            lock (_syncRoot)
            {
                return base.Read(array, offset, count);
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            lock (_syncRoot)
            {
                return base.Seek(offset, origin);
            }
        }

        public override void Write(byte[] array, int offset, int count)
        {
            lock (_syncRoot)
            {
                base.Write(array, offset, count);
            }
        }

        /// <summary>
        /// Separate Seek and Write calls can be interleaved with another thread's calls; holding
        /// the lock across both makes the write land at the requested offset.
        /// </summary>
        public void SeekAndWrite(long seekOffset, SeekOrigin origin, byte[] array, int writeOffset, int count)
        {
            lock (_syncRoot)
            {
                base.Seek(seekOffset, origin);
                base.Write(array, writeOffset, count);
            }
        }
    }
}
