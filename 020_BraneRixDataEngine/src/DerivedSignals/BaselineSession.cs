namespace BraneRix.DataEngine.DerivedSignals
{
    using System;

    using Lorvitor.ComponentModel;

    /// <summary>
    ///   A Derived Session where the samples are the mean of its sources'
    /// </summary>
    public class BaselineSession : MultipleInputSession
    {
        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="BaselineSession" /> class.
        /// </summary>
        /// <param name="sourceSessions"> The source sessions. </param>
        public BaselineSession(ISession[] sourceSessions)
            : base(sourceSessions)
        {
        }

        /// <summary>
        ///   Reads the samples.
        /// </summary>
        /// <param name="index"> The index. </param>
        /// <param name="length"> The length. </param>
        /// <param name="options"> The options. </param>
        /// <returns> The Mean of the sources </returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // The first source's samples form the accumulator, so its length fixes the result
            // length.
            double[] samples = GetSessionSamples(0, index, length, options);
            for (int i = 1; i < SourceSessions.Length; i++)
            {
                double[] sourceSamples = GetSessionSamples(i, index, length, options);
                // Samples from a longer source beyond the first source's length are dropped; a
                // shorter source adds nothing past its end.
                int minLength = Math.Min(samples.Length, sourceSamples.Length);
                for (int j = 0; j < minLength; j++)
                {
                    samples[j] += sourceSamples[j];
                }
            }

            // Every position is divided by the full source count, even where a shorter source
            // added nothing, so sums [2,4]+[4] give [3,2].
            double nDivider = SourceSessions.Length;
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] /= nDivider;
            }

            return samples;
        }

        #endregion
    }
}
