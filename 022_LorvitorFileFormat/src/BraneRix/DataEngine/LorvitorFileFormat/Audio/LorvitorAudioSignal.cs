/*
 * Opens an audio file, reads its header from the stream and presents the contents as one signal
 * channel. The constructor fills the caller's channel template from the header. It then hands the
 * same open reader and header to a session reader and to a single session, so the file stays open
 * for the signal's lifetime and is shared by every session built from it. Disposing the signal
 * disposes each session in turn.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using System.IO;

namespace BraneRix.DataEngine.LorvitorFileFormat.Audio
{
    /// <summary>
    /// The Audio class represents a single audio signal channel.
    /// </summary>
    public class LorvitorAudioSignal : Signal, IDisposable
    {
        private LorvitorAudioSessionReader _reader;
        private FileFormat.LorvitorAudioLoader.LorvitorAudioHeader _header;
        private BinaryReader _fs;
        private string _path;

        
        internal LorvitorAudioSignal(string path, ChannelTemplate template)
            : base(template)
        {
            _path = path;
            _fs = SignalUtility.GetFileReader(path);
            
            // parse header
            _header = FileFormat.LorvitorAudioLoader.LoadHeader(_fs);

            // The template is updated in place, so the caller's template object carries these
            // header values after construction.
            template.SamplingRate = _header.SamplingRate;
            
            template.CustomProperties.Add(_header.Properties);
            template.HASH = _header.Hash;

            template.Label = SignalLabels.LocalizedMessage1();
            template.Offset = 0;
            template.Scale = 1;
            template.SamplingRate = _header.SamplingRate;
            template.Type = SignalTypes.Audio;
            template.Unit = "";

            // add custom properties
            template.CustomProperties["DataEngine.System.CustomProperties.File.HashKey"] = _header.Hash;
            template.CustomProperties["DataEngine.System.CustomProperties.File.VersionKey"] = _header.Version;
            template.CustomProperties["DataEngine.System.CustomProperties.File.IsDynamicKey"] = true;

            _reader = new LorvitorAudioSessionReader(_fs, _header);

            Sessions.Add(new LorvitorAudioSession(_header, _reader));
        }

        /// <summary>
        /// Replaces the session that starts at the signal's StartTime with a fresh one built over
        /// the same header and reader, so the reader is shared rather than reopened.
        /// </summary>
        internal void RefreshSession(DateTime start)
        {
            Sessions.Remove(Sessions.FromTime(this.StartTime));
            Sessions.Add(new LorvitorAudioSession(_header, _reader));
        }

        public override string Name
        {
            get { return "DataEngine.System.SignalProperties.File.LorvitorChannelName"; }
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            // Each session is cast to IDisposable, so every item in the collection must implement
            // it; the sessions this class adds do.
            foreach(var item in this.Sessions.Items)
            {
                ((IDisposable)item).Dispose();
            }
        }

        #endregion

        #region Varaudios

        public void WriteSamples(double[] samples)
        {
            throw new NotImplementedException();
        }

        public void WriteData(byte[] data)
        {
            throw new NotImplementedException();
        }

        public bool IsWritable
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public ISession CreateSession(DateTime startTime, int samplingrate)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
