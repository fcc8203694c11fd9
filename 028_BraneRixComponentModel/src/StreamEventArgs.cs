using System;

namespace BraneRix.ComponentModel
{
  /// <summary>
  /// Event data tying a stream to a signal type, a position in it and the time at that position.
  /// </summary>
  public class StreamEventArgs : EventArgs
  {
    /// <summary>
    /// Initialize stream with enclosing parameters (signalType, position and time)
    /// </summary>
    public StreamEventArgs(long position, DateTime time, SignalType signalType, IStream stream)
    {
      _time = time;
      _signalType = signalType;
      _position = position;
      _stream = stream;
    }

    private DateTime _time;
    private SignalType _signalType;
    private long _position;
    private IStream _stream;

    /// <summary>
    /// Get an SignalType value
    /// Third input to StreamEventArgs constructor
    /// </summary>
    public SignalType SignalType
    {
      get { return _signalType; }
    }

    /// <summary>
    /// Get DateTime at specified position
    /// Second input to StreamEventArgs constructor
    /// </summary>
    public DateTime Time
    {
      get { return _time; }
    }

    /// <summary>
    /// Get index to calculate DateTime object
    /// First input to StreamEventArgs constructor
    /// </summary>
    public long Position
    {
      get { return _position; }
    }

    /// <summary>
    /// Get the stream
    /// Last input to StreamEventArgs constructor
    /// </summary>
    public IStream Stream
    {
      get { return _stream; }
    }
  }
}
