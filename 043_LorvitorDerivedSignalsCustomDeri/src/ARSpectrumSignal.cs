/*
 * Produces a derived trace with one value per epoch: the result of Maths.Span over that epoch's
 * samples. PeakToPeakSignal validates its input and sets up its type, label, name and source type.
 * Its InitializeSession then wraps the source session in a PeakToPeakSession, which does the
 * per-epoch reading.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    internal class PeakToPeakSession : DerivedEpochSession
    {
        public PeakToPeakSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues) { }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> result = new List<double>();

            // Each i is passed to ReadEpochSamples as an epoch index, so index and length count
            // epochs, not raw samples.
            for (long i = index; i < index + length; i++)
            {
                double[] epochSamples = base.ReadEpochSamples(i, options);
                // Empty epochs add nothing, so the result can hold fewer than length values, and
                // later values move to earlier positions.
                if (epochSamples.Length > 0)
                {
                    result.Add(Maths.Span(new DoubleVector(epochSamples)));
                }
            }

            double[] retVal = new double[result.Count];
            result.CopyTo(retVal);

            return retVal;
        }
    }

    /// <summary>
    /// Defines a signal type which provides a peak to peak value signal.
    /// </summary>
    public class PeakToPeakSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();

            base.CreateSignalType("PeakToPeak");
            base.CreateLabel(Strings.PeakToPeakLabel);
            base.Info.Name = "Peak to Peak - Derived Trace";
            SetSourceType(SourceType.FloatSingleChannel);
            // The base Initialize runs last, after the type, label and source type are set.
            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            // The signal's epoch size and invalid-sample flag are passed through to the session.
            return new PeakToPeakSession(session, _epochSize, this.HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.PeakToPeakSignal";
        }
    }

}
