/*
 * Derives two related per-epoch statistics. VarianceSignal and StdSignal each validate their
 * input, set their type, label, name and General source type, and wrap every session in a matching
 * session class. VarianceSession applies Maths.Variance and StdSession applies Maths.SD to each
 * requested epoch's samples, keeping one value per non-empty epoch. StdSignal is the signal
 * StdSignalPlugin creates.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.FunctionParsing;
using resx = BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
    class VarianceSession : DerivedEpochSession
    {
        public VarianceSession(
            ISession session,
            TimeSpan epochSize,
            bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues) { }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Empty epochs are skipped, so requesting epochs 3 to 5 with epoch 4 empty returns
            // [var3, var5], two values for a length of 3.
            List<double> buffer = new List<double>();

            for (long i = index; i < index + length; i++)
            {
                double[] dataBuffer = ReadEpochSamples(i, options);

                if (dataBuffer.Length > 0)
                    buffer.Add(Maths.Variance(new DoubleVector(dataBuffer)));
            }

            double[] readSamples = new double[buffer.Count];
            buffer.CopyTo(readSamples);

            return readSamples;
        }
    }

    public class VarianceSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();
            CreateSignalType("Variance");

            CreateLabel(resx.Strings.VarianceLabel);
            _name = "Variance - Derived Trace";
            SetSourceType(SourceType.General);

            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            // Each call builds a new session from the current EpochDuration and HasInvalidSamples,
            // so later changes to them affect only sessions created afterwards.
            return new VarianceSession(session, EpochDuration, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.VarianceSignal";
        }
    }

    class StdSession : DerivedEpochSession
    {
        public StdSession(
            ISession session,
            TimeSpan epochSize,
            bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues) { }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // This follows the same skipping rule as VarianceSession: a value is added only when
            // ReadEpochSamples returns at least one sample.
            List<double> buffer = new List<double>();

            for (long i = index; i < index + length; i++)
            {
                double[] dataBuffer = ReadEpochSamples(i, options);

                if (dataBuffer.Length > 0)
                    buffer.Add(Maths.SD(new DoubleVector(dataBuffer)));
            }

            double[] readSamples = new double[buffer.Count];
            buffer.CopyTo(readSamples);

            return readSamples;
        }
    }

    public class StdSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();
            // The signal type is created as SD, while GetSignalID and the plugin ID use the name
            // StdSignal.
            CreateSignalType("SD");

            CreateLabel(resx.Strings.SDLabel);
            _name = "SD - Derived Trace";
            SetSourceType(SourceType.General);

            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            return new StdSession(session, EpochDuration, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.StdSignal";
        }
    }
}
