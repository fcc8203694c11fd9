using System;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;

namespace BraneRix.DataEngine.DerivedSignals
{
  /// <summary>
  /// Session that runs an FIR filter over the source, reading ahead by the filter delay so the
  /// output lines up with the input index.
  /// </summary>
  internal class FIRFilterSession : DerivedSession
  {
    #region Fields

    private readonly IFilter _filter;
    private readonly object _lockObject = new object();
    private long _lastStopIndex = long.MinValue;

    #endregion

    #region Construction

    public FIRFilterSession(ISession session, IFilter filter)
      : base(session)
    {
      _filter = filter;
    }

    #endregion

    #region ISignalDataSource Members

    public override double[] ReadSamples(long index, long length, ReadOptions options)
    {
      // The filter keeps state in its delay line, so concurrent reads are serialized.
      lock(_lockObject)
      {
        // A negative start is clipped to zero and the length shortened to match; for example index
        // -5, length 20 becomes index 0, length 15.
        if (index < 0)
        {
          length += index;
          index = 0;
        }

        if (length <= 0)
          return new double[0];

        int delay = _filter.Delay;

        // The read is shifted by the filter delay to compensate the group delay of the FIR.
        double[] data = Session.ReadSamples(index + delay, length, options);

        //If the Input index is not completely continues with the previous read result (which is the case in ScrollingWindow Mode)
        //We have to read out a chunk of data equal to the Size of the FIR filter.
        if (_lastStopIndex != index)
        {
          // Start of the history window of Size samples that feeds the delay line.
          int newIndex = (int)index - delay;
          double[] filterData;


          //If the filter Index is negative (this is very likely), we read out extra bytes from the 
          //Origin of the Session, because those are padded with zero bytes.
          if (newIndex < 0)
          {
            filterData = new double[_filter.Size];

            // Before the origin the history is filled by mirroring the first samples, so the
            // filter starts without a step at zero.
            double[] preData = Session.ReadSamples(0, -newIndex, options);
            for (int i = 0; i < preData.Length; i++)
              filterData[i] = preData[preData.Length - i - 1];

            // The remaining Size + newIndex slots are taken from the start of the signal,
            // following the mirrored part.
            double[] postData = Session.ReadSamples(0, _filter.Size + newIndex, options);
            for (int i = 0; i < postData.Length; i++)
              filterData[i - newIndex] = postData[i];
          }
          else
            filterData = Session.ReadSamples(Math.Max(index - delay, 0), _filter.Size, options);

          // The delay line is replaced only when a full window was read; a short read near the end
          // leaves the old state.
          if (filterData.Length == _filter.Size)
            _filter.DelayLine = filterData;
        }

        double[] result = _filter.Process(data);
        // Remembered so that the next contiguous read can skip rebuilding the history.
        _lastStopIndex = Math.Max(0, index + result.Length);
        return result;
      }
    }

    #endregion
  }
}
