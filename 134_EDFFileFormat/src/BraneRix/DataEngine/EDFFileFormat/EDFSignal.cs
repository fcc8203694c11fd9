/*
 * A Signal whose sessions are EDFSessions, one for each file it was found in. Disposing it
 * disposes every session, which closes their file readers.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public class EDFSignal : Signal, IDisposable
    {
        internal EDFSignal(ChannelTemplate template) : base(template)
        {
        }

        public void AddFileEntry(EDFSessionReader reader, EDFHeader header, EDFSignalInfo info, int index)
        {
            // Called once for the first file, and later files reach the signal through
            // MergeSignals.
            Sessions.Add(new EDFSession(header, info, reader, index));
        }
        
        void IDisposable.Dispose()
        {
            foreach (ISession session in Sessions.Items)
            {
                ((IDisposable)session).Dispose();
            }
        }

    }
}
