/*
 * Derives a per-epoch maximum trace. MaxSignal checks its input, sets its type, label, name and
 * General source type, then defers to the base Initialize. It wraps each session it receives in a
 * MaxSession, which turns every requested epoch index into the value Maths.Max gives for that
 * epoch's samples.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.FunctionParsing;
using resx = BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
    class MaxSession : DerivedEpochSession
    {
        public MaxSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            :base(session, epochSize, hasInvalidValues) { }

        /// <summary>
        /// Empty windows before the session's end yield NaN, so each value keeps its window index.
        /// </summary>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // One entry is kept per visited epoch. Reading index 5 with length 3 visits epochs 5,
            // 6 and 7. If epoch 6 is empty but below NumberOfSamples, the result is [max5, NaN,
            // max7]. If epoch 6 is at or past NumberOfSamples, it is skipped and the array holds
            // two values.
            List<double> buffer = new List<double>();

            for (long i = index; i < index + length; i++)
            {
                double[] dataBuffer = ReadEpochSamples(i, options);

                if(dataBuffer.Length > 0)
                    buffer.Add(Maths.Max(new DoubleVector(dataBuffer)));
                else if (i < NumberOfSamples)
                    buffer.Add(double.NaN);
            }

            double[] readSamples = new double[buffer.Count];
            buffer.CopyTo(readSamples);

            return readSamples;
        }
    }

    public class MaxSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();
            CreateSignalType("Max");

            CreateLabel(resx.Strings.MaxLabel);
            _name = "Max - Derived Signal";
            SetSourceType(SourceType.General);

            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            // Each call builds a new session from the current EpochDuration and HasInvalidSamples
            // values.
            return new MaxSession(session, EpochDuration, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.MaxSignal";
        }
    }
}
