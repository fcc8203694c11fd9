/*
 * Defines a moving-average filter over a single source signal. On session creation it turns the
 * window length in seconds into a sample count, builds an FIR filter of equal weights and wraps it
 * in a MovingAverageSession. The window length is kept in property bags and XML and shown in the
 * label.
 */
using System;
using SP = BraneRix.SignalProcessing;
using System.ComponentModel;
using Detector = BraneRix.DetectorLibrary;
using System.Xml;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Filter;

namespace BraneRix.DataEngine.DerivedSignals {
  public class MovingAverageSignal : DerivedSignal {

    /// <summary>
    /// Window length in seconds, converted to samples for each session in OnCreateSession.
    /// </summary>
    private double _windowSize = 10;
    private bool _isLoaded;

    #region Base class Implementations

    protected override void OnInitialize() {

      // Exactly one source is required; zero sources also throw here.
      if (base.Sources.Length != 1) {
        throw new ArgumentOutOfRangeException(Exceptions.TooManyInputDataSources);
      }

      SetSourceType(SourceType.Filter);

    }

    protected override BraneRix.ComponentModel.ISession OnCreateSession(BraneRix.ComponentModel.ISession session) {

      //Create windowsize as a skew from initial pointer.
      int samples = (int)(Math.Ceiling(_windowSize * session.SamplingRate));
      // Example: 10 s at 256 Hz gives samples = 2560 after rounding up the product, so each of the
      // 2560 entries of a is 1/2560, and b has the same length with all zeros.
      double alpha = 1.0 / samples;
      SP.DoubleVector a = new SP.DoubleVector(samples, alpha);
      SP.DoubleVector b = new SP.DoubleVector(samples, 0);

      IFilter filter = null;
      //Create a FIR filter used for the forward filtering.
      filter = new SP.Filter.FIRFilter(a, b);

      if (filter != null) {
        return new MovingAverageSession(session, filter);
      }

      return null;
    }

    protected override void PopulateProperties(BraneRix.ComponentModel.PropertyBag properties) {
      properties[Schema.WindowSize] = _windowSize;
    }
    protected override void ApplyProperties(BraneRix.ComponentModel.PropertyBag properties) {
      //Read settings
      if (properties.ValueExists(Schema.WindowSize, typeof(double))) {
        _windowSize = (double)properties[Schema.WindowSize];
      }
      // Set whenever properties are applied, even if the bag had no window size.
      _isLoaded = true;
    }
    #endregion

    /// <summary>
    /// Key and ID strings shared by the property bag and GetSignalID; the XML element uses the same
    /// literal "WindowSize".
    /// </summary>
    private static class Schema {
      internal const string WindowSize = "WindowSize";
      internal const string SignalID = "BraneRix.MovingAverageSignal";
    }

    [Browsable(false)]
    public bool IsLoaded {
      get {
        return _isLoaded;
      }
    }

    #region ISignal Modifications
    [Browsable(false)]
    public override string Label {
      get {
        if (base.Sources.Length > 0) {
          // Rebuilt from the source on each read, e.g. "EEG [MA: 10s]"; G2 keeps two significant
          // digits, so 0.333 shows as 0.33.
          return base.Sources[0].Label + String.Format(" [MA: {0:G2}s]", _windowSize);
        }
        else {
          return BraneRix.DataEngine.DerivedSignals.Resources.Strings.NotAvailable;
        }

      }
      // The value goes to the base class, but the getter above never reads it back.
      set {
        base.Label = value;
      }
    }
    #endregion

    [Browsable(false)]
    public double WindowSize {
      get {
        return _windowSize;
      }
      set {
        _windowSize = value;
      }
    }
    protected override void LoadSignalProperties(XmlNode node) {
      base.LoadSignalProperties(node);
      if (node["WindowSize"] != null) {
        _windowSize = ComponentModel.Utilities.DoubleStringToValue(node["WindowSize"].InnerText);
      }
    }
    protected override void SaveSignalProperties(XmlWriter writer) {
      base.SaveSignalProperties(writer);
      writer.WriteElementString("WindowSize", ComponentModel.Utilities.DoubleValueToString(_windowSize));
    }

    public override string GetSignalID() {
      return Schema.SignalID;
    }

  }
}
