/*
 * Derives a per-epoch root-mean-square trace. RMSSignal is the object RMSSignalPlugin.CreateSignal
 * returns. Once initialized, it wraps each input session in an RMSSession that calls Maths.RMS on
 * the samples of every requested epoch.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.FunctionParsing;
using resx = BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
    class RMSSession : DerivedEpochSession
    {
        public RMSSession(
            ISession session,
            TimeSpan epochSize,
            bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues) { }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Only epochs that return samples contribute, so the result holds at most length
            // values and fewer when any epoch is empty. For example, 10 requested epochs with 2
            // empty give 8 values.
            List<double> buffer = new List<double>();
            for (long i = index; i < index + length; i++)
            {
                double[] dataBuffer = ReadEpochSamples(i, options);

                if (dataBuffer.Length > 0)
                    buffer.Add(Maths.RMS(new DoubleVector(dataBuffer)));
            }

            return buffer.ToArray();
        }
    }

    public class RMSSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();
            CreateSignalType("RMS");

            CreateLabel(resx.Strings.RMSLabel);
            _name = "RMS - Derived Trace";
            SetSourceType(SourceType.General);

            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            return new RMSSession(session, EpochDuration, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.RMSSignal";
        }
    }
}
