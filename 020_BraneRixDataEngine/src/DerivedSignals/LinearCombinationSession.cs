/*
 * Produces a session whose samples are a weighted sum of several source sessions, with one
 * constant per source in matching order. Each read fetches the same range from every source,
 * aligned to the shared start time, and accumulates scale times sample at each position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Represents a session which is a linear combination of nof source sessions.
    /// </summary>
    public class LinearCombinationSession : MultipleInputSession
    {
        #region Fields

        /// <summary>
        /// One weight per source session, matched by index. The array passed in is stored as is.
        /// </summary>
        private readonly double[] _scalingConstants;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearCombinationSession"/> class.
        /// </summary>
        /// <param name="sourceSessions">List of source sessions</param>
        /// <param name="scalingConstants">Array of scaling constants for the linear combination</param>
        public LinearCombinationSession(ISession[] sourceSessions, double[] scalingConstants)
            : base(sourceSessions)
        {
            // Rejects an empty source list and any mismatch between the number of sessions and the
            // number of constants.
            if (sourceSessions.Length < 1 || sourceSessions.Length != scalingConstants.Length)
            {
                throw new ArgumentException();
            }

            _scalingConstants = scalingConstants;
        }
        #endregion

        #region Public functions and events

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<(double scale, double[] samples)> sourceSamples = new List<(double scale, double[] samples)>();

            for (int i = 0; i < this._scalingConstants.Length; i++)
            {
                var samples = this.GetSessionSamples(i, index, length, options);
                sourceSamples.Add((_scalingConstants[i], samples));
            }

            // Sized to the requested length, so positions beyond the shortest source's data stay
            // zero. Example: constants {1, -0.5} with samples {4, 6} and {2, 2} give {3, 5}.
            double[] result = new double[length];
            // Only positions that every source actually returned are summed.
            int minLength = sourceSamples.Min(sl => sl.samples.Length);
            for (int s = 0; s < minLength; s++)
            {
                foreach (var sourceSample in sourceSamples)
                {
                    double scale = sourceSample.scale;
                    double[] sourceSamplesArray = sourceSample.samples;
                    result[s] += scale * sourceSamplesArray[s];
                }
            }
          
            return result;
        }
        #endregion
    }
}
