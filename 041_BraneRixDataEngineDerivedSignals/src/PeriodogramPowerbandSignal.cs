/*
 * Configures a derived signal that gives the periodogram power in one frequency band, shown either
 * as an absolute value or as a percentage. Its settings are FFT order, overlap, window type, band
 * limits in Hz, band name and the relative flag. Initialize builds the label from the first
 * source, the band name, the band limits and the epoch length. InitializeSession puts the limits
 * and the relative flag into a PowerbandInfo and passes it, with the FFT settings, to a new
 * PeriodogramPowerbandSession. The property bag and the XML use different keys for the window and
 * the band name. The bag stores the window by name, the XML by number.
 */
using System;
using System.Resources;
using System.Xml.Serialization;
using System.Xml;
using System.ComponentModel;

using BraneRix.DataEngine.DerivedSignals.UI;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Derived Signal Wrapper on Power Spectrum
    /// </summary>
    public class PeriodogramPowerbandSignal : DerivedEpochSignal
    {
        #region Private Members

        /// <summary>
        /// The FFT buffer length is derived from this order through FFT.OrderToLength (see
        /// FFTSize).
        /// </summary>
        int _fftOrder=10;
        double _overlap=0.5;
        /// <summary>
        /// The band runs from _low to _high in Hz, 0.3 to 0.6 by default.
        /// </summary>
        double _high=0.6;
        double _low=0.3;
        bool _relative;
        string _powerBandName = "PB"; 
        WindowType _windowType = WindowType.Hanning;

        #endregion

        #region Methods

        /// <summary>
        /// Validation and initializer
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            base.ValidateInputSource();

            base.CreateSignalType("Periodogram.Powerband");

            // For example, a source labelled "EEG" with band PB from 0.3 to 0.6 Hz and a 30 s
            // epoch gives "EEG (PB, 0.3-0.6Hz , 30s, Periodogram)". Argument 3 is low, 4 is high
            // and 2 is the epoch length in seconds. The g6 format keeps at most six significant
            // digits. The relative form also puts argument 5, Strings.Relative, after the band.
            if(_relative)
              _label = string.Format("{0} ({1}, {3:g6}-{4:g6}Hz, {5} , {2}s, Periodogram)", base.Sources[0].Label, _powerBandName, _epochSize.TotalSeconds.ToString(), _low, _high,Strings.Relative);
            else
              _label = string.Format("{0} ({1}, {3:g6}-{4:g6}Hz , {2}s, Periodogram)", base.Sources[0].Label, _powerBandName, _epochSize.TotalSeconds.ToString(), _low, _high);
            _name = "Periodogram Powerband - Derived Trace";

            SetSourceType(ComponentModel.SourceType.Custom);

            return base.Initialize();
        }

        /// <summary>
        /// Populates a bag of properties
        /// </summary>
        /// <param name="properties"></param>
        protected override void PopulateProperties(PropertyBag properties)
        {
            base.PopulateProperties(properties);

            // Keys here differ from the XML: the window goes under "WindowType" as a name, and the
            // band name under "PowerbandName".
            properties["FFTOrder"] = _fftOrder;
            properties["Overlap"] = _overlap;
            properties["High"] = _high;
            properties["Relative"] = _relative;
            properties["Low"] = _low;
            properties["PowerbandName"] = _powerBandName;
            properties["WindowType"] = _windowType.ToString();
        }

        /// <summary>
        /// Apply a bag of properties
        /// </summary>
        /// <param name="properties"></param>
        protected override void ApplyProperties(PropertyBag properties)
        {
            base.ApplyProperties(properties);

            // Each key is applied only when it is present with the expected type, so a value of
            // the wrong type is ignored.
            if (properties.ValueExists("FFTOrder",typeof(int))) _fftOrder = (int)properties["FFTOrder"];
            if (properties.ValueExists("Overlap", typeof(double))) _overlap = (double)properties["Overlap"];
            if (properties.ValueExists("High", typeof(double))) _high = (double)properties["High"];
            if (properties.ValueExists("Relative", typeof(bool))) _relative = (bool)properties["Relative"];
            if (properties.ValueExists("Low", typeof(double))) _low = (double)properties["Low"];
            if (properties.ValueExists("PowerbandName", typeof(string))) _powerBandName = (string)properties["PowerbandName"];
            // The true argument makes the name match ignore case, so "hanning" gives Hanning. An
            // unknown name still throws.
            if (properties.ValueExists("WindowType", typeof(string))) _windowType = (WindowType)Enum.Parse(typeof(WindowType), (string)properties["WindowType"],true);
        }

        /// <summary>
        /// Initialize the session
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        protected override ISession InitializeSession(ISession session)
        {
            // The band limits and relative flag are copied into a fresh PowerbandInfo. Later
            // changes to this signal do not reach a session that already exists.
            PowerbandInfo info = new PowerbandInfo();
            info.High = _high;
            info.Low = _low;
            info.Relative = _relative;

            PeriodogramPowerbandSession powerband;
            powerband = new PeriodogramPowerbandSession(session,this.EpochDuration,info,_fftOrder,_overlap,_windowType, HasInvalidSamples);

            return powerband;
        }

        /// <summary>
        /// Load signal properties
        /// </summary>
        /// <param name="node"></param>
        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);

            // Elements that are absent keep their current values. Convert.ToInt32 throws on text
            // that is not an integer.
            if (node["FFTOrder"] != null) _fftOrder = Convert.ToInt32(node["FFTOrder"].InnerText);
            if (node["Overlap"] != null) _overlap = Utilities.DoubleStringToValue(node["Overlap"].InnerText);
            if (node["High"] != null) _high = Utilities.DoubleStringToValue(node["High"].InnerText);
            if (node["Low"] != null) _low = Utilities.DoubleStringToValue(node["Low"].InnerText);
            // Convert.ToBoolean accepts "True" and "False", which is what bool.ToString writes in
            // SaveSignalProperties.
            if (node["Relative"] != null) _relative = Convert.ToBoolean(node["Relative"].InnerText);
            // The window is read back as its integer value, matching how SaveSignalProperties
            // writes it.
            if (node["SignalWindow"] != null) _windowType = (WindowType)Convert.ToInt32(node["SignalWindow"].InnerText);
            if (node["Name"] != null) _powerBandName = node["Name"].InnerText;
        }

        /// <summary>
        /// Save signal properties
        /// </summary>
        /// <param name="writer"></param>
        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);

            writer.WriteElementString("FFTOrder", _fftOrder.ToString());
            writer.WriteElementString("Overlap", Utilities.DoubleValueToString(_overlap));
            writer.WriteElementString("High", Utilities.DoubleValueToString(_high));
            writer.WriteElementString("Low", Utilities.DoubleValueToString(_low));
            writer.WriteElementString("Relative", _relative.ToString());
            // Stored by number, so renumbering the WindowType members would change which window
            // saved XML loads as.
            writer.WriteElementString("SignalWindow", ((int)_windowType).ToString());
            writer.WriteElementString("Name", _powerBandName);
        }

        /// <summary>
        /// Returns the derived signal id
        /// </summary>
        /// <returns></returns>
        public override string GetSignalID()
        {
            return "BraneRix.PeriodogramPowerband";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the units
        /// </summary>
        [Browsable(false)]
        public override string Units
        {
            get 
            {
                // A relative band is a percentage. Otherwise the source unit is squared, so "uV"
                // becomes "uV^2".
                if (_relative) return Strings.Percentage;
                return string.Format("{0}^2",base.Units); 
            }
        }

        /// <summary>
        /// Order of the FFT sample buffer.
        /// </summary>
        [Browsable(false),Category("Spectral"), Description("Order of the FFT sample buffer."),DefaultValue(8)]
        public int FFTOrder
        {
            get { return _fftOrder; }
            set { _fftOrder = value; }
        }

        /// <summary>
        /// FFT buffer size.
        /// </summary>
        [Browsable(false), Description("FFT buffer size."), Category("Spectral")]
        public int FFTSize
        {
            // Has no setter: the length always follows FFTOrder.
            get { return FFT.OrderToLength(_fftOrder); }
        }

        /// <summary>
        /// Overlap ratio of the periodogram. Each fft buffer is overlapped by this ratio.
        /// </summary>
        [Browsable(false), Category("Spectral"), Description("Overlap ratio of the periodogram. Each fft buffer is overlapped by this ratio."), DefaultValue(0.5)]
        public double Overlap
        {
            get { return _overlap; }
            set { _overlap = value; }
        }

        /// <summary>
        /// Upper bound of the powerband. [Hz]
        /// </summary>
        [Browsable(false), Category("Spectral"), Description("Upper bound of the powerband. [Hz]")]
        public double High
        {
            get { return _high; }
            set { _high = value; }
        }
        /// <summary>
        /// Lower bound of the powerband. [Hz]
        /// </summary>
        [Browsable(false),Category("Spectral"), Description("Lower bound of the powerband. [Hz]")]
        public double Low
        {
            get { return _low; }
            set {  _low = value; }
        }

        /// <summary>
        /// Determines if the powerband should be represented as the ratio of total power.
        /// </summary>
        [Browsable(false), DefaultValue(false), Category("Spectral"), Description("Determines if the powerband should be represented as the ratio of total power.")]
        public bool Relative
        {
            get { return _relative; }
            set { _relative = value; }
        }

        /// <summary>
        /// Signal window used to minimize spectral spreading.
        /// </summary>
        [Browsable(true), Category("Spectral"), Description("Signal window used to minimize spectral spreading."), DefaultValue(WindowType.Hanning)]
        public WindowType SignalWindow
        {
            // SignalWindow is the only property in this class marked Browsable(true).
            get { return _windowType; }
            set { _windowType = value; }
        }

        /// <summary>
        /// Name of the powerband.
        /// </summary>
        [Browsable(false), Category("Spectral"), Description("Name of the powerband.")]
        public string PowerbandName
        {
            // Appears in the label and is saved to XML as the "Name" element.
            get { return _powerBandName; }
            set { _powerBandName = value; }
        }

         #endregion
    }
}
