/*
 * Carries the stream, the position, the time and the signal type for an event; all four are set
 * once in the constructor and exposed only through getters.
 */
using System;

namespace Lorvitor.ComponentModel {
  public class StreamEventArgs : EventArgs {
    private DateTime _time;
    private SignalType _signalType;
    private long _position;
    private IStream _stream;

    public StreamEventArgs(long position, DateTime time, SignalType signalType, IStream stream) {
      _time       = time;
      _signalType = signalType;
      _position   = position;
      _stream     = stream;
    }

    public SignalType SignalType {
      get { return _signalType; }
    }

    public DateTime Time {
      get { return _time; }
    }

    public long Position {
      get { return _position; }
    }

    public IStream Stream {
      get { return _stream; }
    }
  }
}
