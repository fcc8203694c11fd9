/*
 * Describes one input a component expects: its name, label and description, preferred channel type
 * or group, manual or automatic channel selection, an optional sampling-rate window, a maximum
 * epoch duration, session constraints and a bound signal. The short constructor sets defaults, and
 * the long one chains to it before overriding type, group and requiredness. Through IPersistsXML,
 * Save writes most settings as child elements and Load reads them back, keeping defaults for any
 * element that is absent. The Interval struct alongside models a span between two DateTimes.
 */
using System;
using System.Text;
using System.Xml;

namespace BraneRix.ComponentModel {

  public class InputSourceDescription : IPersistsXML {
    private string _type;
    private string _group;
    private string _name;
    private string _label;
    private string _description;
    private bool _manualInputSelection;
    private bool _enableSRFilter;
    private double _lowSR;
    private double _highSR;
    private double _epochDuration;
    private SessionConstraints _sessionConstraints;
    private bool _requiredInput;
    private bool _useInput;
    private ISignal _signal;
    /// <summary>
    /// Defaults: used and required, empty type and group, automatic channel selection, filter off,
    /// a 30.0 maximum epoch duration and InvalidData constraints; NaN sampling rates mean not set.
    /// </summary>
    public InputSourceDescription(string name, string label, string description) {
      this._useInput = true;
      this._requiredInput = true;
      this._group = string.Empty;
      this._type = string.Empty;
      this._name = name;
      this._label = label;
      this._description = description;
      this._manualInputSelection = false;
      this._enableSRFilter = false;
      this._lowSR = Double.NaN;
      this._highSR = Double.NaN;
      this._epochDuration = 30.0;
      this._sessionConstraints = SessionConstraints.InvalidData;
    }
    public InputSourceDescription(string name, string label, string description, string type, string group, bool requiredInput)
      : this(name, label, description) {
      this._type = type;
      this._group = group;
      this._requiredInput = requiredInput;
    }
    /// <summary>
    /// Produces two lines, such as "Main (main), is required" followed by the selection mode and a
    /// type, group or ANY clause; Type takes precedence over Group when both are set.
    /// </summary>
    public override string ToString() {
      StringBuilder s = new StringBuilder();
      s.Append(this.Label);
      s.Append(" (");
      s.Append(this.Name);
      s.Append("), is ");
      if (this.RequiredInput) s.Append("required"); else s.Append("optional");
      s.AppendLine();
      if (ManualInputSelection)
        s.Append("  - Allows channel selection");
      else
        s.Append("  - Automatic channel selection");
      if (!string.IsNullOrEmpty(Type))
        s.Append(string.Format(", type = {0}", Type));
      else if (!string.IsNullOrEmpty(Group))
        s.Append(string.Format(", preferred channel group = {0}", Group));
      else
        s.Append(", preferred channel type/group = ANY");
      return s.ToString();
    }
    public string Name {
      get { return _name; }
    }
    public string Label {
      get { return _label; }
    }
    public string Type {
      get { return _type; }
      set { _type = value; }
    }
    public string Group {
      get { return _group; }
      set { _group = value; }
    }
    public bool ManualInputSelection {
      get { return _manualInputSelection; }
      set { _manualInputSelection = value; }
    }
    public bool EnableSamplingRateFilter {
      get { return _enableSRFilter; }
      set { _enableSRFilter = value; }
    }
    public double LowSamplingRate {
      get { return _lowSR; }
      set { _lowSR = value; }
    }
    public double HighSamplingRate {
      get { return _highSR; }
      set { _highSR = value; }
    }
    public double MaxEpochDuration {
      get { return _epochDuration; }
      set { _epochDuration = value; }
    }
    public SessionConstraints Constraints {
      get { return _sessionConstraints; }
      set { _sessionConstraints = value; }
    }
    public bool RequiredInput {
      get { return _requiredInput; }
      set { _requiredInput = value; }
    }
    public bool UseInput {
      get { return _useInput; }
      set { _useInput = value; }
    }
    public ISignal Signal {
      get { return _signal; }
      set { _signal = value; }
    }
    public string Description {
      get { return _description; }
      set { _description = value; }
    }

    #region IPersistsXML Members

    /// <summary>
    /// NaN sampling rates are left out, so Load keeps them NaN. ManualInputSelection is stored
    /// under "customAssignment" and Constraints as its integer value; Label, MaxEpochDuration,
    /// RequiredInput and Signal are not written.
    /// </summary>
    void IPersistsXML.Save(System.Xml.XmlWriter writer) {
      writer.WriteElementString("name", this.Name);
      writer.WriteElementString("type", this.Type);
      writer.WriteElementString("group", this.Group);
      writer.WriteElementString("description", this.Description);
      writer.WriteElementString("customAssignment", this.ManualInputSelection.ToString());
      writer.WriteElementString("enableSamplingRateFilter", this.EnableSamplingRateFilter.ToString());
      if (!Double.IsNaN(LowSamplingRate))
        writer.WriteElementString("lowSamplingRate", Utilities.DoubleValueToString(LowSamplingRate));
      if (!Double.IsNaN(HighSamplingRate))
        writer.WriteElementString("highSamplingRate", Utilities.DoubleValueToString(HighSamplingRate));
      writer.WriteElementString("sessionConstraints", ((int)this.Constraints).ToString());
      writer.WriteElementString("useInput", this.UseInput.ToString());
    }

    /// <summary>
    /// The "name" element must exist, or reading InnerText of the null lookup throws; every other
    /// element is optional. Boolean.Parse accepts the True/False text bool.ToString writes, and
    /// Name is set through its field because the property has no setter.
    /// </summary>
    void IPersistsXML.Load(System.Xml.XmlNode source) {
      _name = source["name"].InnerText;
      if (source["type"] != null) Type = source["type"].InnerText;
      if (source["group"] != null) Group = source["group"].InnerText;
      if (source["description"] != null) Description = source["description"].InnerText;
      if (source["customAssignment"] != null) ManualInputSelection = Boolean.Parse(source["customAssignment"].InnerText);
      if (source["enableSamplingRateFilter"] != null) EnableSamplingRateFilter = Boolean.Parse(source["enableSamplingRateFilter"].InnerText);
      if (source["lowSamplingRate"] != null) LowSamplingRate = Utilities.DoubleStringToValue(source["lowSamplingRate"].InnerText);
      if (source["highSamplingRate"] != null) HighSamplingRate = Utilities.DoubleStringToValue(source["highSamplingRate"].InnerText);
      if (source["sessionConstraints"] != null) Constraints = (SessionConstraints)Int32.Parse(source["sessionConstraints"].InnerText);
      if (source["useInput"] != null) UseInput = Boolean.Parse(source["useInput"].InnerText);
    }

    /// <summary>
    /// Reports unsaved changes unconditionally.
    /// </summary>
    bool IPersistsXML.IsDirty {
      get { return true; }
    }

    #endregion

  }
  /// <summary>
  /// Nothing enforces From &lt;= To, so Duration can be negative.
  /// </summary>
  [Serializable]
  public struct Interval {
    DateTime _from;
    DateTime _to;
    public Interval(DateTime from, DateTime to) {
      this._from = from;
      this._to = to;
    }
    public DateTime From {
      get { return _from; }
    }
    public DateTime To {
      get { return _to; }
    }
    public TimeSpan Duration {
      get { return _to - _from; }
    }
    /// <summary>
    /// Overlap test with exclusive ends: intervals that only touch, where one's To equals the
    /// other's From, do not cover each other.
    /// </summary>
    public bool Covers(Interval interval) {
      return !((_from >= interval.To) || (_to <= interval.From));
    }
    /// <summary>
    /// Gives the smallest interval spanning both, gap included: 1:00–2:00 and 3:00–4:00 give
    /// 1:00–4:00.
    /// </summary>
    public Interval Union(Interval interval) {
      DateTime first = interval.From;
      DateTime last = interval.To;
      if (_from < interval.From) first = _from;
      if (_to > interval.To) last = _to;
      return new Interval(first, last);
    }
  }
}
