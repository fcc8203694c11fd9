/*
 * Computes a moving standard deviation over a single source. In Initialize, MovingSDSignal creates
 * one MovingSDSession per source session, sizing each window from the window length in seconds and
 * that session's sampling rate. Each session keeps the current window in a circular array and
 * outputs the standard deviation of the array after adding each new sample. A lock serializes
 * reads, because the array and the last stop index carry over between calls.
 */
using System;
using SP = BraneRix.SignalProcessing;
using System.ComponentModel;
using Detector = BraneRix.DetectorLibrary;
using System.Xml;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals {
  internal class MovingSDSession : DerivedSession {

    private int _sampleCount;
    private SP.CircularArray<double> _samples;
    private object _lockObject = new object();
    /// <summary>
    /// Index just past the previous read's output; a read that starts here continues the window
    /// without reloading it.
    /// </summary>
    private long _lastStopIndex = Int64.MinValue;

    public MovingSDSession(ISession session, int sampleCount)
      : base(session) {
      _sampleCount = sampleCount;
      _samples = new SP.CircularArray<double>(sampleCount);
    }

    public override double[] ReadSamples(long index, long length, ReadOptions options) {
      //Calculate skew to center the sampling window.
      int skew = _sampleCount / 2;

      lock (_lockObject) {
        // Reads skew samples ahead, which is half the window (200 samples give 100), so the window
        // sits around the output index.
        double[] data = base.Session.ReadSamples(index + skew, length, options);

        //Always read the first windows worth of data when we read
        //data that is before our last stop index. This is done to
        //maintain the right outcome when skipping.
        if (_lastStopIndex != index) {
          // A read that does not start at the last stop index, including the first read, refills
          // the window with sampleCount samples starting skew before index; a short read near the
          // start of the source leaves the array unchanged.
          double[] oldData = base.Session.ReadSamples(index - skew, _sampleCount, options);
          if (oldData.Length == _sampleCount) {
            _samples.AddData(oldData);
          }
        }
        // The array is sized by length, so if the source returns fewer samples, the trailing
        // entries stay 0.
        double[] resultData = new double [length];
        for (int i = 0; i < data.Length; i++) {
          _samples.AddData(data[i]);
          resultData[i] = SP.Maths.SD(_samples.SourceArray);
        }
        _lastStopIndex = Math.Max(0, index + resultData.Length);

        return resultData;
      }
    }
  }

  public class MovingSDSignal : DerivedSignal {

    private double _windowSize = 1;
    private bool _isLoaded;

    public override bool Initialize() {

      if (base.Sources.Length != 1) {
        throw new ArgumentOutOfRangeException(Exceptions.TooManyInputDataSources);
      }

      SetSourceType(SourceType.Filter);

      // Example: a 1 s window at 200 Hz gives 200 samples, and each source session gets its own
      // count from its own rate; changes to WindowSize after this loop do not reach the sessions
      // already created.
      foreach (ISession session in base.Sources[0].Sessions.Items) {
        int samples = (int)(Math.Ceiling(_windowSize * session.SamplingRate));
        this.Sessions.Add(new MovingSDSession(session, samples));
      }

      return true;
    }

    protected override void PopulateProperties(BraneRix.ComponentModel.PropertyBag properties) {
      properties[Schema.WindowSize] = _windowSize;
    }
    protected override void ApplyProperties(BraneRix.ComponentModel.PropertyBag properties) {
      if (properties.ValueExists(Schema.WindowSize, typeof(double))) {
        _windowSize = (double)properties[Schema.WindowSize];
      }
      _isLoaded = true;
    }

    private static class Schema {
      internal const string WindowSize = "WindowSize";
      internal const string SignalID = "BraneRix.MovingSDSignal";
    }

    [Browsable(false)]
    public bool IsLoaded {
      get {
        return _isLoaded;
      }
    }

    [Browsable(false)]
    public override string Label {
      get {
        if (base.Sources.Length > 0) {
          // Example label: "EEG [MSD: 1s]".
          return base.Sources[0].Label + String.Format(" [MSD: {0:G2}s]", _windowSize);
        }
        else {
          return BraneRix.DataEngine.DerivedSignals.Resources.Strings.NotAvailable;
        }
      }
      // The value is stored in the base class, while the getter above rebuilds the label from the
      // source.
      set {
        base.Label = value;
      }
    }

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
