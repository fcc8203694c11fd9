using System;
using SP = BraneRix.SignalProcessing;
using Detector = BraneRix.DetectorLibrary;
using System.Diagnostics;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Filter;

namespace BraneRix.DataEngine.DerivedSignals {
  /// <summary>
  /// Centred moving average computed with a FIR filter whose delay line is re-primed on jumps.
  /// </summary>
  internal class MovingAverageSession : DerivedSession {

    private SP.Filter.IFilter _filter;
    private object _lockObject = new object();
    private long _lastStopIndex = Int64.MinValue;

    public MovingAverageSession(ISession session, SP.Filter.IFilter filter)
      : base(session) {
      _filter = filter;
    }

    public override double[] ReadSamples(long index, long length, ReadOptions options) {

      lock (_lockObject) {

        //Read forward by delay size to get the averaged value.
        double[] data = base.Session.ReadSamples(index + _filter.Delay, length, options);

        //Always read the first windows worth of data when we read
        //data that is before our last stop index. This is done to
        //maintain the right outcome when skipping.
        if (_lastStopIndex != index) {
          double[] oldData = base.Session.ReadSamples(index - _filter.Delay, _filter.Size, options);
          if (oldData.Length == _filter.Size) {
            _filter.DelayLine = oldData;
          }
        }

        double[] results = (double[])_filter.Process(data);
        _lastStopIndex = Math.Max(0, index + results.Length);

        return results;
      }
    }
  }
}
