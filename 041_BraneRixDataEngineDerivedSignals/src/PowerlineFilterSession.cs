/*
 * Runs a notch filter over a session's samples in blocks of 1000, keeping filter state between
 * reads that continue where the previous one stopped. A read at any other index re-primes the
 * filter on the SamplingRate samples before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Filter.Designer;

namespace BraneRix.DataEngine.DerivedSignals
{
  public class PowerlineFilterSession : DerivedSession
  {
    #region Fields

    private readonly BraneRix.SignalProcessing.Filter.IFilter _filter;
    private readonly object _lockObject = new object();
    private long _lastStopIndex = long.MinValue;

    #endregion

    #region Construction

    public PowerlineFilterSession(ISession session, BraneRix.SignalProcessing.Filter.IFilter filter)
      : base(session)
    {
      _filter = filter;
    }

    #endregion

    #region ISignalDataSource Members

    public override double[] ReadSamples(long index, long length, ReadOptions options)
    {
      lock (_lockObject)
      {
        //initialize filterbuffer
        if (_lastStopIndex != index)
        {
          var readSize = (int)SamplingRate;
          var preData = Session.ReadSamples(index - readSize, readSize, options);

          var delayLine = new [] { 0.0, 0.0};
          _filter.DelayLine = delayLine;
          _filter.Reset();

          //To Initialize The filter to a steady state.
          _filter.Process(preData);
        }

        var result = new List<double>((int)length);
        //read block and filter.
        const int blockSize = 1000;
        // Reading stops at the first empty block, so the result can be shorter than length, and
        // _lastStopIndex is based on the count actually returned.
        for (var i = index; i < index + length; i += blockSize)
        {
          var step = Math.Min(blockSize, index + length - i);
          var data = Session.ReadSamples(i, step, options);
          //no more data
          if (data.Length <= 0)
            break;

          var filteredSignal = _filter.Process(data);
          result.AddRange(filteredSignal);
        }

        _lastStopIndex = Math.Max(0, index + result.Count);
        return result.ToArray();
      }
    }

    #endregion
  }
}
