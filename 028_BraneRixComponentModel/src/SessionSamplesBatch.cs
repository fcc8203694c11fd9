using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Session samples batch
    /// </summary>
    public class SessionSamplesBatch : IEnumerable<double>
    {
        private readonly double[] _samples;
        private readonly long _startIndex;

        /// <summary>
        /// The array is stored as given, not copied, so changes made by the caller show through the
        /// batch.
        /// </summary>
        public SessionSamplesBatch(double[] samples, long startIndex)
        {
            _samples = samples;
            _startIndex = startIndex;
        }
        /// <summary>
        /// Gets the length.
        /// </summary>
        /// <value>The length.</value>
        public int Length
        {
            get { return _samples.Length; }
        }

        /// <summary>
        /// Gets the index of the session.
        /// </summary>
        /// <param name="localIndex">Index of the local.</param>
        /// <returns></returns>
        public long SessionIndex(long localIndex)
        {
            // Maps a position within this batch to the session index. For example, startIndex
            // 20000 and local 5 give 20005.
            return _startIndex + localIndex;
        }

        /// <summary>
        /// Gets the <see cref="System.Double"/> at the specified session index.
        /// </summary>
        /// <value></value>
        public double this[long localIndex]
        {
            get { return _samples[localIndex]; }
        }

        /// <summary>
        /// Yields the samples in array order, the same order SessionIndex numbers them.
        /// </summary>
        public IEnumerator<double> GetEnumerator()
        {
            foreach (double sample in _samples)
            {
                yield return sample;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _samples.GetEnumerator();
        }
    }
}
