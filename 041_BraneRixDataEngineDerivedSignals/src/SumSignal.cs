using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Produces one value per epoch: the sum of that epoch's samples.
    /// </summary>
    internal class SumSession : DerivedEpochSession
    {
        public SumSession(ISession session, TimeSpan epochSize, bool hasInvalidValues) : base(session, epochSize, hasInvalidValues)
        { }

        /// <summary>
        /// Reads all the samples in range (index..(index+length-1)).
        /// </summary>
        /// <param name="index">Starting index.</param>
        /// <param name="length">Number of samples to be read.</param>
        /// <param name="options">Indicates if the caller is interested in invalid samples.</param>
        /// <returns></returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> derivedValues = new List<double>();

            // Each output index is one epoch, not one source sample.
            for (long i = index; i < index + length; i++)
            {
                //read epoch values from original session
                double[] epochValues = ReadEpochSamples(i, options);
                // Empty epochs add nothing, so the result can be shorter than length and later
                // values shift to lower positions.
                if (epochValues.Length > 0)
                {
                    derivedValues.Add(Maths.Sum(new DoubleVector(epochValues)));
                }
            }

            double[] result = new double[derivedValues.Count];
            derivedValues.CopyTo(result);
            return result;
        }

    }

    /// <summary>
    /// Creates a signal that represents Sum of all points in the epoch.
    /// </summary>
    public class SumSignal : DerivedEpochSignal
    {
        /// <summary>
        /// Initializes the signal.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            ValidateInputSource();

            CreateSignalType("Sum");
            CreateLabel(Strings.SumLabel);

            _name = "Sum - Derived Signal";

            // Setting the source type must happen before base.Initialize, which is the final step.
            SetSourceType(SourceType.Spectral);

            return base.Initialize();
        }

        /// <summary>
        /// Initialize the session for reading.
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        protected override ISession InitializeSession(ISession session)
        {
            // The session is given the epoch duration when it is made, so it reads epochs of that
            // duration.
            return new SumSession(session, this.EpochDuration, HasInvalidSamples);
        }

        /// <summary>
        /// Gets the id of the signal.
        /// </summary>
        /// <returns></returns>
        public override string GetSignalID()
        {
            return "BraneRix.SumSignal";
        }

    }

}
