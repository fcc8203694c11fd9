/*
 * Configures a derived signal that turns each epoch of a source signal into one power value per
 * chosen frequency band, and carries those settings through property bags and XML. The band list
 * is the central state. The Show* flags add or remove fixed stock bands in it, and the
 * property-bag and XML loaders replace it wholesale. Initialize sorts it by lower bound and names
 * the bands in the label, and InitializeSession copies each band into the spectral calculator in
 * that same order. FFT order, overlap, window type and the relative flag are plain settings, read
 * only when a session is built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BraneRix.ComponentModel;
using System.Xml;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalProcessing.Spectral;

namespace BraneRix.DataEngine.DerivedSignals
{
    public class PeriodogramPowerbandsSignal : DerivedEpochSignal, BraneRix.ComponentModel.IDataDescriptions
    {
        /// <summary>
        /// FFT order, not length; FFTSize converts it with FFT.OrderToLength whenever a buffer
        /// length is needed.
        /// </summary>
        int _fftOrder = 10; //default to a value of 1024
        double _overlap = 0.5;
        /// <summary>
        /// When true, every band is configured as relative in InitializeSession, and Units reports
        /// a percentage instead of squared source units.
        /// </summary>
        bool _relative = false;
        WindowType _windowType = WindowType.Hamming;
        /// <summary>
        /// Bands in the order they are handed to the calculator. Initialize sorts this list in
        /// place, so the order seen by InitializeSession and Descriptions depends on whether
        /// Initialize ran first.
        /// </summary>
        List<DataDescription> _powerbands = new List<DataDescription>();

        /// <summary>
        /// Each setter below adds its stock band, so a new signal starts with five bands: delta,
        /// theta, alpha, sigma and beta. Delta1 and delta2 start absent.
        /// </summary>
        public PeriodogramPowerbandsSignal()
        {
            ShowDelta = true;
            ShowTheta = true;
            ShowAlpha = true;
            ShowSigma = true;
            ShowBeta = true;
        }

        /// <summary>
        /// Squared source units unless relative; for a source in uV the text is "uV^2".
        /// </summary>
        [Browsable(false)]
        public override string Units
        {
            get
            {
                if (_relative)
                    return Resources.Strings.Percentage;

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

        [Browsable(false)]
        [Category("Spectral")]
        [Description("FFT buffer size.")]
        public int FFTSize
        {
            get
            {
                return FFT.OrderToLength(_fftOrder);
            }
        }

        [Browsable(true)]
        [Category("Spectral")]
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

        [Category("Spectral")]
        [Browsable(false)]
        [DefaultValue(false)]
        [Description("Determines if the powerband should be represented as the ratio of total power.")]
        public bool Relative
        {
            get
            {
                return _relative;
            }
            set
            {
                _relative = value;
            }
        }

        [Category("Spectral")]
        [Browsable(true)]
        [DefaultValue(WindowType.Hamming)]
        [Description("Signal window used to minimize spectral spreading.")]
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

        [Browsable(false)]
        [Category("Power bands")]
        [Description("List of powerbands associated with the signal.")]
        public List<DataDescription> Powerbands
        {
            get
            {
                return _powerbands;
            }
        }


        /// <summary>
        /// Each Show* property is a view over the band list, not a stored flag. The getter checks
        /// for a band of that name, and the setter adds the stock band or removes a band by name,
        /// so setting true twice still leaves one band.
        /// </summary>
        [Browsable(false)]
        [Category("Power bands")]
        [DefaultValue(true)]
        [Description("Displays the standard delta powerband (0.5-4Hz)")]
        public bool ShowDelta
        {
            get
            {
                return ContainsBand("delta");
            }
            set
            {
                if (value)
                    AddStockPowerband("delta");
                else
                    RemovePowerband("delta");
            }
        }

        [Browsable(false)]
        [Category("Power bands")]
        [DefaultValue(false)]
        [Description("Displays the standard delta powerband (0.5-2Hz)")]
        public bool ShowDelta1
        {
            get
            {
                return ContainsBand("delta1");
            }
            set
            {
                if (value)
                    AddStockPowerband("delta1");
                else
                    RemovePowerband("delta1");
            }
        }

        [Browsable(false)]
        [Category("Power bands")]
        [DefaultValue(true)]
        [Description("Displays the standard delta powerband (2-4Hz)")]
        public bool ShowDelta2
        {
            get
            {
                return ContainsBand("delta2");
            }
            set
            {
                if (value)
                    AddStockPowerband("delta2");
                else
                    RemovePowerband("delta2");
            }
        }

        [Browsable(false)]
        [Category("Power bands")]
        [DefaultValue(true)]
        [Description("Displays the standard theta powerband (4-8Hz)")]
        public bool ShowTheta
        {
            get
            {
                return ContainsBand("theta");
            }

            set
            {
                if (value)
                    AddStockPowerband("theta");
                else
                    RemovePowerband("theta");
            }
        }

        [Browsable(false)]
        [Category("Power bands")]
        [DefaultValue(true)]
        [Description("Displays the standard alpha powerband (8-12Hz)")]
        public bool ShowAlpha
        {
            get
            {
                return ContainsBand("alpha");
            }
            set
            {
                if (value)
                    AddStockPowerband("alpha");
                else
                    RemovePowerband("alpha");
            }
        }

        [Browsable(false)]
        [Category("Power bands")]
        [DefaultValue(true)]
        [Description("Displays the standard sigma powerband (12-16Hz)")]
        public bool ShowSigma
        {
            get
            {
                return ContainsBand("sigma");
            }
            set
            {
                if (value)
                    AddStockPowerband("sigma");
                else
                    RemovePowerband("sigma");
            }
        }

        [Browsable(false)]
        [Category("Power bands")]
        [DefaultValue(true)]
        [Description("Displays the standard beta powerband (16-24Hz)")]
        public bool ShowBeta
        {
            get
            {
                return ContainsBand("beta");
            }
            set
            {
                if (value)
                    AddStockPowerband("beta");
                else
                    RemovePowerband("beta");
            }
        }

        /// <summary>
        /// Matches names ignoring case under the current culture and removes only the first match;
        /// a name that is not present is ignored.
        /// </summary>
        private void RemovePowerband(string name)
        {
            DataDescription desc = _powerbands.Find(delegate(DataDescription description)
            {
                return (string.Compare(description.Name, name, StringComparison.CurrentCultureIgnoreCase) == 0);
            });

            if (desc != null)
                _powerbands.Remove(desc);
        }

        /// <summary>
        /// Returns at once if a band with this name exists, compared ignoring case, so no stock
        /// band is added twice through this path.
        /// </summary>
        private void AddStockPowerband(string name)
        {
            if (ContainsBand(name))
                return;

            // The switch itself is exact and case-sensitive: a name outside these seven, or in
            // other casing such as "Delta" when no delta band exists yet, adds nothing.
            switch (name)
            {
                case "delta":
                    _powerbands.Add(DataDescription.Delta);
                    break;
                case "delta1":
                    _powerbands.Add(DataDescription.Delta1);
                    break;
                case "delta2":
                    _powerbands.Add(DataDescription.Delta2);
                    break;
                case "theta":
                    _powerbands.Add(DataDescription.Theta);
                    break;
                case "alpha":
                    _powerbands.Add(DataDescription.Alpha);
                    break;
                case "sigma":
                    _powerbands.Add(DataDescription.Sigma);
                    break;
                case "beta":
                    _powerbands.Add(DataDescription.Beta);
                    break;
            }
        }

        /// <summary>
        /// True if any band's name equals the given name ignoring case under the current culture;
        /// an empty list gives false.
        /// </summary>
        private bool ContainsBand(string name)
        {
            return !(null == _powerbands.Find(delegate(DataDescription description)
            {
                return (string.Compare(description.Name, name, StringComparison.CurrentCultureIgnoreCase) == 0);
            }));
        }

        /// <summary>
        /// Validates the source, then sets signal type, label, name and spectral source kind before
        /// the base initialization, whose result is returned.
        /// </summary>
        public override bool Initialize()
        {
            ValidateInputSource();

            CreateSignalType("Powerbands");

            string label = Resources.Strings.Powerbands;

            // Sorting before the label is built lists band names by rising lower bound, and it
            // leaves the list in that order for later sessions and for Descriptions.
            SortPowerbands();

            // With delta and theta present, the label is the Powerbands resource string followed
            // by ", delta, theta"; with no bands it is the resource string alone.
            foreach (DataDescription description in _powerbands)
            {
                label += ", " + description.Name;
            }

            CreateLabel(label);

            _name = "Periodogram Powerbands - Derived Signal";

            SetSourceType(SourceType.Spectral);

            return base.Initialize();
        }

        private void SortPowerbands()
        {
            _powerbands.Sort(CompareBands);
        }

        /// <summary>
        /// Null entries sort ahead of all others and two nulls compare equal; otherwise bands order
        /// by LowerBounds ascending. List.Sort is not stable, so bands sharing a lower bound may
        /// change places.
        /// </summary>
        private static int CompareBands(DataDescription band1, DataDescription band2)
        {
            if (band1 == null) 
            {
                if (band2 == null)
                    return 0;
                return -1;               
            }

            if (band2 == null)
            {
                return 1;
            }

            return band1.LowerBounds.CompareTo(band2.LowerBounds);
        }

        /// <summary>
        /// Writes the settings under the keys ApplyProperties reads: the window type as its enum
        /// name, and the bands as one XML string from DataDescription.ToXml.
        /// </summary>
        protected override void PopulateProperties(PropertyBag properties)
        {
            base.PopulateProperties(properties);

            properties["FFTOrder"] = _fftOrder;
            properties["Overlap"] = _overlap;
            properties["Relative"] = _relative;
            properties["WindowType"] = _windowType.ToString();

            properties["Powerbands"] = DataDescription.ToXml(_powerbands.ToArray());
        }

        /// <summary>
        /// Each key is applied only if present with the expected type; a missing or differently
        /// typed key leaves the current value alone.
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

            if (properties.ValueExists("Relative", typeof(bool)))
            {
                _relative = (bool)properties["Relative"];
            }

            if (properties.ValueExists("WindowType", typeof(string)))
            {
                // Parsing ignores case; a name that matches no WindowType makes Enum.Parse throw,
                // after the keys above have already been applied.
                _windowType = (WindowType)Enum.Parse(typeof(WindowType), (string)properties["WindowType"], true);
            }

            // A band XML string replaces the whole list. Without it, the Show* flags are applied
            // one by one onto the current list, so stock bands with no flag in the bag, such as
            // the constructor's five, stay.
            if (properties.ValueExists("Powerbands", typeof(string)))
            {
                _powerbands.Clear();
                _powerbands.AddRange(DataDescription.FromXml((string)properties["Powerbands"]));
            }
            else
            {
                if (properties.ValueExists("ShowDelta", typeof(bool)))
                {
                    ShowDelta = (bool)properties["ShowDelta"];
                }

                if (properties.ValueExists("ShowDelta1", typeof(bool)))
                {
                    ShowDelta1 = (bool)properties["ShowDelta1"];
                }

                if (properties.ValueExists("ShowDelta2", typeof(bool)))
                {
                    ShowDelta2 = (bool)properties["ShowDelta2"];
                }

                if (properties.ValueExists("ShowTheta", typeof(bool)))
                {
                    ShowTheta = (bool)properties["ShowTheta"];
                }


                if (properties.ValueExists("ShowAlpha", typeof(bool)))
                {
                    ShowAlpha = (bool)properties["ShowAlpha"];
                }


                if (properties.ValueExists("ShowSigma", typeof(bool)))
                {
                    ShowSigma = (bool)properties["ShowSigma"];
                }


                if (properties.ValueExists("ShowBeta", typeof(bool)))
                {
                    ShowBeta = (bool)properties["ShowBeta"];
                }
            }
        }

        protected override ISession InitializeSession(ISession session)
        {
            // The upper frequency passed is half the sampling rate; at 256 Hz it is 128.
            PeriodogramPowerbands spec = new PeriodogramPowerbands(_fftOrder, _overlap, session.SamplingRate / 2f, _windowType);

            // Bands are added in list order, and all of them share the one relative setting.
            foreach (DataDescription description in _powerbands)
            {
                PowerbandInfo info = new PowerbandInfo();
                info.Name = description.Name;
                info.Low = description.LowerBounds;
                info.High = description.UpperBounds;
                info.Relative = _relative;
                spec.AddPowerBand(info);
            }

            return new PeriodogramPowerbandsSession(session, base.EpochDuration, spec, base.HasInvalidSamples);
        }

        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);

            // The list is cleared before reading, so a node with no PowerBand elements leaves the
            // signal with no bands. The scalar settings below instead keep their current values
            // when their elements are missing.
            _powerbands.Clear();

            if (node["FFTOrder"] != null)
            {
                _fftOrder = Convert.ToInt32(node["FFTOrder"].InnerText);
            }

            if (node["Overlap"] != null)
            {
                _overlap = Utilities.DoubleStringToValue(node["Overlap"].InnerText);
            }

            // The element named Normalized feeds the relative flag, and SaveSignalProperties
            // writes the flag under that same name.
            if (node["Normalized"] != null)
            {
                _relative = Convert.ToBoolean(node["Normalized"].InnerText);
            }

            if (node["SignalWindow"] != null)
            {
                // The window is stored here as its integer enum value, unlike the property bag,
                // which uses its name.
                _windowType = (WindowType)Convert.ToInt32(node["SignalWindow"].InnerText);
            }

            // ".//PowerBand" searches from this node, so it matches only the PowerBand elements
            // beneath this signal.
            XmlNodeList list = node.SelectNodes(".//PowerBand");

            foreach (XmlNode child in list)
            {
                try
                {
                    // Each element loads into a new DataDescription; one that throws while loading
                    // is left out, and the rest still load.
                    DataDescription description = new DataDescription();
                    ((IPersistsXML)description).Load(child);
                    _powerbands.Add(description);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes elements under the names LoadSignalProperties reads; overlap goes through
        /// Utilities.DoubleValueToString, the counterpart of the loader's DoubleStringToValue.
        /// </summary>
        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);

            writer.WriteElementString("FFTOrder", _fftOrder.ToString());
            writer.WriteElementString("Overlap", Utilities.DoubleValueToString(_overlap));
            writer.WriteElementString("Normalized", _relative.ToString());
            writer.WriteElementString("SignalWindow", ((int)_windowType).ToString());

            // Bands are written inside a PowerBands wrapper element; the loader searches all
            // descendants of the signal node, so band elements inside the wrapper are still found.
            writer.WriteStartElement("PowerBands");
            foreach (DataDescription description in _powerbands)
            {
                // A band that throws while saving is skipped, and the remaining bands are still
                // written.
                try
                {
                    ((IPersistsXML)description).Save(writer);
                }
                catch
                {
                }
            }

            writer.WriteEndElement();
        }

        #region IDataDescriptions Members

        /// <summary>
        /// Returns a new array on each call, so changing the array does not touch the list, though
        /// the DataDescription objects themselves are shared.
        /// </summary>
        [Browsable(false)]
        public DataDescription[] Descriptions
        {
            get { return _powerbands.ToArray(); }
        }

        #endregion

        /// <summary>
        /// Same text as the ID of PeriodogramPowerbandsSignalPlugin.
        /// </summary>
        public override string GetSignalID()
        {
            return "BraneRix.PeriodogramPowerbands";
        }
    }
}
