/*
 * Builds an audio signal from a file. It opens a file reader, loads the audio header from it and
 * writes the header's sampling rate, hash, version and properties into the channel template, along
 * with a fixed label, audio type, empty unit, zero offset and unit scale. The same reader is then
 * wrapped in one session reader, which backs a single session. UpdateStartTime swaps that session
 * for a new one over the same reader and header. Dispose disposes every session in the collection.
 */
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine;
using static BraneRix.DataEngine.FileFormat.LorvitorAudioLoader;

namespace Lorvitor.PriraRa.Audio
{
    public class LorvitorAudioSignal : Signal, IDisposable
    {
        /// <summary>
        /// Reader for the sample data of this signal.
        /// </summary>
        private readonly LorvitorAudioSessionReader _reader;

        private readonly LorvitorAudioHeader _header;

        /// <summary>
        /// Initializes a new instance of the LorvitorAudioSignal class
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="channel"></param>
        public LorvitorAudioSignal(string filePath, ChannelTemplate channel)
            : base(channel)
        {

            var reader = FileReader.GetFileReader(filePath,false);
            // The header is read first from the raw reader, and that same reader is later handed
            // to the session reader, so the header load must happen before the session reader is
            // built.
            _header = BraneRix.DataEngine.FileFormat.LorvitorAudioLoader.LoadHeader(reader);

            channel.SamplingRate = (double)_header.SamplingRate;
            channel.CustomProperties.Add(_header.Properties);
            channel.HASH = _header.Hash;
            channel.Label = Strings.Label_Audio;
            channel.Offset = 0;
            channel.Scale = 1;
            channel.SamplingRate = (double)_header.SamplingRate;
            channel.Type = SignalTypes.Audio;
            channel.Unit = string.Empty;

            channel.Name = AES.LORVITOR;
            // The hash and version are also copied into custom properties, so they sit next to the
            // HASH field under their own tags.
            channel.CustomProperties[AES.CustomTags.ORIGINAL_HASH] = _header.Hash;
            channel.CustomProperties[AES.CustomTags.FORMAT_VERSION] = _header.Version;
            channel.CustomProperties[AES.CustomTags.SNORECORD] = true;

            // One session reader is made here and shared by the first session and by any session
            // created later in UpdateStartTime.
            _reader = new LorvitorAudioSessionReader(reader, _header);
            this.Sessions.Add(new LorvitorAudioSession(_header, _reader));
        }

        /// <summary>
        /// Updates the start time values in the Sessions property
        /// </summary>
        /// <param name="newTime"></param>
        public void UpdateStartTime(DateTime newTime)
        {
            // Finds the session that starts at the signal's current start time and removes it
            // before a fresh session over the same reader is added with the new time.
            Sessions.Remove(Sessions.FromTime(this.StartTime));
            var session = new LorvitorAudioSession(_header, _reader);
            session.SetStartTime(newTime);
            Sessions.Add(session);
        }

        void IDisposable.Dispose()
        {
            // Each session is cast to IDisposable, so any item in Sessions that does not implement
            // it makes the cast throw InvalidCastException.
            foreach (ISession ses in this.Sessions.Items)
                ((IDisposable)ses).Dispose();
        }
    }
}
