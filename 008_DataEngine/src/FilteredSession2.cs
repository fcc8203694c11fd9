using System;
using BraneRix.SignalProcessing.Filter;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;

/// <summary>
/// An experimental add-on to allow filtering data from sessions which require it
/// to avoid doing additional analysis on the filtered data.  This is useful when
/// you want to use filtered data only if a particular task completes.  A good example
/// is with the A/B/C movement artifact removal algorithm.  In this circumstance,
/// the filter itself completes a pass or some realtime status check to determine
/// the true detrace-ability of a signal.
/// </summary>
internal sealed class FilteredSession2 : ISession, IWritableSession
{
    private IFilter filter;
    private ISession input;
    private IWritableSession writableInput;
    private object sourceLockObject = new object();
    private long lastIndex = Int64.MinValue;

    /// <summary>
    /// Creates a new signal source by encapsulating an input source
    /// and connecting it to a signal filter instance.
    /// </summary>
    /// <param name="input">The source of the data to read</param>
    /// <param name="filter">The filter to invoke on read</param>
    public FilteredSession2(ISession input, IFilter filter)
    {
        this.filter = filter;
        this.input = input;

        // Null when the input is not writable; the IWritableSession members other than CanWrite
        // and Close then call through a null reference.
        this.writableInput = input as IWritableSession;
    }


    #region ISession Members

    public long NumberOfSamples
    {
        get { return input.NumberOfSamples; }
    }

    /// <summary>
    /// Reads are serialised so that the filter state and lastIndex change together.
    /// </summary>
    public double[] ReadSamples(long start, long numSamples, ReadOptions options)
    {
        lock (sourceLockObject) //we are simulating synchronization
        {
            double[] srcData = input.ReadSamples(start, numSamples, options);

            // A read that does not continue where the last one ended needs the filter brought back
            // into a matching state first.
            if (this.lastIndex != start)
            {
                //fake sequential read access to get the filter into the proper state
                double[] srcData2 = start > 0 ? input.ReadSamples(Math.Max(start - 200, 0), Math.Min(start, 200), options) : new double[0];

                // The delay line is seeded with the first two requested samples, or zeros when
                // fewer than two came back.
                double[] dat = new double[2];
                dat[0] = 0;
                dat[1] = 0;

                if (srcData.Length > 1)
                {
                    dat[0] = srcData[0];
                    dat[1] = srcData[1];
                }

                this.filter.DelayLine = dat;
                this.filter.Reset();
                this.filter.Process(srcData2);
            }

            double[] newData = this.filter.Process(srcData);
            // Records where the next contiguous read would begin; for example, start 1000 with 500
            // filtered samples gives 1500.
            this.lastIndex = (long)Math.Max(0, start + newData.Length);
            return newData;
        }
    }

    public bool IsOnline
    {
        get { return input.IsOnline; }
    }

    public double SamplingRate
    {
        get { return input.SamplingRate; }
    }

    public DateTime StartTime
    {
        get { return input.StartTime; }
    }

    public DateTime StopTime
    {
        get { return input.StopTime; }
    }

    public TimeSpan Duration
    {
        get 
        {
            TimeSpan time = this.StopTime - this.StartTime;

            // Clamped so that a stop time before the start time gives zero, not a negative span.
            if (time < TimeSpan.Zero)
                time = TimeSpan.Zero;

            return time;
        }
    }

    public TimeSpan TimeOffset
    {
        get
        {
            return input.TimeOffset;
        }
        set
        {
            input.TimeOffset = value;
        }
    }
    #endregion

    #region ISessionDateMap Members

    public long DateToIndex(DateTime date)
    {
        return input.DateToIndex(date);
    }

    public DateTime IndexToDate(long i)
    {
        return input.IndexToDate(i);
    }

    #endregion

    #region IWritableSession Members

    public bool Write(byte[] data)
    {
        return writableInput.Write(data);
    }

    public bool Write(byte[] data, DateTime timestamp)
    {
        return writableInput.Write(data, timestamp);
    }

    public bool Write(byte[] data, int bitResolution)
    {
        return writableInput.Write(data, bitResolution);
    }

    public bool Write(byte[] data, int bitResolution, int writeStride)
    {
        return writableInput.Write(data, bitResolution, writeStride);
    }

    public void Close()
    {
        if (writableInput != null)
            writableInput.Close();
    }

    public bool CanWrite
    {
        get { return writableInput != null && writableInput.CanWrite; }
    }

    public bool Write(double[] values)
    {
        return writableInput.Write(values);
    }

    public void SetStartTime(DateTime date)
    {
        writableInput.SetStartTime(date);
    }

    public void UpdateSessionHeader()
    {
        writableInput.UpdateSessionHeader();
    }
    #endregion

} //END CLASS
