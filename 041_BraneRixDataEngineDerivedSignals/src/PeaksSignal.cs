/*
 * Configures a per-epoch peaks signal from three settings: a threshold, a comparison operator and
 * a display option. The display option also decides the unit and the label suffix. Initialize
 * validates the source and sets the type, label, name and unit before it calls the base
 * initialization. InitializeSession passes the current settings into a new PeaksSession. The
 * settings round-trip through a property bag and through XML, both keyed by Threshold, Operator
 * and DisplayAs, with the enums stored by name.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Resources;
using System.Xml.Serialization;

using BraneRix.DetectorLibrary.Components;
using BraneRix.DataEngine.DerivedSignals.UI;
using BraneRix.DataEngine.DerivedSignals.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.DerivedSignals.CustomDerivedSignals;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Derived Signal on Peaks
    /// </summary>
    public class PeaksSignal : DerivedEpochSignal
    {
        /// <summary>
        /// Number gives the count of detected periods, Duration their total length divided by the
        /// sampling rate, and Relative their length as a percentage of the epoch's samples.
        /// </summary>
        public enum DisplayOption
        {
            Number,
            Duration,
            Relative
        }
        double _threshold;
        /// <summary>
        /// Starts as Number, the enum member with value 0.
        /// </summary>
        DisplayOption _displayAs = default(DisplayOption);
        ThresholdOperator _operator = default(ThresholdOperator);

        public override bool Initialize()
        {
            base.ValidateInputSource();

            base.CreateSignalType("Peaks");
            // The suffix is the display option's name at the time of this call, for example
            // Strings.PeaksName followed by "-Duration". Changing DisplayAs later does not update
            // the label until Initialize runs again.
            base.CreateLabel(Strings.PeaksName + "-" + _displayAs);
            ((ChannelTemplate)Info).Name = "Peaks - Derived Signal";

            SetSourceType(SourceType.Custom);
            // The unit is read from Units once, here, so it follows the display option that is set
            // at initialization.
            Info.Unit = Units;

            return base.Initialize();
        }

        public string Units
        {
            get 
            {
                // "#" stays in place for Number and for any value not listed below.
                string result = "#";

                switch (_displayAs)
                {
                    case DisplayOption.Number:
                        break;
                    case DisplayOption.Duration:
                        result = "s";
                        break;
                    case DisplayOption.Relative:
                        result = "%";
                        break;
                }

                return result;
            }
        }

        [Browsable(false), DefaultValue(0.0), Category("General"), Description(".")]
        public double Threshold
        {
            get { return _threshold; }
            // Stores the magnitude, so -2.5 becomes 2.5. ApplyProperties and LoadSignalProperties
            // write _threshold directly and keep the sign as given.
            set { _threshold = Math.Abs(value); }
        }

        [DefaultValue(DisplayOption.Number), Category("General"), Description("."), Browsable(false)]
        public DisplayOption DisplayAs
        {
            get { return _displayAs; }
            set { _displayAs = value; }
        }

        [Category("General"), DefaultValue(default(ThresholdOperator)), Description("."), Browsable(false)]
        public ThresholdOperator Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        protected override ISession InitializeSession(ISession session)
        {
            PeaksSession peaks;
            // The settings are copied into the session, so later changes to this signal do not
            // affect a session that already exists.
            peaks = new PeaksSession(session, this.EpochDuration, _threshold,_operator,_displayAs, HasInvalidSamples);
            return peaks;
        }
        public override string GetSignalID()
        {
            return "BraneRix.PeaksSignal";
        }
        protected override void ApplyProperties(PropertyBag properties)
        {
            base.ApplyProperties(properties);
            // Each key is applied only when it is present with the expected type. The enum names
            // are parsed case-sensitively, and Enum.Parse throws on an unknown name.
            if (properties.ValueExists("Threshold", typeof(double))) _threshold = (double)properties["Threshold"];

            if (properties.ValueExists("Operator", typeof(string)))
                _operator = (ThresholdOperator)Enum.Parse(typeof(ThresholdOperator), (string)properties["Operator"]);

            if (properties.ValueExists("DisplayAs", typeof(string)))
                _displayAs = (DisplayOption)Enum.Parse(typeof(DisplayOption), (string)properties["DisplayAs"]);
        }
        protected override void PopulateProperties(PropertyBag properties)
        {
            base.PopulateProperties(properties);
            properties["Threshold"] = _threshold;
            properties["Operator"] = _operator.ToString();
            properties["DisplayAs"] = _displayAs.ToString();
        }
        protected override void LoadSignalProperties(XmlNode node)
        {
            // The base properties load first. Any element that is absent leaves its setting as it
            // was.
            base.LoadSignalProperties(node);
            if (node["Threshold"] != null) _threshold = DoubleUtils.DoubleStringToValue(node["Threshold"].InnerText);
            if (node["Operator"] != null)
            {
                _operator = (ThresholdOperator)Enum.Parse(typeof(ThresholdOperator), node["Operator"].InnerText);
            }
            if (node["DisplayAs"] != null)
            {
                _displayAs = (DisplayOption)Enum.Parse(typeof(DisplayOption), node["DisplayAs"].InnerText);
            }
        }
        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);
            // Written with DoubleUtils to match how LoadSignalProperties parses it.
            writer.WriteElementString("Threshold", DoubleUtils.DoubleValueToString(_threshold));
            writer.WriteElementString("Operator", _operator.ToString());
            writer.WriteElementString("DisplayAs", _displayAs.ToString());
        }
    }
}
