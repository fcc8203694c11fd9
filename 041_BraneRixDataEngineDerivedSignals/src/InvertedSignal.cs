/*
 * Declares the inverted-signal plugin and a DerivativeSession that turns an input session into its
 * first derivative. The plugin creates an InvertedSignal and pairs it with a settings-free editor.
 * DerivativeSession reads one sample past each requested range, so every output value can be the
 * forward difference of two neighbouring inputs scaled by the sampling rate. It moves its start
 * and stop times by half a sample interval.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals.Properties;
using BraneRix.DataEngine.DerivedSignals.Resources;
using Constants = BraneRix.DataEngine.DerivedSignals.Constants;
using Strings = BraneRix.DataEngine.DerivedSignals.Resources.Strings;
using UI=BraneRix.DataEngine.DerivedSignals.UI;

namespace BraneRix.DataEngine.DerivedSignals
{
    public sealed class InvertedSignalPlugin : DerivedSignalPlugin
    {
        #region ISignalPlugin Members

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.InvertedSignal"; }
        }

        public override string Name
        {
            get { return Strings.InvertedLabel; }
        }

        public override DeriveType DerivedType { get { return DeriveType.Sample; } }

        public override ISignal CreateSignal()
        {
            return new InvertedSignal();
        }

        #endregion

        public override string Category
        {
            get { return Strings.CategoryGeneral; }
        }

        public override Control CreateEditControl(IWorkspace workspace)
        {
            // NoSettingsEditor accepts and ignores all editor input, so this signal shows no
            // options.
            return new UI.NoSettingsEditor();
        }
    }

    #region DerivedSession

    /// <summary>
    /// Session computing the first derivative of the input samples
    /// </summary>
    internal class DerivativeSession : DerivedSession
    {
        /// <summary>
        /// Half the sample interval in seconds, 0.5 / SamplingRate; for example 10 Hz gives 0.05 s.
        /// </summary>
        private double _samplinInterval;

        /// <summary>
        /// Session class constructor
        /// </summary>
        /// <param name="session">input session</param>
        public DerivativeSession(ISession session )
            : base(session)
        {
            _samplinInterval = 0.5/base.Session.SamplingRate;
        }

        /// <summary>
        /// Asking for length + 1 inputs yields up to length differences. Inputs 1, 3, 6 at 10 Hz
        /// give (3 − 1) × 10 = 20 and (6 − 3) × 10 = 30. An empty read is returned as it is, and a
        /// single sample yields an empty array.
        /// </summary>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            double[] actual = base.Session.ReadSamples(index, length + 1, options);
            if (actual.Length > 0)
            {
                double[] adjusted = new double[actual.Length - 1];
                for (int i = 0; i < actual.Length - 1; i++)
                    adjusted[i] = (actual[i + 1] - actual[i])*base.Session.SamplingRate;

                return adjusted;
            }
            return actual;
        }

        #region overrides

        /// <summary>
        /// Corrected value start
        /// </summary>
        public override DateTime StartTime
        {
            // Shifting by half an interval places each difference at the midpoint of the two
            // samples it is computed from.
            get { return base.StartTime.AddSeconds(_samplinInterval); }
        }

        /// <summary>
        /// Corrected value stop
        /// </summary>
        public override DateTime StopTime
        {
            get{ return base.StopTime.AddSeconds(_samplinInterval); }
        }

        #endregion

    }

    #endregion

}
