/*
 * Defines an epoch-based derived signal that reports the power in one frequency band of a single
 * source, estimated by a periodogram calculator that takes an FFT order and a segment overlap.
 * Settings live in fields and are copied to and from a property bag and XML. When a
 * PeriodogramPowerbandSession is built they are packed into a PowerbandInfo plus FFT order,
 * overlap and window. Initialize derives unit and label from the first source, and later changes
 * to the band or the relative flag rebuild them.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

#pragma warning disable CS0108

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public class PeriodogramPowerbandSignal : DerivedEpochSignal
    {
        // Members to serialize
        private int _fftOrder = 10;
        /// <summary>
        /// The defaults are overlap 0.5, a band of 0.3 to 0.6 Hz, absolute power and a Hanning
        /// window; the FFT order defaults to 10.
        /// </summary>
        private double _overlap = 0.5;
        private double _high = 0.6;
        private double _low = 0.3;
        private bool _relative = false;
        private string _powerBandName = "PB";
        private WindowType _windowType = WindowType.Hanning;


        #region Properties to serialize
        [System.ComponentModel.Browsable(false)]
        public int FFTOrder { get { return _fftOrder; } set { _fftOrder = value; } }
        /// <summary>
        /// FFTSize is derived from the order by FFT.OrderToLength and cannot be set on its own.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int FFTSize { get { return FFT.OrderToLength(_fftOrder); } }
        [System.ComponentModel.Browsable(false)]
        public double Overlap { get { return _overlap; } set { _overlap = value; } }
        [System.ComponentModel.Browsable(false)]
        public double High { get { return _high; } set { _high = value; UpdateLabel(); } }
        [System.ComponentModel.Browsable(false)]
        public double Low { get { return _low; } set { _low = value; UpdateLabel(); } }
        [System.ComponentModel.Browsable(false)]
        public bool Relative { get { return _relative; } set { _relative = value; UpdateUnits(); UpdateLabel(); } }
        /// <summary>
        /// SignalWindow is the only property here marked Browsable(true).
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public WindowType SignalWindow { get { return _windowType; } set { _windowType = value; } }
        [System.ComponentModel.Browsable(false)]
        public string PowerbandName { get { return _powerBandName; } set { _powerBandName = value; } }

        #endregion

        #region IDerivedStandardSignal members

        public override bool Initialize()
        {
            ValidateInputSource();
            // Initialize sets up its own unit, label and name before the base call, then marks the
            // source type as epoch-based spectral.
            CreateSignalType("Periodogram.Powerband");
            // UpdateUnits squares the source unit, so calling Initialize more than once gives
            // the same unit.
            UpdateUnits();
            UpdateLabel();
            Info.Name = "Periodogram Powerband - Derived Trace";
            SetSourceType(SourceType.EpochBasedSpectral);

            return base.Initialize();
        }

        #endregion

        private void UpdateUnits()
        {
            // Relative results are percentages, so the unit becomes the localized percent text;
            // otherwise a source in uV gives uV^2. With no source and absolute power, the unit is
            // not touched.
            if (_relative)
                Info.Unit = Strings.Percentage;
            else if (Sources.Length != 0)
                Info.Unit = string.Format("{0}^2", Sources[0].Info.Unit);
        }

        private void UpdateLabel()
        {
            if (Sources.Length != 0)
            {
                // The epoch length is passed already converted by ToString, so it prints with
                // default formatting, while the band edges use g6. Example: source Fp1, name PB,
                // 30 s and 0.3 to 0.6 give "Fp1 (PB, 0.3-0.6Hz , 30s, Periodogram)".
                Info.Label = _relative ?
                string.Format("{0} ({1}, {3:g6}-{4:g6}Hz, {5} , {2}s, Periodogram)", Sources[0].Info.Label, _powerBandName, _epochSize.TotalSeconds.ToString(), _low, _high, Strings.Relative)
                :
                string.Format("{0} ({1}, {3:g6}-{4:g6}Hz , {2}s, Periodogram)", Sources[0].Info.Label, _powerBandName, _epochSize.TotalSeconds.ToString(), _low, _high);

            }
        }

        protected override void PopulateProperties(PropertyBag properties)
        {
            base.PopulateProperties(properties);
            properties["FFTOrder"] = _fftOrder;
            properties["Overlap"] = _overlap;
            properties["High"] = _high;
            properties["Relative"] = _relative;
            properties["Low"] = _low;
            properties["PowerbandName"] = _powerBandName;
            // The window goes into the bag by enum name; XML keeps its integer value instead.
            properties["WindowType"] = _windowType.ToString();
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
            // Each key is applied only if it is present with the exact type. Fields are set
            // without the setters, so label and unit are not rebuilt. An unknown window name
            // throws from Enum.Parse; case is ignored.
            base.ApplyProperties(properties);
            if (properties.ValueExists("FFTOrder", typeof(int)))
                _fftOrder = (int)properties["FFTOrder"];
            if (properties.ValueExists("Overlap", typeof(double)))
                _overlap = (double)properties["Overlap"];
            if (properties.ValueExists("High", typeof(double)))
                _high = (double)properties["High"];
            if (properties.ValueExists("Relative", typeof(bool)))
                _relative = (bool)properties["Relative"];
            if (properties.ValueExists("Low", typeof(double)))
                _low = (double)properties["Low"];
            if (properties.ValueExists("PowerbandName", typeof(string)))
                _powerBandName = (string)properties["PowerbandName"];
            if (properties.ValueExists("WindowType", typeof(string)))
                _windowType = (WindowType)Enum.Parse(typeof(WindowType), (string)properties["WindowType"], true);
        }

        protected override ISession InitializeSession(ISession session)
        {
            // Only the band edges and the relative flag go into PowerbandInfo; FFT order, overlap,
            // window and epoch length are passed separately.
            PowerbandInfo info = new PowerbandInfo();
            info.High = _high;
            info.Low = _low;
            info.Relative = _relative;
            return new PeriodogramPowerbandSession(session, EpochDuration, info, _fftOrder, _overlap, _windowType, HasInvalidSamples);
        }

        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);
            // Any element that is missing keeps its current field; doubles use the DoubleUtils
            // parser that matches the writer.
            if (node["FFTOrder"] != null)
                _fftOrder = Convert.ToInt32(node["FFTOrder"].InnerText);
            if (node["Overlap"] != null)
                _overlap = SystemUtilities.DoubleUtils.DoubleStringToValue(node["Overlap"].InnerText);
            if (node["High"] != null)
                _high = SystemUtilities.DoubleUtils.DoubleStringToValue(node["High"].InnerText);
            if (node["Low"] != null)
                _low = SystemUtilities.DoubleUtils.DoubleStringToValue(node["Low"].InnerText);
            if (node["Relative"] != null)
                _relative = Convert.ToBoolean(node["Relative"].InnerText);
            // The window is read back as the integer that SaveSignalProperties wrote.
            if (node["SignalWindow"] != null)
                _windowType = (WindowType)Convert.ToInt32(node["SignalWindow"].InnerText);
            if (node["Name"] != null)
                _powerBandName = node["Name"].InnerText;
        }

        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);
            writer.WriteElementString("FFTOrder", _fftOrder.ToString());
            writer.WriteElementString("Overlap", SystemUtilities.DoubleUtils.DoubleValueToString(_overlap));
            writer.WriteElementString("High", SystemUtilities.DoubleUtils.DoubleValueToString(_high));
            writer.WriteElementString("Low", SystemUtilities.DoubleUtils.DoubleValueToString(_low));
            writer.WriteElementString("Relative", _relative.ToString());
            // The element names SignalWindow and Name differ from the bag keys WindowType and
            // PowerbandName, so the two stores do not share key names.
            writer.WriteElementString("SignalWindow", ((int)_windowType).ToString());
            writer.WriteElementString("Name", _powerBandName);
        }


        /// <summary>
        /// Returns plugin identifier.
        /// </summary>
        /// <returns>String.</returns>
        public override string GetSignalID()
        {
            // Returns the SignalType constant that identifies this kind of signal.
            return SignalType;
        }

        /// <summary>
        /// Signal Type
        /// </summary>
        public const string SignalType = "BraneRix.PeriodogramPowerband";
    }

}
