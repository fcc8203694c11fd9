/*
 * Holds a block of samples read from a session, together with the session index of the block's
 * first sample. Callers can iterate or index the block locally and map each position back to the
 * session.
 */
using System.Collections;
using System.Collections.Generic;
namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Class passed as argument to the batch read function
    /// </summary>
    public class SessionSamplesBatch : IEnumerable<double>
    {
        /// <summary>
        /// The array is stored as passed, not copied.
        /// </summary>
        private double[] _samples;
        private long _startIndex;

        public SessionSamplesBatch(double[] samples, long startIndex)
        {
            _samples = samples;
            _startIndex = startIndex;
        }

        public int Length { get { return _samples.Length; } }

        /// <summary>
        /// Example: a batch starting at 1000 maps local index 5 to session index 1005. No range
        /// check is made.
        /// </summary>
        public long SessionIndex(long localIndex) { return _startIndex + localIndex; }

        public double this[long localIndex] { get { return _samples[localIndex]; } }

        #region IEnumerable<double> Members

        public IEnumerator<double> GetEnumerator()
        {
            foreach (var sample in _samples)
            {
                yield return sample;
            }

        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _samples.GetEnumerator();
        }

        #endregion

    }
}
