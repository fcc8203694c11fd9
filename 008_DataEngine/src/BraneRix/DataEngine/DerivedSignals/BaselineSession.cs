/*
 * Averages several input sessions sample by sample. At each position it sums the values across
 * sessions and divides by the session count. For example, inputs [2, 4] and [4, 6] give sums [6,
 * 10] and the result [3, 5].
 */
using System;
using System.Linq;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Summary description for BaselineSession.
    /// </summary>
    /// 
    public class BaselineSession : MultipleInputSession
    {
        #region Properties

        public BaselineSession(ISession[] sessions) : base(sessions) { }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            double[] dbit = GetSessionSamples(0, index, length, options);

            // Each later session adds only over the positions that both arrays share, so the
            // result keeps the length of the first session.
            for (int j=1; j<_sessions.Length; j++)
            {
                double[] b2it = GetSessionSamples(j, index, length, options);
                int resCount = Math.Min(dbit.Length, b2it.Length);
                for (int i=0; i<resCount; i++)
                    dbit[i] += b2it[i];
            }

            double div = _sessions.Length;
            for (int i=0; i<dbit.Length; i++)
                dbit[i] /= div;

            return dbit;
        }

        #endregion
    }
}
