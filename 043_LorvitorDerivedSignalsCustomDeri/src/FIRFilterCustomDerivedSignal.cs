/*
 * Derives a filtered copy of a single source signal with a windowed FIR filter that is low-pass,
 * high-pass, band-pass or band-stop. The settings live in the fields below and move three ways:
 * through hidden properties, through a PropertyBag (enums as names, keys HighCutOff and LowCutOff)
 * and through XML (enums as integers, elements High and Low). OnInitialize checks the source count
 * and labels the output. OnCreateSession later designs the filter at the source session's sampling
 * rate and hands it to a FIRFilterSession, which does the per-sample work.
 */
using System;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.SystemUtilities;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;
using System.Xml;
using System.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public class FIRFilterCustomDerivedSignal : CustomDerivedSignal
    {
        #region Fields

        /// <summary>
        /// Filter length passed to the designer as its last argument; the default is 100.
        /// </summary>
        private int _filterSize = 100;
        /// <summary>
        /// Upper edge, read only by the band-pass and band-stop designs and labels.
        /// </summary>
        private double _highCutoff = 0.6;
        private BraneRix.SignalProcessing.Windowing.WindowType _signalWindow = BraneRix.SignalProcessing.Windowing.WindowType.HammingWindow;
        private BraneRix.SignalProcessing.Filter.Designer.FilterCutoffType _filterType = BraneRix.SignalProcessing.Filter.Designer.FilterCutoffType.LowPass;
        /// <summary>
        /// Every filter type reads this value: it is the single cutoff for low-pass and high-pass,
        /// and the lower edge for band-pass and band-stop.
        /// </summary>
        private double _lowCutoff = 0.3;
        /// <summary>
        /// Only the end of ApplyProperties sets this to true.
        /// </summary>
        private bool _isLoaded = false;

        #endregion //Fields

        #region Properties

        [Browsable(false)]
        public bool IsLoaded
        {
            get { return _isLoaded; }
        }

        /// <summary>
        /// Builds the suffix added to the source label, passing the low cutoff first and, for band
        /// types, the high cutoff second to the resource format string. A filter type outside the
        /// four cases leaves the suffix empty, so the label is just the source's label.
        /// </summary>
        private string GetFilterTypeString()
        {
            string filterTypeString = string.Empty;
            switch (_filterType)
            {
                case FilterCutoffType.LowPass:
                    filterTypeString = string.Format(Strings.LPTypeString, _lowCutoff);
                    break;
                case FilterCutoffType.HighPass:
                    filterTypeString = string.Format(Strings.HPFilterType, _lowCutoff);
                    break;
                case FilterCutoffType.BandPass:
                    filterTypeString = string.Format(Strings.BPFilterType, _lowCutoff, _highCutoff);
                    break;
                case FilterCutoffType.BandStop:
                    filterTypeString = string.Format(Strings.BSFilterType, _lowCutoff, _highCutoff);
                    break;
            }
            return filterTypeString;
        }

        [Browsable(false)]
        public int FilterSize
        {
            get { return _filterSize; }
            set { _filterSize = value; }
        }

        [Browsable(false)]
        public WindowType SignalWindow
        {
            get { return _signalWindow; }
            set { _signalWindow = value; }
        }

        [Browsable(false)]
        public FilterCutoffType FilterType
        {
            get { return _filterType; }
            set { _filterType = value; }
        }

        [Browsable(false)]
        public double LowCutoff
        {
            get { return _lowCutoff; }
            set { _lowCutoff = value; }
        }

        /// <summary>
        /// Second name for the low cutoff: it shares _lowCutoff with LowCutoff, so setting either
        /// one changes both.
        /// </summary>
        [Browsable(false)]
        public double Cutoff
        {
            get { return _lowCutoff; }
            set { _lowCutoff = value; }
        }

        [Browsable(false)]
        public double HighCutoff
        {
            get { return _highCutoff; }
            set { _highCutoff = value; }
        }

        #endregion //Properties

        #region Methods
        protected override void OnInitialize()
        {
            // Exactly one source is required, so zero sources also fail this check and throw.
            if (Sources.Length != 1)
                throw new ArgumentOutOfRangeException(Exceptions.TooManyInputDataSources);

            // Set the output signal type.
            SetSourceType(SourceType.LiveSourceProcessEntireRecord);

            // The label reflects the filter settings as they are when this runs.
            Info.Label = Sources[0].Info.Label + GetFilterTypeString();
        }

        protected override Lorvitor.ComponentModel.ISession OnCreateSession(Lorvitor.ComponentModel.ISession session)
        {
            // Stays null for a filter type outside the four cases, and the method then returns
            // null instead of a session.
            IFilter filter = null;
            switch (_filterType)
            {
                case FilterCutoffType.LowPass:
                    // The design uses the session's sampling rate; with the default settings this
                    // call is LowPass(rate, 0.3, HammingWindow, 100).
                    filter = FIRWindowFilterDesigner.LowPass(session.SamplingRate, _lowCutoff, _signalWindow, _filterSize);
                    break;
                case FilterCutoffType.HighPass:
                    filter = FIRWindowFilterDesigner.HighPass(session.SamplingRate, _lowCutoff, _signalWindow, _filterSize);
                    break;
                case FilterCutoffType.BandPass:
                    filter = FIRWindowFilterDesigner.BandPass(session.SamplingRate, _lowCutoff, _highCutoff, _signalWindow, _filterSize);
                    break;
                case FilterCutoffType.BandStop:
                    filter = FIRWindowFilterDesigner.BandStop(session.SamplingRate, _lowCutoff, _highCutoff, _signalWindow, _filterSize);
                    break;
            }

            if (filter != null)
            {
                return new FIRFilterSession(session, filter);
            }

            return null;
        }

        /// <summary>
        /// Enums are stored by name under keys that ApplyProperties reads back; these keys differ
        /// from the XML element names High and Low.
        /// </summary>
        protected override void PopulateProperties(PropertyBag properties)
        {
            properties["FilterSize"] = _filterSize;
            properties["HighCutOff"] = _highCutoff;
            properties["SignalWindow"] = _signalWindow.ToString();
            properties["FilterType"] = _filterType.ToString();
            properties["LowCutOff"] = _lowCutoff;
        }

        /// <summary>
        /// Each value is applied only when its key exists with the expected type, so missing or
        /// differently typed entries keep the current setting. Enum names are parsed
        /// case-insensitively, and an unknown name makes Enum.Parse throw.
        /// </summary>
        protected override void ApplyProperties(PropertyBag properties)
        {
            if (properties.ValueExists("FilterSize", typeof(int)))
                _filterSize = (int)properties["FilterSize"];

            if (properties.ValueExists("HighCutOff", typeof(double)))
                _highCutoff = (Double)properties["HighCutOff"];

            if (properties.ValueExists("SignalWindow", typeof(string)))
                _signalWindow = (BraneRix.SignalProcessing.Windowing.WindowType)Enum.Parse(typeof(BraneRix.SignalProcessing.Windowing.WindowType), (string)properties["SignalWindow"], true);

            if (properties.ValueExists("FilterType", typeof(string)))
                _filterType = (BraneRix.SignalProcessing.Filter.Designer.FilterCutoffType)Enum.Parse(typeof(BraneRix.SignalProcessing.Filter.Designer.FilterCutoffType), (string)properties["FilterType"], true);

            if (properties.ValueExists("LowCutOff", typeof(double)))
                _lowCutoff = (Double)properties["LowCutOff"];

            _isLoaded = true;
        }

        /// <summary>
        /// The base loader runs first, then each optional element is read; a missing element keeps
        /// the current value. Cutoffs go through DoubleUtils, the same helper SaveSignalProperties
        /// uses to write them.
        /// </summary>
        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);

            if (node["FilterSize"] != null)
                _filterSize = System.Convert.ToInt32(node["FilterSize"].InnerText);

            if (node["High"] != null)
                _highCutoff = DoubleUtils.DoubleStringToValue(node["High"].InnerText);

            if (node["Low"] != null)
                _lowCutoff = DoubleUtils.DoubleStringToValue(node["Low"].InnerText);

            if (node["FilterType"] != null)
                _filterType = (FilterCutoffType)System.Convert.ToInt32(node["FilterType"].InnerText);

            if (node["SignalWindow"] != null)
                _signalWindow = (WindowType)System.Convert.ToInt32(node["SignalWindow"].InnerText);
        }

        /// <summary>
        /// Writes the same element names that LoadSignalProperties reads, after the base writer's
        /// elements.
        /// </summary>
        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);

            // Write properties
            writer.WriteElementString("FilterSize", _filterSize.ToString());
            writer.WriteElementString("High", DoubleUtils.DoubleValueToString(_highCutoff));
            writer.WriteElementString("Low", DoubleUtils.DoubleValueToString(_lowCutoff));
            // Enums are written by numeric value, so if a member's number changes, saved files
            // load it as a different type.
            writer.WriteElementString("FilterType", ((int)_filterType).ToString());
            writer.WriteElementString("SignalWindow", ((int)_signalWindow).ToString());
        }

        /// <summary>
        /// Returns the identifier kept in Schema.
        /// </summary>
        public override string GetSignalID()
        {
            return Schema.SignalID;
        }

        /// <summary>
        /// Schema helper class required to save and load a signal.
        /// </summary>
        private static class Schema
        {
            internal const string FilterSize = "FilterSize";
            internal const string HighCutOff = "HighCutOff";
            internal const string SignalWindow = "SignalWindow";
            internal const string FilterType = "FilterType";
            internal const string LowCutOff = "LowCutOff";
            internal const string High = "High";
            internal const string Low = "Low";
            internal const string SignalID = "BraneRix.FIRFilterSignal";
        }

        #endregion //Methods
    }
}
