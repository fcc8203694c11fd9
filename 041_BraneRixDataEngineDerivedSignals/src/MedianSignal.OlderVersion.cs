/*
 * Derives a per-epoch median trace. MedianSignal sets the type Median, its label, name and General
 * source type before deferring to the base Initialize. It wraps every session in a MedianSession,
 * which calls Maths.Median once for each requested epoch that has samples.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.FunctionParsing;
using resx = BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
    class MedianSession : DerivedEpochSession
    {
        public MedianSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues) { }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Results are gathered in a list because empty epochs are skipped, so the final count
            // is only known after the loop. For example, reading 4 epochs of which one is empty
            // gives 3 values.
            List<double> buffer = new List<double>();

            for (long i = index; i < index + length; i++)
            {
                double[] dataBuffer = ReadEpochSamples(i, options);

                if(dataBuffer.Length > 0)
                    buffer.Add(Maths.Median(new DoubleVector(dataBuffer)));
            }

            double[] readSamples = new double[buffer.Count];
            buffer.CopyTo(readSamples);

            return readSamples;
        }
    }

    public class MedianSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();
            CreateSignalType("Median");

            CreateLabel(resx.Strings.MedianLabel);
            _name = "Median - Derived Trace";
            SetSourceType(SourceType.General);

            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            return new MedianSession(session, EpochDuration, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.MedianSignal";
        }
    }
}
