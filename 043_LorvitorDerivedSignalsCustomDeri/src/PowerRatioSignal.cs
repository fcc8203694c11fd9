/*
 * Defines a spectral derived signal that builds a PowerRatioSession from a numerator band, a
 * denominator band and a window type. These settings live in fields with defaults and are edited
 * through properties that rebuild the label. They are exchanged through a property bag and saved
 * to or loaded from XML elements. InitializeSession copies the current limits into new band
 * descriptions, so later edits reach only sessions created afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;
using Lorvitor.SystemUtilities;

using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.UI.Forms;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	public class PowerRatioSignal : DerivedEpochSignal
    {
        #region Fields

        /// <summary>
        /// Both bands default to 0.3-0.6 Hz, so a new signal has identical numerator and
        /// denominator bands until edited.
        /// </summary>
        private double _numeratorHigh = 0.6;
        private double _numeratorLow = 0.3;
        private double _denumeratorHigh = 0.6;
        private double _denumeratorLow = 0.3;
        private string _numeratorName = "Num";
        private string _denumeratorName = "Den";
        private WindowType _windowType = WindowType.Hanning;

        #endregion Fields

        /// <summary>
        /// Hidden from property grids; this setter and the others below rebuild the label so it
        /// follows the current settings.
        /// </summary>
        [Browsable(false)]
        public double NumeratorHigh
        {
            get { return _numeratorHigh; }
            set
            {
                _numeratorHigh = value;
                UpdateLabel();
            }
        }

        [Browsable(false)]
        public double NumeratorLow
        {
            get { return _numeratorLow; }
            set
            {
                _numeratorLow = value;
                UpdateLabel();
            }
        }

        [Browsable(false)]
        public double DenumeratorHigh
        {
            get { return _denumeratorHigh; }
            set
            {
                _denumeratorHigh = value;
                UpdateLabel();
            }
        }

        [Browsable(false)]
        public double DenumeratorLow
        {
            get { return _denumeratorLow; }
            set
            {
                _denumeratorLow = value;
                UpdateLabel();
            }
        }

        [Browsable(false)]
        public WindowType SignalWindow
        {
            get { return _windowType; }
            set
            {
                _windowType = value;
                UpdateLabel();
            }
        }

        [Browsable(false)]
        public string NumeratorName
        {
            get { return _numeratorName; }
            set
            {
                _numeratorName = value;
                UpdateLabel();
            }
        }

        [Browsable(false)]
        public string DenumeratorName
        {
            get { return _denumeratorName; }
            set
            {
                _denumeratorName = value;
                UpdateLabel();
            }
        }

        public override bool Initialize()
        {
            ValidateInputSource();
            CreateSignalType("DFT.PowerRatio");
			// The ratio carries no unit.
			Info.Unit = string.Empty;
            Info.Name = "Power Ratio - Derived Signal";

            UpdateLabel();
            SetSourceType(SourceType.Derived);
            return base.Initialize();
        }

        private void UpdateLabel()
        {
            // The label is built only once a source exists; Initialize calls this again.
            // Placeholders: 0 source label, 1 numerator name, 2 epoch seconds, 3-4 numerator
            // low-high, 5-6 denominator low-high, 7 denominator name. With source EEG, the
            // defaults and a 30 s epoch this yields: EEG (Num, 0.3-0.6Hz)/(Den, 0.3-0.6Hz)), 30s).
            if (Sources.Length > 0)
                Info.Label = string.Format("{0} ({1}, {3:g6}-{4:g6}Hz)/({7}, {5:g6}-{6:g6}Hz)), {2}s)",
                                           Sources[0].Info.Label, _numeratorName, _epochSize.TotalSeconds,
                                           _numeratorLow, _numeratorHigh, _denumeratorLow, _denumeratorHigh,
                                           _denumeratorName);
        }

        protected override void PopulateProperties(PropertyBag properties)
        {
            base.PopulateProperties(properties);
            properties["NumeratorHigh"] = _numeratorHigh;
            properties["NumeratorLow"] = _numeratorLow;
            properties["DenumeratorHigh"] = _denumeratorHigh;
            properties["DenumeratorLow"] = _denumeratorLow;
            properties["NumeratorName"] = _numeratorName;
            properties["DenumeratorName"] = _denumeratorName;
            // The window goes into the bag as its enum name, which ApplyProperties parses back.
            properties["WindowType"] = _windowType.ToString();
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
            base.ApplyProperties(properties);

            // Each key is applied only when present with the expected type; otherwise the current
            // value stays. The fields are written directly rather than through the setters, so no
            // label rebuild happens here.
            if (properties.ValueExists("NumeratorHigh", typeof(double)))
                _numeratorHigh = (double)properties["NumeratorHigh"];
            if (properties.ValueExists("NumeratorLow", typeof(double)))
                _numeratorLow = (double)properties["NumeratorLow"];
            if (properties.ValueExists("DenumeratorHigh", typeof(double)))
                _denumeratorHigh = (double)properties["DenumeratorHigh"];
            if (properties.ValueExists("DenumeratorLow", typeof(double)))
                _denumeratorLow = (double)properties["DenumeratorLow"];
            if (properties.ValueExists("NumeratorName", typeof(string)))
                _numeratorName = (string)properties["NumeratorName"];
            if (properties.ValueExists("DenumeratorName", typeof(string)))
                _denumeratorName = (string)properties["DenumeratorName"];
            // Parsing ignores case; a name that is not a WindowType member makes Enum.Parse throw.
            if (properties.ValueExists("WindowType", typeof(string)))
                _windowType = (WindowType)Enum.Parse(typeof(WindowType), (string)properties["WindowType"], true);
        }

        protected override ISession InitializeSession(ISession session)
        {
            // Band limits are copied as values, so a session keeps the limits it was created with.
            var numeratorBand = new PowerbandInfo
                                    {High = _numeratorHigh, Low = _numeratorLow};

            var denumeratorBand = new PowerbandInfo
                                      {High = _denumeratorHigh, Low = _denumeratorLow};

            return new PowerRatioSession(session, EpochDuration, numeratorBand, denumeratorBand, _windowType,
                                         HasInvalidSamples);
        }

        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);
            writer.WriteElementString("NumeratorHigh", DoubleUtils.DoubleValueToString(_numeratorHigh));
            writer.WriteElementString("NumeratorLow", DoubleUtils.DoubleValueToString(_numeratorLow));
            writer.WriteElementString("DenumeratorHigh", DoubleUtils.DoubleValueToString(_denumeratorHigh));
            writer.WriteElementString("DenumeratorLow", DoubleUtils.DoubleValueToString(_denumeratorLow));
            // The XML element is named SignalWindow, unlike the WindowType bag key;
            // LoadSignalProperties reads the same element name.
            writer.WriteElementString("SignalWindow", _windowType.ToString());
            writer.WriteElementString("NumeratorName", _numeratorName);
            writer.WriteElementString("DenumeratorName", _denumeratorName);
        }

        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);
            // Every element is optional; a missing one leaves its field at the default or an
            // earlier value.
            if (node["NumeratorHigh"] != null)
                _numeratorHigh = DoubleUtils.DoubleStringToValue(node["NumeratorHigh"].InnerText);
            if (node["NumeratorLow"] != null)
                _numeratorLow = DoubleUtils.DoubleStringToValue(node["NumeratorLow"].InnerText);
            if (node["DenumeratorHigh"] != null)
                _denumeratorHigh = DoubleUtils.DoubleStringToValue(node["DenumeratorHigh"].InnerText);
            if (node["DenumeratorLow"] != null)
                _denumeratorLow = DoubleUtils.DoubleStringToValue(node["DenumeratorLow"].InnerText);
            if (node["SignalWindow"] != null)
            {
                int wt;
                // Accepts either a numeric value, cast straight to the enum, or a member name
                // parsed without regard to case.
                if (int.TryParse(node["SignalWindow"].InnerText, out wt))
                    _windowType = (WindowType)wt;
                else
                    _windowType = (WindowType)Enum.Parse(typeof(WindowType), node["SignalWindow"].InnerText, true);
            }
            if (node["NumeratorName"] != null)
                _numeratorName = node["NumeratorName"].InnerText;
            if (node["DenumeratorName"] != null)
                _denumeratorName = node["DenumeratorName"].InnerText;
        }

        public override string GetSignalID()
        {
            // Same string as PowerRatioSignalPlugin.ID.
            return "BraneRix.PowerRatio";
        }
    }
}
