/*
 * Defines an epoch-based derived signal that reports the power in one frequency band of a single
 * source, computed by DFT. Band edges, the relative flag, the window and a band name are kept in
 * fields. They are written to and read from both a property bag and XML, and are turned into a
 * PowerbandInfo when a DFTPowerbandSession is created. Changing the band edges or the relative
 * flag through the properties rebuilds the label, and the relative flag also switches the unit.
 */
using System;

using System.ComponentModel;
using System.Xml;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalProcessing.Spectral;

#pragma warning disable CS0108

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public class DFTPowerbandSignal : DerivedEpochSignal
    {
        /// <summary>
        /// The default band runs from 0.3 to 0.6 Hz, with absolute power and a Hanning window.
        /// </summary>
        private double _high = 0.6;
        private double _low = 0.3;
        private bool _relative = false;
        private string _powerBandName = "PB";
        private WindowType _windowType = WindowType.Hanning;

        #region Properties to serialize
        [System.ComponentModel.Browsable(false)]
        public double High { get { return _high; } set { _high = value; UpdateLabel(); } }
        [System.ComponentModel.Browsable(false)]
        public double Low { get { return _low; } set { _low = value; UpdateLabel(); } }
        /// <summary>
        /// Relative changes both unit and label, so both are refreshed on every set.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool Relative { get { return _relative; } set { _relative = value; UpdateLabel(); UpdateUnits(); } }
        /// <summary>
        /// The window only reaches the calculation when a session is created; changing it touches
        /// neither label nor unit.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public WindowType SignalWindow { get { return _windowType; } set { _windowType = value; } }
        [System.ComponentModel.Browsable(false)]
        public string PowerbandName { get { return _powerBandName; } set { _powerBandName = value; } }

        void UpdateUnits()
        {
            // Absolute power uses the squared source unit; it is taken from the source each time,
            // so toggling Relative does not stack ^2.
            if (_relative)
                Info.Unit = Resources.Strings.Percentage;
            else if (Sources.Length != 0)
                Info.Unit = string.Format("{0}^2", Sources[0].Info.Unit);
        }

        void UpdateLabel()
        {
            // With no source there is nothing to build the label from, so the current label is
            // left as it is.
            if (Sources.Length != 0)
            {
                // Example: source C3, name PB, 30 s epochs and a band of 0.3 to 0.6 give "C3 (PB,
                // 0.3-0.6Hz , 30s, DFT)"; the relative form adds the localized relative text
                // before the epoch length.
                Info.Label = _relative ?
                string.Format("{0} ({1}, {3:g6}-{4:g6}Hz, {5}, {2}s, DFT)", Sources[0].Info.Label, _powerBandName, _epochSize.TotalSeconds, _low, _high, Strings.Relative)
                :
                string.Format("{0} ({1}, {3:g6}-{4:g6}Hz , {2}s, DFT)", Sources[0].Info.Label, _powerBandName, _epochSize.TotalSeconds, _low, _high);
            }
        }
        #endregion

        /// <summary>
        /// Initialize the signal.
        /// </summary>
        /// <returns>Boolean</returns>
        public override bool Initialize()
        {
            // Sources are validated, the default label is built and the source type is set to
            // epoch-based spectral, all before the base class initializes.
            ValidateInputSource();
            CreateLabel(Strings.DFTPowerbandName);
            SetSourceType(SourceType.EpochBasedSpectral);
            return base.Initialize();
        }

        /// <summary>
        /// Initialize the signal
        /// </summary>
        protected override void OnInitialize()
        {
            // Unit and label are rebuilt after the base step from the current band, flag and
            // source; the name is fixed text.
            base.OnInitialize();
            UpdateUnits();
            UpdateLabel();
            Info.Name = "DFT Powerband - Derived Signal";
        }

        /// <summary>
        /// Populate the signals property bag.
        /// </summary>
        /// <param name="properties">propertybag.</param>
        protected override void PopulateProperties(PropertyBag properties)
        {
            base.PopulateProperties(properties);
            properties["High"] = _high;
            properties["Relative"] = _relative;
            properties["Low"] = _low;
            properties["PowerbandName"] = _powerBandName;
            // The window goes into the bag by enum name, while XML stores its integer value.
            properties["WindowType"] = _windowType.ToString();
        }

        /// <summary>
        /// Apply loaded properties
        /// </summary>
        /// <param name="properties">Properties</param>
        protected override void ApplyProperties(PropertyBag properties)
        {
            // Each value is taken only when it is present with the exact type; otherwise the
            // current field stays. Fields are set directly, so label and unit are not rebuilt
            // here. An unknown window name makes Enum.Parse throw; case is ignored.
            base.ApplyProperties(properties);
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

        /// <summary>
        /// Initialize the session
        /// </summary>
        /// <returns>Session</returns>
        protected override ISession InitializeSession(ISession session)
        {
            // The session gets a fresh PowerbandInfo carrying only the band edges and the relative
            // flag; window and epoch length travel as separate arguments.
            PowerbandInfo info = new PowerbandInfo();
            info.High = _high;
            info.Low = _low;
            info.Relative = _relative;
            return new DFTPowerbandSession(session, EpochDuration, info, _windowType, HasInvalidSamples);
        }

        /// <summary>
        /// Saves signal to xml.
        /// </summary>
        /// <param name="writer">xml writer.</param>
        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);
            // Doubles go through DoubleUtils, and the load side reads them back with its matching
            // parser.
            writer.WriteElementString("High", SystemUtilities.DoubleUtils.DoubleValueToString(_high));
            writer.WriteElementString("Low", SystemUtilities.DoubleUtils.DoubleValueToString(_low));
            writer.WriteElementString("Relative", _relative.ToString());
            writer.WriteElementString("SignalWindow", ((int)_windowType).ToString());
            // The band name is written under the element Name, not PowerbandName.
            writer.WriteElementString("Name", _powerBandName);
        }

        /// <summary>
        /// Load the signal from xml.
        /// </summary>
        /// <param name="node">xml node.</param>
        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);
            // A missing element leaves its field unchanged; Relative is parsed from the True or
            // False text that bool.ToString writes, and the window from its integer.
            if (node["High"] != null)
                _high = SystemUtilities.DoubleUtils.DoubleStringToValue(node["High"].InnerText);
            if (node["Low"] != null)
                _low = SystemUtilities.DoubleUtils.DoubleStringToValue(node["Low"].InnerText);
            if (node["Relative"] != null)
                _relative = Convert.ToBoolean(node["Relative"].InnerText);
            if (node["SignalWindow"] != null)
                _windowType = (WindowType)Convert.ToInt32(node["SignalWindow"].InnerText);
            if (node["Name"] != null)
                _powerBandName = node["Name"].InnerText;
        }

        /// <summary>
        /// Returns plugin identifier.
        /// </summary>
        /// <returns>String.</returns>
        public override string GetSignalID()
        {
            return SignalType;
        }

        /// <summary>
        /// Signal Type
        /// </summary>
        public const string SignalType = "BraneRix.DFTPowerband";
    }
}
