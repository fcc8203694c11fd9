/*
 * Derives a per-epoch peak-to-peak trace, one value from Maths.Span for each requested epoch that
 * has samples. PeakToPeakSignal sets its type, label, name and General source type in Initialize.
 * It then hands each session to a PeakToPeakSession built from the _epochSize field and
 * HasInvalidSamples.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.FunctionParsing;
using resx = BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
    class PeakToPeakSession : DerivedEpochSession
    {
        public PeakToPeakSession(
            ISession session,
            TimeSpan epochSize,
            bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues) { }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Empty epochs are dropped rather than padded. Reading epochs 0 to 2 with epoch 1
            // empty therefore returns [span0, span2], and span2 sits at position 1.
            List<double> buffer = new List<double>();

            for (long i = index; i < index + length; i++)
            {
                double[] dataBuffer = ReadEpochSamples(i, options);

                if(dataBuffer.Length > 0)
                    buffer.Add(Maths.Span(new DoubleVector(dataBuffer)));
            }

            double[] readSamples = new double[buffer.Count];
            buffer.CopyTo(readSamples);

            return readSamples;
        }
    }

    public class PeakToPeakSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();
            CreateSignalType("PeakToPeak");
            CreateLabel(resx.Strings.PeakToPeakLabel);
            _name = "Peak to Peak - Derived Trace";
            SetSourceType(SourceType.General);

            // base.Initialize runs last, after type, label and name are set, and its result is
            // returned unchanged.
            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            return new PeakToPeakSession(session, _epochSize, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.PeakToPeakSignal";
        }
    }
}
