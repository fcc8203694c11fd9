using System.ComponentModel;
using System.Xml;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals;
using BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Creates a signal that represents total number of points in an epoch.
    /// </summary>
    public class TotalPointsSignal : DerivedEpochSignal
    {
        /// <summary>
        /// Defaults to an absolute count, which matches the DefaultValue attribute on Relative.
        /// </summary>
        private bool _relative = false;

        /// <summary>
        /// Initializes the signal.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            ValidateInputSource();

            CreateSignalType("TotalPoints");
            CreateLabel(Strings.TotalPointsLabel);

            ((ChannelTemplate)Info).Name = "Total Points - Derived Signal";

            SetSourceType(SourceType.Spectral);
            Info.Unit = Units;

            return base.Initialize();
        }

        /// <summary>
        /// Gets or sets the flag that indicates if the resulting signal should be relative (percentage) or absolute number of points.
        /// </summary>
        [Browsable(false)]
        [Category("General")]
        [DefaultValue(false)]
        [Description("Specifies if the number of sample points should be represented as a number or as a ratio of possible total number of data points.")]
        public bool Relative
        {
            get { return _relative; }
            set { _relative = value; }
        }

        /// <summary>
        /// Gets the units for the signal.
        /// </summary>
        /// <value>The units for the signal.</value>
        public string Units
        {
            get
            {
                string result = "#";
                // Units follow the mode: "#" for a count, the localized percentage string for a
                // relative value.
                if (_relative)
                {
                    result = Strings.Percentage;
                }
                return result;
            }
        }

        /// <summary>
        /// Initialize the session for reading.
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        protected override ISession InitializeSession(ISession session)
        {
            // The mode is passed in when the session is made, so changing Relative later does not
            // affect a session that already exists.
            return new TotalPointsSession(session, this.EpochDuration, _relative, HasInvalidSamples);
        }

        /// <summary>
        /// Gets the id of the signal.
        /// </summary>
        /// <returns></returns>
        public override string GetSignalID()
        {
            return "BraneRix.TotalPointsSignal";
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
            base.ApplyProperties(properties);

            if(properties.ValueExists("Relative", typeof(bool)))
            {
                _relative = (bool)properties["Relative"];
            }

        }

        protected override void PopulateProperties(PropertyBag properties)
        {
            base.PopulateProperties(properties);
            properties["Relative"] = _relative;
        }

        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);
            if (node["Relative"] != null)
            {
                // bool.Parse accepts only "True" or "False" in any case and throws on anything
                // else.
                _relative = bool.Parse(node["Relative"].InnerText);
            }
        }

        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);
            // bool.ToString writes "True" or "False", which bool.Parse reads back when loading.
            writer.WriteElementString("Relative", _relative.ToString());
        }
    }
}
