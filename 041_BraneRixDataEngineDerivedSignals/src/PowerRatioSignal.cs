/*
 * Defines an epoch-based derived signal whose per-epoch values come from a PowerRatioSession built
 * from two frequency bands, a numerator and a denominator, plus a window type. The band bounds,
 * band names and window type are held in fields and move through three routes: the property bag
 * (PopulateProperties and ApplyProperties), XML persistence (SaveSignalProperties and
 * LoadSignalProperties), and the label built in Initialize. Initialize reads Sources[0], so a
 * source must be attached before it runs. Changes to the settings reach only sessions created
 * afterwards, because InitializeSession copies the current values.
 */
using System;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalProcessing.Spectral;
using System.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Creates a signal that represents the ratio of the power in two frequency bands for each epoch.
    /// </summary>
    public class PowerRatioSignal : DerivedEpochSignal
    {
        /// <summary>
        /// Both bands default to 0.3–0.6, so the numerator and denominator bands are identical
        /// until they are configured.
        /// </summary>
        private double _numeratorHigh = .6;
        private double _numeratorLow = .3;
        private double _denumeratorHigh = .6;
        private double _denumeratorLow = .3;
        /// <summary>
        /// The two names are used only in the label and in persistence; they are never passed to
        /// the session.
        /// </summary>
        private string _numeratorName = "Num";
        private string _denumeratorName = "Den";
        private WindowType _windowType = WindowType.Hamming;

        /// <summary>
        /// Units not visible to the user.
        /// </summary>
        [Browsable(false)]
        public override string Units
        {
            // Always empty, and there is no setter, so this signal has no units to change.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets or sets the high bound for the numerator.
        /// </summary>
        /// <value>The high bound for the numerator.</value>
        [Browsable(false)]
        [Category("Spectral")]
        [Description("Upper bound of the numerator powerband. [Hz]")]
        public double NumeratorHigh
        {
            get { return _numeratorHigh; }
            set { _numeratorHigh = value; }
        }

        /// <summary>
        /// Gets or sets the low bound for the numerator.
        /// </summary>
        /// <value>The low bound for the numerator.</value>
        [Browsable(false)]
        [Category("Spectral")]
        [Description("Lower bound of the numerator powerband. [Hz]")]
        public double NumeratorLow
        {
            get { return _numeratorLow; }
            set { _numeratorLow = value; }
        }

        /// <summary>
        /// Gets or sets the high bound for the denumerator.
        /// </summary>
        /// <value>The high bound for the denumerator.</value>
        [Browsable(false)]
        [Category("Spectral")]
        [Description("Upper bound of the denumerator powerband. [Hz]")]
        public double DenumeratorHigh
        {
            get { return _denumeratorHigh; }
            set { _denumeratorHigh = value; }
        }

        /// <summary>
        /// Gets or sets the low bound for the denumerator.
        /// </summary>
        /// <value>The low bound for the denumerator.</value>
        [Browsable(false)]
        [Category("Spectral")]
        [Description("Lower bound of the denumerator powerband. [Hz]")]
        public double DenumeratorLow
        {
            get { return _denumeratorLow; }
            set { _denumeratorLow = value; }
        }


        /// <summary>
        /// Gets or sets the window type to use to minimize spread of the spikes in frequency domain.
        /// </summary>
        /// <value>The type of the signal window.</value>
        [Browsable(false)]
        [Category("Spectral")]
        [DefaultValue(WindowType.Hamming)]
        [Description("Signal window used to minimize spreading.")]
        public WindowType SignalWindow
        {
            get { return _windowType; }
            set { _windowType = value; }
        }

        /// <summary>
        /// Name of the numerator.
        /// </summary>
        [Browsable(false)]
        [Category("Spectral")]
        [Description("Name of the numerator.")]
        public string NumeratorName
        {
            get { return _numeratorName; }
            set { _numeratorName = value; }
        }

        /// <summary>
        /// Name of the denumerator.
        /// </summary>
        [Browsable(false)]
        [Category("Spectral")]
        [Description("Name of the denumerator.")]
        public string DenumeratorName
        {
            get { return _denumeratorName; }
            set { _denumeratorName = value; }
        }

        /// <summary>
        /// The setter discards every assignment, so the type is always whatever _signalType
        /// currently holds.
        /// </summary>
        public override SignalType Type
        {
            get { return _signalType; }
            set { }
        }

        /// <summary>
        /// Initializes the signal.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            ValidateInputSource();

            CreateSignalType("DFT.PowerRatio");

            // Placeholders are out of argument order: {2} is the epoch length and {7} is the
            // denominator name. For example, source "EEG", the default names and bands, and a 30 s
            // epoch give "EEG (Num, 0.3-0.6Hz)/(Den, 0.3-0.6Hz)), 30s)". With g6, bounds print
            // with at most six significant digits, so 0.123456789 shows as 0.123457.
            _label = String.Format("{0} ({1}, {3:g6}-{4:g6}Hz)/({7}, {5:g6}-{6:g6}Hz)), {2}s)", Sources[0].Label, _numeratorName, _epochSize.TotalSeconds.ToString(),
                _numeratorLow, _numeratorHigh, _denumeratorLow, _denumeratorHigh, _denumeratorName);

            _name = "Power Ratio - Derived Signal";

            // base.Initialize is called last, after the label, name, signal type and source type
            // are all set, and its result becomes this method's result.
            SetSourceType(SourceType.Spectral);

            return base.Initialize();
        }

        protected override void PopulateProperties(PropertyBag properties)
        {
            base.PopulateProperties(properties);
            // These keys must match the ones ApplyProperties reads. The window is stored as its
            // enum name under "WindowType", which differs from the "SignalWindow" element used in
            // XML.
            properties["NumeratorHigh"] = _numeratorHigh;
            properties["NumeratorLow"] = _numeratorLow;
            properties["DenumeratorHigh"] = _denumeratorHigh;
            properties["DenumeratorLow"] = _denumeratorLow;
            properties["NumeratorName"] = _numeratorName;
            properties["DenumeratorName"] = _denumeratorName;
            properties["WindowType"] = _windowType.ToString();
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
            base.ApplyProperties(properties);

            // Each setting is applied only when ValueExists reports the key with the expected
            // type; otherwise the field keeps its current value, so a partial bag changes only
            // what it contains.
            if (properties.ValueExists("NumeratorHigh", typeof(double)))
            {
                _numeratorHigh = (double)properties["NumeratorHigh"];
            }
            if (properties.ValueExists("NumeratorLow", typeof(double)))
            {
                _numeratorLow = (double)properties["NumeratorLow"];
            }

            if (properties.ValueExists("DenumeratorHigh", typeof(double)))
            {
                _denumeratorHigh = (double)properties["DenumeratorHigh"];
            }
            if (properties.ValueExists("DenumeratorLow", typeof(double)))
            {
                _denumeratorLow = (double)properties["DenumeratorLow"];
            }
            if (properties.ValueExists("NumeratorName", typeof(string)))
            {
                _numeratorName = (string)properties["NumeratorName"];
            }
            if (properties.ValueExists("DenumeratorName", typeof(string)))
            {
                _denumeratorName = (string)properties["DenumeratorName"];
            }
            if (properties.ValueExists("WindowType", typeof(string)))
            {
                // The name is parsed case-insensitively, so "hamming" maps to Hamming, but a
                // string that is not an enum name makes Enum.Parse throw.
                _windowType = (WindowType)Enum.Parse(typeof(WindowType), (string)properties["WindowType"], true);
            }
        }

        /// <summary>
        /// Initialize the session for reading.
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        protected override ISession InitializeSession(ISession session)
        {
            // Band bounds are copied into fresh PowerbandInfo objects, so later property changes
            // do not alter a session that already exists.
            PowerbandInfo num = new PowerbandInfo() { High = _numeratorHigh, Low = _numeratorLow };
            PowerbandInfo den = new PowerbandInfo() { High = _denumeratorHigh, Low = _denumeratorLow };

            // Epoch length and the invalid-sample flag come from the base signal, and the source
            // session is passed through for the new session to read from.
            return new PowerRatioSession(session, this.EpochDuration, num, den, _windowType, HasInvalidSamples);
        }

        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);
            // Doubles go through Utilities.DoubleValueToString and are read back with
            // DoubleStringToValue in LoadSignalProperties, so these two helpers must stay paired.
            writer.WriteElementString("NumeratorHigh", Utilities.DoubleValueToString(_numeratorHigh));
            writer.WriteElementString("NumeratorLow", Utilities.DoubleValueToString(_numeratorLow));
            writer.WriteElementString("DenumeratorHigh", Utilities.DoubleValueToString(_denumeratorHigh));
            writer.WriteElementString("DenumeratorLow", Utilities.DoubleValueToString(_denumeratorLow));
            // Writes the enum name, which the non-numeric branch of LoadSignalProperties parses
            // back.
            writer.WriteElementString("SignalWindow", _windowType.ToString());
            writer.WriteElementString("NumeratorName", _numeratorName);
            writer.WriteElementString("DenumeratorName", _denumeratorName);
        }

        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);

            // An element missing from the node leaves the current value (a default or an earlier
            // setting) in place.
            if (node["NumeratorHigh"] != null)
            {
                _numeratorHigh = Utilities.DoubleStringToValue(node["NumeratorHigh"].InnerText);
            }
            if (node["NumeratorLow"] != null)
            {
                _numeratorLow = Utilities.DoubleStringToValue(node["NumeratorLow"].InnerText);
            }

            if (node["DenumeratorHigh"] != null)
            {
                _denumeratorHigh = Utilities.DoubleStringToValue(node["DenumeratorHigh"].InnerText);
            }
            if (node["DenumeratorLow"] != null)
            {
                _denumeratorLow = Utilities.DoubleStringToValue(node["DenumeratorLow"].InnerText);
            }
            if (node["SignalWindow"] != null)
            {
                int type;

                // SignalWindow accepts either a number or a name. A number is cast directly
                // without a range check, so "7" becomes (WindowType)7 whether or not such a member
                // exists; any other text goes to Enum.Parse, which ignores case and throws on an
                // unknown name.
                if (int.TryParse(node["SignalWindow"].InnerText, out type))
                {
                    _windowType = (WindowType)type;
                }
                else
                {
                    _windowType = (WindowType)Enum.Parse(typeof(WindowType), node["SignalWindow"].InnerText, true);
                }
            }
            if (node["NumeratorName"] != null)
            {
                // The text is taken as is, so an empty element gives an empty name in the label.
                _numeratorName = node["NumeratorName"].InnerText;
            }
            if (node["DenumeratorName"] != null)
            {
                _denumeratorName = node["DenumeratorName"].InnerText;
            }
        }

        /// <summary>
        /// A fixed identifier for this signal kind, separate from the "DFT.PowerRatio" type string
        /// that Initialize passes to CreateSignalType.
        /// </summary>
        public override string GetSignalID()
        {
            return "BraneRix.PowerRatio";
        }
    }
}
