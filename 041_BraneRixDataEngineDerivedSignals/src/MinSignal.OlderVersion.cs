/*
 * Derives a per-epoch minimum trace. MinSignal prepares its type, label, name and General source
 * type. Each session it receives is wrapped in a MinSession, whose ReadSamples reduces every
 * requested epoch with Maths.Min.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.FunctionParsing;
using resx = BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
    class MinSession : DerivedEpochSession
    {
        public MinSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues) { }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> buffer = new List<double>();
            // The loop runs from index up to but not including index + length, so a length of 0 or
            // less reads nothing and returns an empty array. Epochs with no samples are also left
            // out, so output positions match epoch indices only when no epoch is empty.
            for (long i = index; i < index + length; i++)
            {
                double[] dataBuffer = ReadEpochSamples(i, options);

                if(dataBuffer.Length > 0)
                    buffer.Add(Maths.Min(new DoubleVector(dataBuffer)));
            }

            double[] readSamples = new double[buffer.Count];
            buffer.CopyTo(readSamples);

            return readSamples;
        }
    }

    public class MinSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();
            CreateSignalType("Min");

            CreateLabel(resx.Strings.MinLabel);
            _name = "Min - Derived Trace";
            SetSourceType(SourceType.General);

            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            return new MinSession(session, EpochDuration, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.MinSignal";
        }
    }
}
