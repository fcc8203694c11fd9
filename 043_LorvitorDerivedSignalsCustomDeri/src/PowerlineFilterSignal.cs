/*
 * Derives a copy of one source with the 50 Hz or 60 Hz powerline component notched out. The only
 * setting is the filter type, which defaults to 60 Hz and is saved by enum name both in a
 * PropertyBag and in XML. OnInitialize checks the source count and adds a [PL: ...] suffix to the
 * label. OnCreateSession builds a notch at the session's sampling rate and wraps it in a
 * PowerlineFilterSession.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;
using System.Xml;
using System.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public class PowerlineFilterSignal : CustomDerivedSignal
    {
        #region Properties

        private PowerlineFilterType _filterType = PowerlineFilterType.Powerline60Hz;

        [Browsable(false)]
        public PowerlineFilterType FilterType
        {
            get { return _filterType; }
            set { _filterType = value; }
        }

        #endregion //Properties

        #region Enums

        public enum PowerlineFilterType
        {
            Powerline50Hz,
            Powerline60Hz
        }
        #endregion //Enums

        #region Methods

        protected override void OnInitialize()
        {
            // Exactly one source is required, so zero sources also throw.
            if (Sources.Length != 1)
                throw new ArgumentOutOfRangeException(Exceptions.TooManyInputDataSources);

            // Set the output signal type.
            SetSourceType(SourceType.LiveSourceProcessEntireRecord);

            // The suffix reflects the filter type set at this point.
            Info.Label = Sources[0].Info.Label + GetFilterTypeString();
        }

        /// <summary>
        /// The sampling rate comes from the session passed in. 0.98 is passed to the notch
        /// designer along with the cutoff.
        /// </summary>
        protected override Lorvitor.ComponentModel.ISession OnCreateSession(Lorvitor.ComponentModel.ISession session)
        {
            IFilter filter = null;
            // Stays at 60 Hz unless the type is Powerline50Hz.
            double cutoff = 60;

            if (_filterType == PowerlineFilterType.Powerline50Hz)
            {
                cutoff = 50;
            }

            filter = NotchFilterDesigner.CreateNotchFilter(session.SamplingRate, cutoff, 0.98);

            // If the design comes back null, the method returns null instead of a session.
            if (filter != null)
            {
                return new PowerlineFilterSession(session, filter);
            }

            return null;
        }

        protected override void PopulateProperties(PropertyBag properties)
        {
            // A null bag is skipped.
            if (properties != null)
            {
                properties["FilterType"] = _filterType.ToString();
            }
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
            // A stored name is tried first and parsed case-sensitively, so an unknown or
            // differently cased name throws. Otherwise an integer value is accepted and cast to
            // the enum.
            if (properties.ValueExists("FilterType", typeof(string)))
            {
                _filterType = (PowerlineFilterType)Enum.Parse(typeof(PowerlineFilterType), properties["FilterType"].ToString());
            }
            else
            {
                if (properties.ValueExists("FilterType", typeof(int)))
                {
                    _filterType = (PowerlineFilterType)properties["FilterType"];
                }
            }
        }

        public override string GetSignalID()
        {
            return "BraneRix.PowerlineFilterSignal";
        }

        /// <summary>
        /// An unlisted enum value gives an empty suffix.
        /// </summary>
        private string GetFilterTypeString()
        {
            string filterTypeString = string.Empty;
            switch (_filterType)
            {
                case PowerlineFilterType.Powerline50Hz:
                    filterTypeString = " [PL: 50Hz]";
                    break;
                case PowerlineFilterType.Powerline60Hz:
                    filterTypeString = " [PL: 60Hz]";
                    break;
            }
            return filterTypeString;
        }

        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);
            // Enum.Parse accepts the member names that SaveSignalProperties writes, and also
            // numeric text; any other text throws.
            if (node["FilterType"] != null)
                _filterType = (PowerlineFilterType)System.Enum.Parse(typeof(PowerlineFilterType), node["FilterType"].InnerText);
        }

        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);
            writer.WriteElementString("FilterType", this._filterType.ToString());
        }

        #endregion //Methods
    }
}
