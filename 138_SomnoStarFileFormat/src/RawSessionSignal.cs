/*
 * Signal bound to one session of a raw recording, either a session passed in or one built from a
 * reader. It also remembers that session's index.
 */
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SomnoStarFileFormat;
using System;

internal sealed class RawSessionSignal : Signal, IDisposable
{
    public RawSessionSignal(ChannelTemplate channelTemplate, int index, SomnoStarSession session) : base(channelTemplate)
    {
        Sessions.Add(session);
        SessionIndex(index);
    }

    public RawSessionSignal(ChannelTemplate channelTemplate, SomnoStarRawFileReader reader, int index, DateTime start) : base(channelTemplate)
    {
        // With a null reader no session is added, but the index is still stored.
        if (reader != null)
            Sessions.Add(new SomnoStarSession(channelTemplate, index, reader, start));
        SessionIndex(index);
    }

    public void Dispose()
    {
        DisposeSessions();
    }

    private int index;
    public int SessionIndex() { return index; }
    private void SessionIndex(int value) { index = value; }
}
