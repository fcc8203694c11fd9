/*
 * Exposes one exported channel as a signal with a single WatermarkSession over the given stream.
 * Disposing the signal disposes its sessions, which closes their readers.
 */
using System;
using System.IO;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.WatermarkFileFormat
{
    public class WatermarkSignal : Signal, IDisposable
    {
        internal WatermarkSignal(FileStream fileStream, ChannelTemplateBuilder stream)
            : base(stream.BuildTemplate())
        {
            Sessions.Add(new WatermarkSession(fileStream, stream));
        }

        public override string Name
        {
            get { return "Watermark Signal"; }
        }

        void IDisposable.Dispose()
        {
            // dispose the sessions
            foreach (ISession session in Sessions.Items)
            {
                ((IDisposable)session).Dispose();
            }
        }
    }
}
