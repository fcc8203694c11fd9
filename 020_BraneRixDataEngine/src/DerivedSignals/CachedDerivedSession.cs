/*
 * Caches a derived signal's samples in a private temporary file of raw doubles, so they can be
 * appended as they are produced and later read back by sample index. AddSamples opens the file on
 * first use and appends to it, ReadSamples seeks to and reads a range, and Dispose closes and
 * deletes the file. One lock object guards the stream and the sample count that these methods
 * share. The session also follows its source session's time offset through the SessionChanged
 * event, and reports itself online until IsProcessed is set.
 */
namespace BraneRix.DataEngine.DerivedSignals
{
    using System;
    using System.IO;

    using log4net;

    using Lorvitor.ComponentModel;

    /// <summary>
    ///   A session of a cached derived signal.
    /// </summary>
    public class CachedDerivedSession : Session, IDerivedSession
    {
        #region Static Fields

        private static readonly ILog _logger = LogManager.GetLogger(typeof(CachedFileDerivedSignal));

        #endregion

        #region Fields

        private readonly object _lockObject = new object();

        /// <summary>
        /// AddSamples flushes only when more than this has passed since the last flush; the first
        /// call always flushes because _lastFlushTime starts at DateTime.MinValue.
        /// </summary>
        private readonly TimeSpan _maxTimeBetweenFlushes = TimeSpan.FromMilliseconds(500);

        private readonly ISession _sourceSession;

        /// <summary>
        /// This is the source's offset at construction, used as a zero point: if it was 2 s and
        /// later becomes 5 s, this session's TimeOffset becomes 3 s.
        /// </summary>
        private readonly TimeSpan _sourceTimeOffset;

        private readonly string _fileName;

        private FileStream _fileStream;

        private DateTime _lastFlushTime;

        /// <summary>
        /// Counts samples written, not bytes; each sample takes 8 bytes in the file.
        /// </summary>
        private long _length;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="CachedDerivedSession" /> class.
        /// </summary>
        public CachedDerivedSession(DateTime startTime, double samplingRate, bool isPreview, ISession sourceSession)
            : base(startTime, samplingRate, isPreview)
        {
            this.IsProcessed = false;
            // Only the path is chosen here; the file itself is created by the first AddSamples
            // call.
            this._fileName = GetTempFileName("noxtmp");
            this._sourceSession = sourceSession;
            this._sourceTimeOffset = sourceSession.TimeOffset;
            sourceSession.SessionChanged += this.SourceSessionChanged;
        }

        /// <summary>
        ///   Releases files associated with this session
        /// </summary>
        public void Dispose()
        {
            // Runs under the lock shared with AddSamples and ReadSamples. Once the stream is null,
            // ReadSamples returns an empty array, and a second Dispose call does nothing.
            lock (this._lockObject)
            {
                if (this._fileStream != null)
                {
                    this._fileStream.Close();
                    this._fileStream.Dispose();

                    File.Delete(this._fileName);
                    this._fileStream = null;
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///   Gets the stop time.
        /// </summary>
        /// <returns> </returns>
        public override DateTime StopTime
        {
            get
            {
                // Derived from the cached sample count, so it grows as AddSamples appends; for
                // example, 1000 samples at 250 Hz put the stop time 4 s after StartTime.
                return this.StartTime.AddSeconds(this.NumberOfSamples / this.SamplingRate);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Gets the number of samples.
        /// </summary>
        /// <returns> The number of samples of the session </returns>
        public override long NumberOfSamples
        {
            get
            {
                return this._length;
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether this instance is processed?
        /// </summary>
        public bool IsProcessed { get; set; }

        /// <summary>
        /// Returns true iff this session can be read with its full CompletionTimeout from ReadOptions.
        /// </summary>
        public override bool IsOnline
        {
            get
            {
                // The session is online until IsProcessed is set to true; the constructor sets it
                // to false.
                return !this.IsProcessed;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///   Adds the specified samples.
        /// </summary>
        /// <param name="samples"> The samples. </param>
        public void AddSamples(double[] samples)
        {
            lock (this._lockObject)
            {
                if (this._fileStream == null)
                {
                    // Opened lazily with FileShare.None, so no other handle can open the cache
                    // file while this session holds it.
                    this._fileStream = File.Open(
                        this._fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None); // Private
                }
                this._length += samples.Length;
                var binaryWriter = new BinaryWriter(this._fileStream);
                // Seeking to the end is needed because ReadSamples moves the shared stream
                // position; without it, new samples would overwrite earlier ones.
                this._fileStream.Seek(0, SeekOrigin.End);
                foreach (var sample in samples)
                {
                    binaryWriter.Write(sample);
                }

                if (DateTime.UtcNow - this._lastFlushTime > this._maxTimeBetweenFlushes)
                {
                    binaryWriter.Flush();
                    this._lastFlushTime = DateTime.UtcNow;
                }
            }
        }

        public bool HasSourceSession(Guid sourceSessionGuid)
        {
            // Checks the direct source by Guid, then recurses through a chain of derived sessions.
            // Because && binds tighter than ||, the recursion runs only when the Guid differs and
            // the source is an IDerivedSession.
            return this._sourceSession.Guid == sourceSessionGuid || this._sourceSession is IDerivedSession
                   && ((IDerivedSession)this._sourceSession).HasSourceSession(sourceSessionGuid);
        }

        /// <summary>
        ///   Reads the samples.
        /// </summary>
        /// <param name="index"> The index. </param>
        /// <param name="length"> The length. </param>
        /// <param name="options"> The options. </param>
        /// <returns> </returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            lock (this._lockObject)
            {
                // An index equal to the count passes this check but reads zero bytes, which also
                // gives an empty array.
                if (this._fileStream == null || index > this._length)
                {
                    return new double[0];
                }
            }

            // A negative start is clipped to 0 and the length shortened by the same amount, so
            // index -3 with length 10 becomes index 0 with length 7. A range lying wholly before 0
            // leaves a negative length and returns empty.
            if (index < 0)
            {
                length += index;
                index = 0;
            }
            if (length < 0)
            {
                return new double[0];
            }

            // The buffer is sized for the whole request, but the result is sized from the bytes
            // actually read, so a range running past the end is cut short. With 100 samples
            // cached, index 95 and length 10 read 40 bytes and return 5 samples.
            var byteArray = new byte[length * sizeof(double)];
            int bytesRead;
            lock (this._lockObject)
            {
                this._fileStream.Seek(index * sizeof(double), SeekOrigin.Begin);
                bytesRead = this._fileStream.Read(byteArray, 0, (int)(length * sizeof(double)));
            }

            var result = new double[bytesRead / sizeof(double)];
            unsafe
            {
                // Reinterprets the byte buffer as doubles and copies them one by one, the inverse
                // of the BinaryWriter.Write(double) calls in AddSamples.
                fixed (byte* byteArrayPtr = byteArray)
                {
                    fixed (double* resultPtr = result)
                    {
                        var shortResult = (double*)byteArrayPtr;
                        for (int i = 0; i < result.Length; ++i)
                        {
                            resultPtr[i] = *shortResult;
                            ++shortResult;
                        }
                    }
                }
            }

            return result;
        }

        #endregion

        #region Methods

        private static string GetTempFileName(string extension)
        {
            // GetRandomFileName gives a random name, ChangeExtension replaces its extension, and
            // the name is placed in the current user's temp folder.
            string tempFileName = Path.GetRandomFileName();
            tempFileName = Path.ChangeExtension(tempFileName, extension);
            tempFileName = Path.Combine(Path.GetTempPath(), tempFileName);
            return tempFileName;
        }

        private void SourceSessionChanged(object sender, EventArgs e)
        {
            this.TimeOffset = ((ISession)sender).TimeOffset - this._sourceTimeOffset;
        }

        #endregion
    }
}
