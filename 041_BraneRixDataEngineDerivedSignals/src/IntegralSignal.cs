/*
 * Turns an input signal into one value per epoch that approximates the integral of that epoch's
 * samples. IntegralSignalPlugin lists the signal under the general category with the general epoch
 * editor. IntegralSignal.Initialize sets its type, label, name and source type. InitializeSession
 * wraps an input session in an IntegralSession, passing the signal's epoch duration and
 * invalid-sample flag. That session reads each epoch's samples, sums them and multiplies by the
 * sample interval, so every output value is a rectangle-rule area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using Constants = BraneRix.DataEngine.DerivedSignals.Constants;
using BraneRix.DataEngine.DerivedSignals.Properties;
using Strings = BraneRix.DataEngine.DerivedSignals.Resources.Strings;
using XmlHelper = BraneRix.DataEngine.DerivedSignals.XmlHelper;
using UI=BraneRix.DataEngine.DerivedSignals.UI;


namespace BraneRix.DataEngine.DerivedSignals
{
    class IntegralSession : DerivedEpochSession
    {
        /// <summary>
        /// Seconds between input samples, 1 / SamplingRate; for example 250 Hz gives 0.004 s.
        /// </summary>
        private double _samplingInterval;
        /// <summary>
        /// Session class constructor
        /// </summary>
        /// <param name="session">input session</param>
        /// <param name="epochSize">epoch size</param>
        public IntegralSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
            // Computed once from the input session; a sampling rate of zero would make this
            // positive infinity.
            _samplingInterval = 1 / session.SamplingRate;
        }


        /// <summary>
        /// Index and length count epochs, not samples. An epoch whose read returns no samples is
        /// skipped rather than written as zero, so the result can be shorter than length.
        /// </summary>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> samples = new List<double>();
            for (long i = index; i < index + length; i++)
            {
                double[] source = ReadEpochSamples(i, options);
                if (source.Length > 0)
                {
                    DoubleVector vector = new DoubleVector(source);
                    // Rectangle rule: samples 2, 4, 6 at 2 Hz give (2 + 4 + 6) × 0.5 = 6.
                    samples.Add(Maths.Sum(vector)*_samplingInterval);
                }
            }

            double[] result = new double[samples.Count];
            samples.CopyTo(result);
            return result;
        }

    }

    public sealed class IntegralSignalPlugin : DerivedSignalPlugin
    {
        #region ISignalPlugin Members

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.IntegralSignal"; }
        }

        public override string Name
        {
            get { return Strings.IntegralLabel; }
        }

        /// <summary>
        /// StatisticalEpoch, since each output value summarizes one epoch of input.
        /// </summary>
        public override DeriveType DerivedType { get { return DeriveType.StatisticalEpoch; } }

        public override ISignal CreateSignal()
        {
            return new IntegralSignal();
        }

        #endregion

        public override string Category
        {
            get { return Strings.CategoryGeneral; }
        }

        public override Control CreateEditControl(IWorkspace workspace)
        {
            return new UI.GeneralEpochSignalEditor();
        }
    }

    // Statistical signal: Integral
    public class IntegralSignal : DerivedEpochSignal
    {
        /// <summary>
        /// Validation runs first and base.Initialize runs last, after the type, label, default name
        /// and source type are set; the base result is this method's result.
        /// </summary>
        public override bool Initialize()
        {
            //validate input source
            ValidateInputSource();

            //set signal type and descriptive label of the source
            CreateSignalType("Integral");
            CreateLabel(Strings.IntegralLabel);

            //set default name based (short description)
            _name = "Integral - Derived Signal";

            //set source
            SetSourceType(SourceType.StatisticalEpoch);

            //initialize base class
            return base.Initialize();
        }

        #region DerivedEpochSignal impementation

        protected override ISession InitializeSession(ISession session)
        {
            return new IntegralSession(session, EpochDuration, HasInvalidSamples);
        }

        /// <summary>
        /// The integral's units are the input units with Strings.InSecond appended.
        /// </summary>
        public override string Units { get { return base.Units + Strings.InSecond; } }
        #endregion

        public override string GetSignalID()
        {
            // Same text as IntegralSignalPlugin.ID, which is written there as a separate literal.
            return "BraneRix.IntegralSignal";
        }

    }
}
