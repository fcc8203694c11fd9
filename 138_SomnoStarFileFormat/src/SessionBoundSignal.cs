/*
 * Signal wrapping one existing raw signal session; disposing it releases its sessions through
 * DisposeSessions.
 */
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using System;

internal sealed class SessionBoundSignal : Signal, IDisposable
{
    public SessionBoundSignal(ChannelTemplate channelTemplate, RawSignalSession session) : base(channelTemplate)
    {
        Sessions.Add(session);
    }

    public void Dispose()
    {
        DisposeSessions();
    }
}
