/*
 * Defines a derived signal that tracks the power in one frequency band for each epoch of a single
 * source. The class holds the band limits, the relative flag, the window and a display name, and
 * builds the label from them in Initialize. For each DFTPowerbandSession it copies the limits and
 * flag into a PowerbandInfo. All settings persist to property bags and XML; the band name appears
 * only in the label and is not passed to the session.
 */
using System;
using System.Xml;
using System.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DataEngine.DerivedSignals {
  public class DFTPowerbandSignal : DerivedEpochSignal {

    /// <summary>
    /// Default upper band limit in Hz; Low defaults to 0.3 Hz.
    /// </summary>
    private double _high = 0.6;
    private bool _relative = false;
    private double _low = 0.3;
    private string _powerBandName = "PB";
    private WindowType _windowType = WindowType.Blackman;

    [Browsable(false)]
    public override string Units {
      get {
        // Relative output is a percentage; absolute output is in source units squared, e.g.
        // "uV^2".
        if (_relative) {
          return Strings.Percentage;
        }
        else {
          return String.Format("{0}^2", base.Units);
        }
      }
    }
    [Browsable(false)]
    [Description("Upper bound of the powerband. [Hz]")]
    [Category("Spectral")]
    public double High {
      get {
        return _high;
      }
      set {
        _high = value;
      }
    }

    [Description("Lower bound of the powerband. [Hz]")]
    [Browsable(false)]
    [Category("Spectral")]
    public double Low {
      get {
        return _low;
      }
      set {
        _low = value;
      }
    }
    [Description("Determines if the powerband should be represented as the ratio of total power.")]
    [Category("Spectral")]
    [DefaultValue(false)]
    [Browsable(false)]
    public bool Relative {
      get {
        return _relative;
      }
      set {
        _relative = value;
      }
    }
    [Description("Signal window used to minimize spreading.")]
    [Category("Spectral")]
    [Browsable(false)]
    [DefaultValue(WindowType.Blackman)]
    public WindowType SignalWindow {
      get {
        return _windowType;
      }
      set {
        _windowType = value;
      }
    }
    [Browsable(false)]
    [Description("Name of the powerband.")]
    [Category("Spectral")]
    public string PowerbandName {
      get {
        return _powerBandName;
      }
      set {
        _powerBandName = value;
      }
    }

    public override bool Initialize() {
      ValidateInputSource();
      CreateSignalType("DFT.Powerband");

      // Placeholders: 0 is the source label, 1 the band name, 2 the epoch length in seconds, 3 and
      // 4 the limits with up to six significant digits, and 5 the localized relative word. An
      // absolute example reads "EEG (PB, 0.3-0.6Hz , 30s, DFT)".
      if (_relative) {
        _label = String.Format("{0} ({1}, {3:g6}-{4:g6}Hz, {5}, {2}s, DFT)"
          , Sources[0].Label, _powerBandName, _epochSize.TotalSeconds, _low, _high, Strings.Relative);
      }
      else {
        _label = String.Format("{0} ({1}, {3:g6}-{4:g6}Hz , {2}s, DFT)"
          , Sources[0].Label, _powerBandName, _epochSize.TotalSeconds, _low, _high);
      }

      _name = "DFT Powerband - Derived Signal";
      SetSourceType(SourceType.DecompositionFilter);

      return base.Initialize();
    }

    protected override void PopulateProperties(PropertyBag properties) {
      base.PopulateProperties(properties);
      properties["High"] = _high;
      properties["Relative"] = _relative;
      properties["Low"] = _low;
      properties["PowerbandName"] = _powerBandName;
      // The bag keys are "WindowType" and "PowerbandName", while the XML elements are
      // "SignalWindow" and "Name"; renaming one set does not rename the other.
      properties["WindowType"] = _windowType.ToString();
    }
    protected override void ApplyProperties(PropertyBag properties) {
      base.ApplyProperties(properties);
      if (properties.ValueExists("High", typeof(double))) {
        _high = (double)properties["High"];
      }
      if (properties.ValueExists("Relative", typeof(bool))) {
        _relative = (bool)properties["Relative"];
      }
      if (properties.ValueExists("Low", typeof(double))) {
        _low = (double)properties["Low"];
      }
      if (properties.ValueExists("PowerbandName", typeof(string))) {
        _powerBandName = (string)properties["PowerbandName"];
      }
      if (properties.ValueExists("WindowType", typeof(string))) {
        string strValue = (string)properties["WindowType"];
        // The window name is parsed without regard to case; an unknown name makes Enum.Parse
        // throw.
        _windowType = (WindowType)Enum.Parse(typeof(WindowType), strValue, true);
      }
    }

    protected override ISession InitializeSession(ISession session) {

      // High, Low and Relative are copied when the session is created, so later changes do not
      // reach existing sessions; the window type is handed straight to the session.
      PowerbandInfo info = new PowerbandInfo();
      info.High = _high;
      info.Low = _low;
      info.Relative = _relative;

      return new DFTPowerbandSession(session, base.EpochDuration, info, _windowType, HasInvalidSamples);
    }

    protected override void SaveSignalProperties(XmlWriter writer) {
      base.SaveSignalProperties(writer);
      // Doubles go through the Utilities string helpers, and LoadSignalProperties reads them back
      // with the matching helper.
      writer.WriteElementString("High", Utilities.DoubleValueToString(_high));
      writer.WriteElementString("Low", Utilities.DoubleValueToString(_low));
      writer.WriteElementString("Relative", _relative.ToString());
      writer.WriteElementString("SignalWindow", ((int)_windowType).ToString());
      writer.WriteElementString("Name", _powerBandName);
    }
    protected override void LoadSignalProperties(XmlNode node) {
      base.LoadSignalProperties(node);
      if (node["High"] != null) {
        _high = Utilities.DoubleStringToValue(node["High"].InnerText);
      }
      if (node["Low"] != null) {
        _low = Utilities.DoubleStringToValue(node["Low"].InnerText);
      }
      if (node["Relative"] != null) {
        _relative = Convert.ToBoolean(node["Relative"].InnerText);
      }
      if (node["SignalWindow"] != null) {
        // Stored as the enum's integer value; any missing element keeps the field's current value.
        _windowType = (WindowType)Convert.ToInt32(node["SignalWindow"].InnerText);
      }
      if (node["Name"] != null) {
        _powerBandName = node["Name"].InnerText;
      }
    }
    public override string GetSignalID() {
      // Same ID string as DFTPowerbandSignalPlugin.ID.
      return "BraneRix.DFTPowerband";
    }
  }

}
