using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DataEngine;
using BraneRix.SignalProcessing.Modeling;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalProcessing.Spectral;


namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    /// <summary>
    /// Plugin settings.
    /// </summary>
    public sealed class ARSpectrumSignalPlugin : CustomDerivedSignalPlugin
    {
        /// <summary>
        /// Plugin version.
        /// </summary>
        public override Version Version { get { return new Version(2, 0, 0); } }

        /// <summary>
        /// Plugin ID.
        /// </summary>
        public override string ID { get { return ARSpectrumSignal.SignalType; } }

        /// <summary>
        /// Plugin Name.
        /// </summary>
        public override string Name { get { return Strings.ARSpectrumName; } }

        /// <summary>
        /// Gets the derived type.
        /// </summary>
        public override DeriveType DerivedType { get { return DeriveType.Spectrum; } }

        /// <summary>
        /// Creates the signal.
        /// </summary>
        /// <returns>Signal</returns>
        public override ISignal CreateSignal() { return new ARSpectrumSignal(); }
        
        /// <summary>
        /// Plugin Category.
        /// </summary>
        public override string Category { get { return Resources.Strings.CategorySpectral; } }

        /// <summary>
        /// Creates the edit control
        /// </summary>
        /// <returns>Edit control</returns>
        public override Control CreateEditControl(PowerbandDescription[] powerbands)
        {
            return new ARSpectrumEditor();
        }
    }

    /// <summary>
    /// Signal settings
    /// </summary>
    public class ARSpectrumSignal : DerivedEpochSignal
    {
        private int _spectrumSize = 200;
        private int _arorder = 20;
        private WindowType _windowType = WindowType.Hanning;


        /// <summary>
        /// Gets sets the spectrum size.
        /// </summary>
        [Browsable(false)]
        public int SpectrumSize
        {
            get { return _spectrumSize; }
            set { _spectrumSize = value; }
        }

        /// <summary>
        /// Gets sets the filter AR Order.
        /// </summary>
        [Browsable(false)]
        public int AROrder
        {
            get { return _arorder; }
            // Orders outside 2 to 200 are ignored without error, keeping the previous value; the
            // bag and XML loaders assign the field directly and bypass this range check.
            set { if ((value > 1) && (value <= 200)) _arorder = value; }
        }

        /// <summary>
        /// Gets and sets the Window type
        /// </summary>
        [Browsable(false)]
        public WindowType SignalWindow
        {
            get { return _windowType; }
            set { _windowType = value; }
        }

        /// <summary>
        /// Initialize the signal
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            // The input source is validated and the label created before base initialization runs,
            // so OnInitialize sees the source and label already set.
            ValidateInputSource();
            CreateLabel(Strings.ARSpectrumName);
            SetSourceType(SourceType.Spectrum);
            return base.Initialize();
        }

        /// <summary>
        /// Initialize the signal
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            Info.Name = "AR Spectrum - Derived Signal";
            // The unit becomes the source unit squared, so a source in uV gives uV^2; calling this
            // twice would square it again.
            Info.Unit = string.Format("{0}^2", Info.Unit);
        }

        /// <summary>
        /// Populate the signals property bag.
        /// </summary>
        /// <param name="properties">propertybag.</param>
        protected override void PopulateProperties(PropertyBag properties)
        {
            base.PopulateProperties(properties);
            properties["SpectrumSize"] = _spectrumSize;
            properties["AROrder"] = _arorder;
            // The bag keeps the window as its enum name, while the XML form keeps it as its
            // integer value, so each loader parses its own form.
            properties["SignalWindow"] = _windowType.ToString();
        }

        /// <summary>
        /// Apply properties to the signal.
        /// </summary>
        /// <param name="properties">propertybag.</param>
        protected override void ApplyProperties(PropertyBag properties)
        {
            base.ApplyProperties(properties);
            if (properties.ValueExists("SpectrumSize", typeof(int)))
                _spectrumSize = (int)properties["SpectrumSize"];
            if (properties.ValueExists("AROrder", typeof(int)))
                _arorder = (int)properties["AROrder"];
            if (properties.ValueExists("SignalWindow", typeof(string)))
                _windowType = (WindowType)Enum.Parse(typeof(WindowType), (string)properties["SignalWindow"], true);
        }

        /// <summary>
        /// Initialize the session
        /// </summary>
        /// <returns></returns>
        protected override ISession InitializeSession(ISession session)
        {
            BurgModel model = new BurgModel();            
            // The order is copied into a new model for each session, so changing AROrder later
            // does not affect sessions already created.
            model.NumberOfPoles = _arorder;

            return new ARSpectrumSession(session, EpochDuration, model, _spectrumSize, _windowType, HasInvalidSamples);
        }

        /// <summary>
        /// Load the signal from xml.
        /// </summary>
        /// <param name="node">xml node.</param>
        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);
            if (node["SpectrumSize"] != null)
                _spectrumSize = Convert.ToInt32(node["SpectrumSize"].InnerText);
            if (node["AROrder"] != null)
                _arorder = Convert.ToInt32(node["AROrder"].InnerText);
            if (node["SignalWindow"] != null)
                _windowType = (WindowType)Convert.ToInt32(node["SignalWindow"].InnerText);
        }

        /// <summary>
        /// Saves signal to xml.
        /// </summary>
        /// <param name="writer">xml writer.</param>
        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);
            writer.WriteElementString("SpectrumSize", _spectrumSize.ToString());
            writer.WriteElementString("AROrder", _arorder.ToString());
            // Written as the integer value of the enum, so renaming members keeps saved files
            // readable but reordering them does not.
            writer.WriteElementString("SignalWindow", ((int)_windowType).ToString());
        }

        /// <summary>
        /// Returns plugin identifier.
        /// </summary>
        /// <returns>String.</returns>
        public override string GetSignalID()
        {
            return SignalType;
        }

        /// <summary>
        /// Signal Type
        /// </summary>
        public const string SignalType = "BraneRix.ARSpectrum";
    }

    /// <summary>
    /// Session settings.
    /// </summary>
    internal class ARSpectrumSession : DerivedEpochSession
    {
        /// <summary>
        /// One model instance is shared by every read on this session.
        /// </summary>
        private readonly BurgModel _model;
        private readonly int _spectrumSize;
        private readonly WindowType _windowType;
        
        /// <summary>
        /// ARSpectrum session constructor.
        /// </summary>
        /// <param name="session">Session to read data from.</param>
        /// <param name="epochSize">Session epoch size.</param>
        /// <param name="model">The AR model to use.</param>
        /// <param name="spectrumSize">The size of the spectrum.</param>
        /// <param name="windowType">The window type to use.</param>
        /// <param name="hasInvalidValues">Specifies if has invalid values.</param>
        public ARSpectrumSession(ISession session, TimeSpan epochSize, BurgModel model, int spectrumSize, WindowType windowType, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
            _model = model;
            _spectrumSize = spectrumSize;
            _windowType = windowType;
        }

        /// <summary>
        /// Read <see cref="ARSpectrumSession"/> samples.
        /// </summary>
        /// <param name="index">Start index.</param>
        /// <param name="length">Read length.</param>
        /// <param name="options">Read options.</param>
        /// <returns>Session samples, else array if length zero.</returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // One epoch yields _spectrumSize values, so reading 3 epochs with size 200 returns up
            // to 600 values.
            System.Collections.Generic.List<double> spectrum = new System.Collections.Generic.List<double>();

            for (long i = index; i < index + length; i++)
            {
                double[] samples = ReadEpochSamples(i, options);
                // Empty epochs add nothing to the output, so the result can be shorter than length
                // times the spectrum size.
                if (samples.Length != 0)
                {
                    try
                    {
                        samples = SignalWindow.ApplyWindow(samples, _windowType);
                        ARMAParameters parameters = _model.Estimate(samples);

                        // The AR power scale is divided by the window's power scaling factor to
                        // undo the power the window removed from the samples.
                        spectrum.AddRange(SpectralUtilities.CalculateARSpectrum(parameters.Denumerator, parameters.PowerScale / SignalWindow.GetPowerScalingFactor(_windowType),  _spectrumSize, false));
                    }
                    catch
                    {
                        for (int k = 0; k < _spectrumSize; k++)
                            spectrum.Add(double.NaN);
                    }
                }
            }
            return spectrum.ToArray();
        }
    }
}
