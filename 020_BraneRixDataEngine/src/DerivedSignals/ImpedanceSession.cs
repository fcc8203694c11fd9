using System;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Represents a signal consisting of two channels - one input electrode and one scaling electrode.
    /// </summary>
    public class ImpedanceSession : MultipleInputSession
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="ImpedanceSession"/> class.
        /// </summary>
        /// <param name="sourceSessions">List of source sessions</param> 
        public ImpedanceSession(ISession[] sourceSessions) : base(sourceSessions) { }

        #endregion

        #region Methods

        /// <summary>
        /// Reads samples from the session.
        /// </summary>
        /// <param name="index">Start index</param>
        /// <param name="length">Number of samples to read</param>
        /// <param name="options">Read options</param>
        /// <returns>Array of samples</returns>
        public override unsafe double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Index 0 is the input electrode and index 1 is the scaling electrode. Both are read
            // from this session's aligned start time.
            DoubleVector iSamples = (DoubleVector)this.GetSessionSamples(0, index, length, options);
            DoubleVector rSamples = (DoubleVector)this.GetSessionSamples(1, index, length, options);

            // Only the overlap of the two reads is combined. Any tail of the first input beyond it
            // is returned unchanged.
            int samplesCount = Math.Min(iSamples.Length, rSamples.Length);
            if (samplesCount == 0)
            {
                return iSamples.Vector;
            }

            double[] i = iSamples.Vector;
            double[] r = rSamples.Vector;
            fixed (double* iPtr = i)
            {
                fixed (double* rPtr = r)
                {
                    double* ip = iPtr;
                    double* rp = rPtr;
                    int c = samplesCount;

                    // The first input's buffer is overwritten in place with the sample-wise
                    // maximum, so no new array is allocated.
                    while (c-- != 0)
                    {
                        *ip = Math.Max(*ip++, *rp++);
                    }
                }
            }

            // The result is the first source's buffer. Its length is that read's length, not
            // samplesCount.
            return i;
        }
        #endregion
    }
}
