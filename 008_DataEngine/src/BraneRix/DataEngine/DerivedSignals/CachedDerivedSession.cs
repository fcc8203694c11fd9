/*
 * Stores a derived session's samples in a temporary file as consecutive 8-byte doubles, so sample
 * n lives at byte offset n * 8. AddSamples opens the file on first use and appends to it.
 * ReadSamples seeks and copies the bytes back into doubles, and Dispose closes and deletes the
 * file. One lock object guards the stream, because a seek and the read or write that follows must
 * not interleave with another thread's. NumberOfSamples counts the appended values and drives
 * StopTime.
 */
using System;
using System.IO;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Summary description for CachedDerivedSession.
    /// </summary>
    public class CachedDerivedSession : Session
    {
        #region Fields

        /// <summary>
        /// Guards m_fileStream and its position across reader and writer threads.
        /// </summary>
        readonly object m_lockObject = new object();

        /// <summary>
        /// Set by the owning signal. While it is false, the session reports itself online.
        /// </summary>
        bool m_isProcessed;
        double m_scale = 1;

        FileStream m_fileStream = null;
        string m_fileName;
        long m_nSamples = 0;

        #endregion

        #region Constructors

        public CachedDerivedSession(DateTime startTime, double samplingRate, double scale)
            : base(startTime, samplingRate)
        {
            m_scale = scale;
            m_isProcessed = false;

            // Only a file name is reserved here. The file itself is created by the first
            // AddSamples call.
            m_fileName = PathInfo.GetTempFileName(PathInfo.TempLorvitorFileExtension);
        }
        #endregion

        #region Public Methods

        public void Dispose()
        {
            lock (m_lockObject)
            {
                // If no samples were ever written, there is no stream and nothing to delete.
                if (m_fileStream != null)
                {
                    m_fileStream.Close();
                    m_fileStream.Dispose();
                    File.Delete(m_fileName);
                    m_fileStream = null;
                }
            }
        }

        #endregion

        #region Session Override

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // When there is no file yet, or the start lies past the end, the result is an empty
            // array.
            lock (m_lockObject)
                if (m_fileStream == null || index > m_nSamples)
                    return new double[0];

            // A negative start is clipped to zero and shortens the read. Index -3 with length 5
            // becomes index 0 with length 2.
            if (index < 0)
            {
                length += index;
                index = 0;
            }
            if (length < 0)
                return new double[0];

            // Shifting left by 3 multiplies by 8, the byte size of a double. Index 10 with length
            // 5 reads 40 bytes starting at byte 80.
            int bytes = (int)(length << 3);

            byte[] buffer = new byte[bytes];
            int byteCount = 0;
            lock (m_lockObject)
            {
                m_fileStream.Seek(index << 3, SeekOrigin.Begin);
                byteCount = m_fileStream.Read(buffer, 0, bytes);
            }

            // A read near the end may return fewer bytes than asked for, so the result is sized
            // from the bytes actually read. A trailing partial value is dropped.
            double[] results = new double[byteCount >> 3];

            unsafe
            {
                // Reinterprets the byte buffer as doubles in place and copies them out, one value
                // per 8 bytes.
                fixed (byte* buffer2 = buffer)
                    fixed (double* res2 = results)
                    {
                        double* buffer3 = (double*)buffer2;
                        for (int i = 0; i < results.Length; i++)
                            res2[i] = buffer3[i];
                    }
            }

            return results;
        }

        public override DateTime StopTime
        {
            // The duration follows from the count. 512 samples at 256 Hz put StopTime 2 seconds
            // after StartTime.
            get { return StartTime.AddSeconds(NumberOfSamples / SamplingRate); }
        }

        public override long NumberOfSamples
        {
            get { return m_nSamples; }
        }

        #endregion

        #region Public Properties

        public void AddSamples(double[] samples)
        {
            lock (m_lockObject)
            {
                if (m_fileStream == null)
                    m_fileStream = File.Open(m_fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

                // The count is raised inside the lock before the values are written. A reader
                // waiting on the lock therefore sees the new length only once the data is in the
                // stream.
                m_nSamples += samples.Length;

                BinaryWriter writer = new BinaryWriter(m_fileStream);
                // Every write goes to the end of the file, because ReadSamples may have moved the
                // position.
                m_fileStream.Seek(0, SeekOrigin.End);

                foreach (double sample in samples)
                {
                    double value = (double)sample;
                    writer.Write(value);
                }
            }
        }

        public void AddSample(double sample)
        {
            AddSamples(new[] { sample });
        }

        public bool IsProcessed
        {
            get { return m_isProcessed; }
            set { m_isProcessed = value; }
        }

        public override bool IsOnline
        {
            // A session counts as online until its owner marks it processed.
            get { return !IsProcessed; }
        }

        #endregion
    }
}
