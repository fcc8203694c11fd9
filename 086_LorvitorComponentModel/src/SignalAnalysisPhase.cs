/*
 * An analysis phase whose progress and completion come straight from its Streams.
 * ConnectSessionEvents attaches the overridable start and end handlers to each stream, and Dispose
 * detaches them. Each call to ConnectSessionEvents adds one more subscription per stream.
 */
using System;

namespace Lorvitor.ComponentModel
{
  public abstract class SignalAnalysisPhase : AnalysisPhase, IDisposable
  {
    public override double Progress => Streams.Progress;
    public override bool IsDone => Streams.IsAtEnd;

    protected virtual void StartSession( object sender, StreamEventArgs args )
    {
    }

    protected virtual void EndSession(object sender, StreamEventArgs args)
    {
    }

    protected void ConnectSessionEvents()
    {
      for ( int i = 0; i < Streams.Count; i++ )
      {
        Streams[i].EndSession += EndSession;
        Streams[i].StartSession += StartSession;
      }
    }

    public void Dispose()
    {
      for ( int i = 0; i < Streams.Count; i++ )
      {
        Streams[i].EndSession -= EndSession;
        Streams[i].StartSession -= StartSession;
      }      
    }
  }
}
