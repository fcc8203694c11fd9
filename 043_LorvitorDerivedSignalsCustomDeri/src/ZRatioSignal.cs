using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

using BraneRix.DataEngine.DerivedSignals;

using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{

    /// <summary>
    /// ZRatioSession.
    /// </summary>
    public class ZRatioSession : DerivedEpochSession
    {
        /// <summary>
        /// Holds the two bands, low then high; ReadSamples depends on that order.
        /// </summary>
        private Powerbands _powerbands;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZRatioSession"/> class.
        /// </summary>
        /// <param name="session">The source session.</param>
        /// <param name="epochSize">Size of the epoch.</param>
        /// <param name="hasInvalidValues">Value that indicates whether the epoch is marked as invalid.</param>
        public ZRatioSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
            // The second argument bounds the analysed spectrum at half the sampling rate, which is
            // the Nyquist limit.
            _powerbands = new FFTPowerbands(session.SamplingRate / 2, WindowType.Hamming);

            // low range 0.5 - 7.0 Hz
            PowerbandInfo low = new PowerbandInfo();
            low.Name = "Low";
            // The bands meet at 7.0 Hz; the shared edge is handled by the powerband class.
            low.Low = 0.5;
            low.High = 7.0;

            PowerbandInfo high = new PowerbandInfo();
            high.Name = "High";
            high.Low = 7.0;
            high.High = 20.0;

            // The order of adding sets the result order: index 0 is the low band and index 1 the
            // high band.
            _powerbands.AddPowerBand(low);
            _powerbands.AddPowerBand(high);
        }

        /// <summary>
        /// Reads the derived signal
        /// </summary>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> values = new List<double>();

            for (long i = index; i < index + length; i++)
            {
                double[] epochSamples = base.ReadEpochSamples(i, options);
                // Epochs too short for the transform are skipped entirely, so the output can be
                // shorter than length and later values shift forward.
                if (epochSamples.Length >= _powerbands.MinimumSampleSize)
                {
                    double[] powerbandValues = _powerbands.Calculate(epochSamples);

                    if (powerbandValues.Length == 2)
                    {
                        // (low - high) / (low + high) lies in [-1, 1] for non-negative powers; for
                        // example low 3 and high 1 gives 0.5. When both powers are zero the result
                        // is NaN.
                        values.Add((powerbandValues[0] - powerbandValues[1]) / (powerbandValues[0] + powerbandValues[1]));
                    }
                    else
                    {
                        // Zero is used as a fallback when the calculation does not return exactly
                        // two band values.
                        values.Add(0);
                    }
                }
            }

            return values.ToArray();
        }
    }

    /// <summary>
    /// Defines a signal type which provides a ZRatio signal.
    /// </summary>
    public class ZRatioSignal : DerivedEpochSignal
    {
        /// <summary>
        /// Initialize the derived signal.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            ValidateInputSource();

            base.CreateSignalType("ZRatio");
            base.CreateLabel(Strings.ZRatioLabel);
            base.Info.Name = "ZRatio - Derived Signal";
            SetSourceType(SourceType.FloatSingleChannel);
            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            return new ZRatioSession(session, _epochSize, this.HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.ZRatioSignal";
        }
    }

    /// <summary>
    /// Plugin that implements ZRatio calculation.
    /// </summary>
    public sealed class ZRatioSignalPlugin : CustomDerivedSignalPlugin
    {
        /// <summary>
        /// The plugin version.
        /// </summary>
        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        /// <summary>
        /// The plugin ID.
        /// </summary>
        public override string ID
        {
            get { return "BraneRix.ZRatioSignal"; }
        }

        /// <summary>
        /// The display name of the plugin.
        /// </summary>
        public override string Name
        {
            get { return Strings.ZRatioPluginName; }
        }

        /// <summary>
        /// The type of this derived signal.
        /// </summary>
        public override DeriveType DerivedType
        {
            get { return DeriveType.PerEpoch; }
        }

        /// <summary>
        /// Creates the signal implementation for this custom derived signal plugin.
        /// </summary>
        /// <returns>A new instance of a object that inherits from the Signal class.</returns>
        public override ISignal CreateSignal()
        {
            return new ZRatioSignal();
        }

        /// <summary>
        /// The category of this signal plugin type.
        /// </summary>
        public override string Category => Strings.CategorySpectral;

        public override Control CreateEditControl(PowerbandDescription[] powerbands)
        {
            // Unlike the variance plugin, this editor is given the ZRatio description text to
            // display.
            return new UI.GeneralEpochSignalEditor(Strings.ZRatioDescription);
        }
    }
}
