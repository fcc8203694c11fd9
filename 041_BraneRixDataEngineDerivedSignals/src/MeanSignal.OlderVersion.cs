/*
 * Derives a per-epoch mean trace. MeanSignal validates its input, names and labels itself, and
 * wraps each session in a MeanSession built from EpochDuration and HasInvalidSamples.
 * MeanSession.ReadSamples then maps each requested epoch index to the value Maths.Mean gives for
 * that epoch's samples.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.FunctionParsing;
using resx = BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
    class MeanSession : DerivedEpochSession
    {
        public MeanSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues) { }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Epochs that return no samples add nothing, so the array can be shorter than length
            // and later values move up. For example, if epochs 5 to 7 are requested and epoch 6 is
            // empty, the result is [mean5, mean7].
            List<double> buffer = new List<double>();

            for (long i = index; i < index + length; i++)
            {
                double[] dataBuffer = ReadEpochSamples(i, options);

                if(dataBuffer.Length > 0)
                    buffer.Add(Maths.Mean(new DoubleVector(dataBuffer)));
            }

            return buffer.ToArray();
        }
    }

    public class MeanSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();
            CreateSignalType("Mean");

            CreateLabel(resx.Strings.MeanLabel);
            _name = "Mean - Derived Signal";
            SetSourceType(SourceType.General);

            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            return new MeanSession(session, EpochDuration, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.MeanSignal";
        }
    }
}
