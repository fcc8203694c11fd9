/*
 * Produces a session whose samples are the first source minus the second, position by position.
 * Both sources are read over the same range from the shared start time, and only the overlap of
 * their returned lengths is subtracted.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Represents a signal consisting of an already calibrated signal and a reference signal, in <see cref="RereferenceSignal"/>
    /// </summary>
    public class RereferenceSession : MultipleInputSession
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="RereferenceSession"/> class.
        /// </summary>
        /// <param name="sourceSessions">List of source sessions</param>
        public RereferenceSession(ISession[] sourceSessions) : base(sourceSessions)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns an empty array when either read comes back empty.
        /// </summary>
        public override unsafe double[] ReadSamples(long index, long length, ReadOptions options)
        {
            DoubleVector iSamples = (DoubleVector)this.GetSessionSamples(0, index, length, options);
            DoubleVector rSamples = (DoubleVector)this.GetSessionSamples(1, index, length, options);

            int samplesCount = Math.Min(iSamples.Length, rSamples.Length);
            if (samplesCount == 0)
            {
                return new double[0];
            }

            double[] i = iSamples.Vector;
            double[] v = rSamples.Vector;
            fixed (double* iPtr = i)
            {
                fixed (double* rPtr = v)
                {
                    double* ip = iPtr;
                    double* vp = rPtr;
                    // Results are written in place into the shorter buffer, or the first buffer on
                    // a tie, and that buffer is returned. Example: first {5, 7, 9} and second {1,
                    // 2} give {4, 5} in the second buffer. Each value is read before its slot is
                    // overwritten.
                    double* rp = i.Length > v.Length ? vp : ip;
                    int c = samplesCount;

                    while (c-- != 0)
                    {
                        *rp = (*ip++) - (*vp++);
                        rp++;
                    }
                }
            }

            return i.Length > v.Length ? v : i;
        }

        #endregion
    }
}
