using System;
using System.Xml;
using System.ComponentModel;
using System.Resources;
using System.Xml.Serialization;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals;
using BraneRix.DataEngine.DerivedSignals.UI;
using BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Derived Signal Wrapper on Good Points
    /// </summary>
    public class GoodPointsSignal : DerivedEpochSignal
    {
        /// <summary>
        /// When false the per-epoch result is a plain count of valid samples; when true it is a
        /// ratio, shown in percent.
        /// </summary>
        bool _relative = default(bool);

        /// <summary>
        /// Validation and initializer
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            // Runs before the type and label are created, so a signal with an unusable source is
            // rejected before anything is built.
            base.ValidateInputSource();
            base.CreateSignalType("GoodPoints");
            base.CreateLabel(Strings.GoodPointsLabel);
            ((ChannelTemplate)Info).Name = "Good Points - Derived Signal";

            SetSourceType(SourceType.Custom);
            Info.Unit = Units;

            // The base initializer runs last, after the signal type, label and name above are set.
            return base.Initialize();
        }

        /// <summary>
        /// Specifies if the number of sample points should be represented as a number or as a ratio of possible total number of data points.
        /// </summary>
        [Browsable(false), Description("Specifies if the number of sample points should be represented as a number or as a ratio of possible total number of data points."), Category("General"), DefaultValue(false)]
        public bool Relative
        {
            get { return _relative; }
            set { _relative = value; }
        }

        /// <summary>
        /// Returns the units
        /// </summary>
        public string Units
        {
            // The units follow Relative, so changing Relative also changes the units shown for
            // existing data.
            get { 
                string units = "#";
                if (_relative) units = Strings.Percentage;
                return units;
            }
        }

        /// <summary>
        /// Initializes a session
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        protected override ISession InitializeSession(ISession session)
        {
            GoodPointsSession goodpoints;
            // The session copies the epoch length, the Relative flag and HasInvalidSamples when it
            // is built, so later property changes need a new session.
            goodpoints = new GoodPointsSession(session, this.EpochDuration, _relative, HasInvalidSamples);
            return goodpoints;
        }

        /// <summary>
        /// Returns the derived signal id
        /// </summary>
        /// <returns></returns>
        public override string GetSignalID()
        {
            // This ID names the signal when it is stored, so changing it breaks loading of saved
            // settings.
            return "BraneRix.GoodPointsSignal";
        }

        /// <summary>
        /// Apply a bag of properties
        /// </summary>
        /// <param name="properties"></param>
        protected override void ApplyProperties(PropertyBag properties)
        {
            base.ApplyProperties(properties);

            // The value is only applied when it is stored as a bool; a missing or differently
            // typed entry leaves the current value.
            if (properties.ValueExists("Relative", typeof(bool))) _relative = (bool)properties["Relative"];
        }

        /// <summary>
        /// Populate the bag of properties
        /// </summary>
        /// <param name="properties"></param>
        protected override void PopulateProperties(PropertyBag properties)
        {
            base.PopulateProperties(properties);

            properties["Relative"] = _relative;
        }

        /// <summary>
        /// Load signal properties
        /// </summary>
        /// <param name="node"></param>
        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);
            // Boolean.Parse throws on text other than "True" or "False", ignoring case and
            // surrounding whitespace.
            if (node["Relative"] != null) _relative = Boolean.Parse(node["Relative"].InnerText);
        }

        /// <summary>
        /// Save signal properties
        /// </summary>
        /// <param name="writer"></param>
        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);

            // Writes "True" or "False", which is the form Boolean.Parse reads back.
            writer.WriteElementString("Relative", _relative.ToString());
        }
    }
}
