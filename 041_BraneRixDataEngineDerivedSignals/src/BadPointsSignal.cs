/*
 * Configures the bad-points derived signal. A single Relative flag chooses between a count and a
 * percentage, drives the Units text, is kept in property bags and XML, and is passed to each
 * BadPointsSession when a session is created.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;
using BraneRix.DataEngine.DerivedSignals.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals;

namespace BraneRix.DataEngine.DerivedSignals {
  public class BadPointsSignal : DerivedEpochSignal {

    private bool _relative;

    public override bool Initialize() {
      ValidateInputSource();     
      CreateSignalType("BadPoints");
      CreateLabel(Strings.BadPointsLabel);

      ((ChannelTemplate)Info).Name = "Bad Points - Derived Signal";
      SetSourceType(SourceType.DecompositionFilter);

      // Units depends on Relative, so the flag must be set before Initialize for the stored unit
      // to match the session output.
      Info.Unit = Units;
      return base.Initialize();
    }

    [DefaultValue(false)]
    [Category("General")]
    [Description("Specifies if the number of sample points should be represented as a number or as a ratio of possible total number of data points.")]
    [Browsable(false)]
    public bool Relative {
      get {
        return _relative;
      }
      set {
        _relative = value;
      }
    }
    /// <summary>
    /// "#" for a plain count; the localized percentage string when Relative is set.
    /// </summary>
    public string Units {
      get {
        string retVal = "#";
        if (_relative) {
          retVal = Strings.Percentage;
        }
        return retVal;
      }
    }

    protected override ISession InitializeSession(ISession session) {
      // The flag is copied at creation, so changing Relative later does not affect existing
      // sessions.
      return new BadPointsSession(session, base.EpochDuration, _relative, HasInvalidSamples);
    }
    public override string GetSignalID() {
      return "BraneRix.BadPointsSignal";
    }

    protected override void ApplyProperties(PropertyBag properties) {
      base.ApplyProperties(properties);
      if(properties.ValueExists("Relative", typeof(bool))) {
        _relative = (bool)properties["Relative"];
      }
    }

    protected override void PopulateProperties(PropertyBag properties) {
      base.PopulateProperties(properties);
      properties["Relative"] = _relative;
    }

    protected override void LoadSignalProperties(XmlNode node) {
      base.LoadSignalProperties(node);
      if (node["Relative"] != null) {
        // The value is written with bool.ToString, so the element holds "True" or "False", which
        // Convert.ToBoolean reads back; a missing element keeps the current value.
        _relative = Convert.ToBoolean(node["Relative"].InnerText);
      }
    }

    protected override void SaveSignalProperties(System.Xml.XmlWriter writer) {
      base.SaveSignalProperties(writer);
      writer.WriteElementString("Relative", _relative.ToString());
    }
  }
}
