/*
 * Configures a derived signal that computes a periodogram for each epoch of a source signal, and
 * persists its FFT order, overlap, normalized flag and window type through property bags and XML.
 * Initialize sets type, label and spectral source kind. InitializeSession then builds a
 * Periodogram from the current settings and wraps the source session in a PeriodogramSession.
 * Settings changed after a session is built do not reach that session, since their values are
 * passed in when it is created.
 */
using System;
using System.ComponentModel;
using BraneRix.ComponentModel;
using System.Xml;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalProcessing.Spectral;

namespace BraneRix.DataEngine.DerivedSignals
{
    public class PeriodogramSignal : DerivedEpochSignal
    {
        /// <summary>
        /// FFT order rather than length; FFTSize converts it through FFT.OrderToLength.
        /// </summary>
        int _fftOrder = 10; //default to a value of 1024
        double _overlap = 0.5;
        /// <summary>
        /// Starts true and is handed to each new session in InitializeSession.
        /// </summary>
        bool _normalized = true;
        WindowType _windowType = WindowType.Hamming;

        public PeriodogramSignal()
        { }

        /// <summary>
        /// Always squared source units, for example "uV^2" for a uV source.
        /// </summary>
        [Browsable(false)]
        public override string Units
        {
            get
            {
                return string.Format("{0}^2", base.Units);
            }
        }

        [DefaultValue(8)]
        [Browsable(false)]
        [Category("Spectral")]
        [Description("Order of the FFT sample buffer.")]
        public int FFTOrder
        {
            get
            {
                return _fftOrder;
            }
            set
            {
                _fftOrder = value;
            }
        }

        [Description("FFT buffer size.")]
        [Browsable(false)]
        [Category("Spectral")]
        public int FFTSize
        {
            get
            {
                return FFT.OrderToLength(_fftOrder);
            }
        }

        [Category("Spectral")]
        [Browsable(false)]
        [DefaultValue(0.5)]
        [Description("Overlap ratio of the periodogram. Each fft buffer is overlapped by this ratio.")]
        public double Overlap
        {
            get { return _overlap; }
            set
            {
                _overlap = value;
            }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        [Category("Spectral")]
        [Description("Determines if the powerband should be represented as the ratio of total power.")]
        public bool Normalized
        {
            get
            {
                return _normalized;
            }
            set
            {
                _normalized = value;
            }
        }

        [Description("Signal window used to minimize spectral spreading.")]
        [Browsable(false)]
        [DefaultValue(WindowType.Hamming)]
        [Category("Spectral")]
        public WindowType SignalWindow
        {
            get
            {
                return _windowType;
            }
            set
            {
                _windowType = value;
            }
        }

        /// <summary>
        /// Passes straight through to the base class's _signalType field, with no checks.
        /// </summary>
        public override SignalType Type
        {
            get
            {
                return base._signalType;
            } 
            set
            {
                base._signalType = value;
            }
        }

        /// <summary>
        /// Validates the source, then sets signal type, fixed label, name and spectral source kind
        /// before deferring to the base initialization.
        /// </summary>
        public override bool Initialize()
        {
            ValidateInputSource();

            CreateSignalType("Periodogram");

            string label = Resources.Strings.PeriodogramLabel;

            CreateLabel(label);

            _name = "Periodogram - Derived Signal";

            SetSourceType(SourceType.Spectral);

            return base.Initialize();
        }

        /// <summary>
        /// The window type goes in as its enum name, so ApplyProperties can parse it back.
        /// </summary>
        protected override void PopulateProperties(PropertyBag properties)
        {
            base.PopulateProperties(properties);

            properties["FFTOrder"] = _fftOrder;
            properties["Overlap"] = _overlap;
            properties["Normalized"] = _normalized;
            properties["WindowType"] = _windowType.ToString();
        }

        /// <summary>
        /// Keys are applied only when present with the expected type; others keep their current
        /// values. An unknown window name makes Enum.Parse throw after the earlier keys have
        /// already been applied.
        /// </summary>
        protected override void ApplyProperties(PropertyBag properties)
        {
            base.ApplyProperties(properties);

            if (properties.ValueExists("FFTOrder", typeof(int)))
            {
                _fftOrder = (int)properties["FFTOrder"];
            }

            if (properties.ValueExists("Overlap", typeof(double)))
            {
                _overlap = (double)properties["Overlap"];
            }

            if (properties.ValueExists("Normalized", typeof(bool)))
            {
                _normalized = (bool)properties["Normalized"];
            }

            if (properties.ValueExists("WindowType", typeof(string)))
            {
                _windowType = (WindowType)Enum.Parse(typeof(WindowType), (string)properties["WindowType"], true);
            }
        }

        protected override ISession InitializeSession(ISession session)
        {
            // Built from the current order, overlap and window; the normalized flag goes to the
            // session, not to the Periodogram.
            Periodogram spec = new Periodogram(_fftOrder, _overlap, _windowType);
            return new PeriodogramSession(session, base.EpochDuration, spec, _normalized, base.HasInvalidSamples);
        }

        #region Persist Signal

        /// <summary>
        /// Each element is optional, and a missing one keeps the current value; Convert throws on
        /// text that is not a number or a boolean.
        /// </summary>
        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);

            if (node["FFTOrder"] != null)
            {
                _fftOrder = Convert.ToInt32(node["FFTOrder"].InnerText);
            }

            if (node["Overlap"] != null)
            {
                _overlap = Utilities.DoubleStringToValue(node["Overlap"].InnerText);
            }

            if (node["Normalized"] != null)
            {
                _normalized = Convert.ToBoolean(node["Normalized"].InnerText);
            }

            if (node["SignalWindow"] != null)
            {
                // Stored as the integer enum value, unlike the property bag, which uses the name.
                _windowType = (WindowType)Convert.ToInt32(node["SignalWindow"].InnerText);
            }
        }

        /// <summary>
        /// Writes the same four elements LoadSignalProperties reads, in the formats it parses.
        /// </summary>
        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);

            writer.WriteElementString("FFTOrder", _fftOrder.ToString());
            writer.WriteElementString("Overlap", Utilities.DoubleValueToString(_overlap));
            writer.WriteElementString("Normalized", _normalized.ToString());
            writer.WriteElementString("SignalWindow", ((int)_windowType).ToString());
        }

        #endregion

        /// <summary>
        /// Same text as the ID returned by PeriodogramSignalPlugin.
        /// </summary>
        public override string GetSignalID()
        {
            return "BraneRix.Periodogram";
        }
    }
}
