/*
 * Extends FileStream so that Read, Seek and Write each run under one private lock, which keeps
 * calls from different threads on a shared stream from overlapping.
 */
using System.IO;

namespace BraneRix.ComponentModel { 
    /// <summary>
    /// A file stream whose reads, seeks and writes are serialized between threads.
    /// </summary>
    public class ThreadSafeFileStream : FileStream
    {
        /// <summary>
        /// Per-instance lock object. Each override holds it only for its own call, so a Seek
        /// followed by a Read on one thread can still have another thread's call run between them.
        /// </summary>
        private object _syncRoot = new object();

        public ThreadSafeFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
            : base(path, mode, access, share, bufferSize, options)
        {
        }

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
    }
}
