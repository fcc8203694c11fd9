/*
 * Event arguments that carry the signal concerned, set once in the constructor.
 */
using System;
using System.Diagnostics;

namespace Lorvitor.ComponentModel
{
  public class SignalEventArgs : EventArgs
  {
    [DebuggerStepThrough]
    public SignalEventArgs( ISignal signal )
    {
      Signal = signal;
    }

    public ISignal Signal
    {
      get;
    }
  }
}
