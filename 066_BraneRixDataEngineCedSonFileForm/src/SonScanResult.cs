/*
 * Represents one folder of SON files as a recording for the host framework. The constructor stores
 * the file list and, if no recording ID is set, builds one from the recording name and the total
 * file size. OnLoadSignals opens each file and sorts waveform channels by title and start time. It
 * gathers all markers into one collection, then builds a SonSignal per title. OnLoadMarkers hands
 * those markers to the scorings, so it finds nothing unless OnLoadSignals ran first.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Lorvitor.ComponentModel;
using BraneRix.DataEngine.CedSonFileFormat.Channels;
using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;
using Lorvitor.ScoringEngine;


namespace BraneRix.DataEngine.CedSonFileFormat
{
    public class SonScanResult : ScanResult
    {
        
        #region Member Variables

        /// <summary>
        /// The outer key is the channel title, so channels with the same title in different files
        /// form one signal. The inner key is the start time, which keeps each signal's channels in
        /// time order and allows at most one channel per start time.
        /// </summary>
        private readonly SortedList<string, SortedList<DateTime, WaveformChannel>> _waveformChannels;
        /// <summary>
        /// Stays null until a marker channel with at least one marker is seen; from then on it
        /// collects the markers of every later marker channel.
        /// </summary>
        private KeyToMarkers _markerChannel;

        #endregion


        #region Constructors

        public SonScanResult(string[] fileNames, string path)
            : base(new RecordingStorage(path, StringResolver.GetString(1549765089)))
        {
            //locals
            this.AddFiles(fileNames);
            this._waveformChannels = new SortedList<string, SortedList<DateTime, WaveformChannel>>();

            //ensure recording ID, and Folder exist
            this.EnsureRecIDExists();
        }
        
        private void EnsureRecIDExists()
        {   
            // An ID is built only when none is set. Files whose size cannot be read are skipped
            // and add nothing to the total.
            if (string.IsNullOrEmpty(this._recordingInfo.RecID))
            {   long  fileSize = 0;
                foreach (string file in this.Files)
                {
                    try {
                        FileInfo fi = new FileInfo(file);
                        fileSize += fi.Length;
                    } catch{
                    }
                }
                // Combines resolved strings, the storage's recording name and the summed byte
                // count, formatted with a resolved format string, then marks the info as loaded.
                this._recordingInfo.RecID = StringResolver.GetString(1549765105) + this.Info.Storage.RecordingName + StringResolver.GetString(1549764868) + fileSize.ToString(StringResolver.GetString(1549764892));
                this._isInfoLoaded = true;
            }
        }

        #endregion
        
        #region Overridables

        public override bool IsFolderBased {
            get { return true; }
        }

        protected override string Type {
            get { return StringResolver.GetString(1549765103); }
        }

        protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
        {
            // A null or empty list opens nothing, but AddSignals still runs over whatever channels
            // were collected.
            if (this.Files != null && this.Files.Length > 0){
                foreach (string file in this.Files){
                    SonFile sonFile = new SonFile(file);
                    sonFile.Open();
                    EnsureChannelAdded(sonFile);
                }
            }
            AddSignals(signals);
        }

        protected override System.Threading.Tasks.Task OnLoadMarkers(TemporaryScorings scorings, ISignals signals, System.Threading.CancellationToken cancellationToken)
        {
            // With no collected markers there is nothing to load, and a completed task is
            // returned.
            if (this._markerChannel == null) return System.Threading.Tasks.Task.CompletedTask;

            ScoringLoadResults output = new ScoringLoadResults();
            output.Add(this._markerChannel.Key, this._markerChannel.Markers);
            scorings.Source.Load(output);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        private void EnsureChannelAdded(SonFile sonFile)
        {
            foreach (SonChannel ch in sonFile.Channels)
            {
                if (ch is WaveformChannel){
                    //add to waveform collection
                    if (!this._waveformChannels.ContainsKey(ch.Title)) {
                        this._waveformChannels.Add(ch.Title, new SortedList<DateTime, WaveformChannel>());
                    }
                    // A later channel with the same title and start time is ignored; the first one
                    // kept wins.
                    if (!this._waveformChannels[ch.Title].ContainsKey(ch.StartTime)){
                        this._waveformChannels[ch.Title].Add(ch.StartTime, ch as WaveformChannel);
                    }
                    
                }

                else if (ch is MarkerChannel){
                    //add to marker collection
                    SONApi.SonMarker[] markers = ((MarkerChannel)ch).GetMarkers();

                    // Marker channels with no markers, seen before the collection exists, are
                    // skipped without creating it.
                    if (this._markerChannel == null && markers.Length > 0){
                        ScoringKey key = new ScoringKey(string.Empty, StringResolver.GetString(1549765103), ScoringType.Imported);
                        this._markerChannel = new KeyToMarkers(key);
                    }

                    if (this._markerChannel != null){
                        foreach (SONApi.SonMarker m in markers)
                        {
                            //time
                            DateTime startTime = ch.StartTime.AddSeconds(m.Mark / sonFile.BaseSamplingRate);
                            // Marker time is ticks divided by ticks per second: a mark of 250000
                            // at 100000 per second lands 2.5 s after the channel start. Every
                            // marker is given a one-second period and is typed by the channel
                            // title.
                            DateTime stopTime = startTime.AddSeconds(1);

                            //add
                            this._markerChannel.Markers.Add(new Marker(new Period(startTime, stopTime), new MarkerType(ch.Title, string.Empty)));
                        }
                    }
                }
            }
        }
        
        private void AddSignals(ISignals signals)
        {
            foreach (KeyValuePair<string, SortedList<DateTime, WaveformChannel>> waveform in this._waveformChannels) 
            {
                if (waveform.Value.Count > 0) 
                {
                    // The range uses the earliest channel's offset and scale across the short
                    // range: offset 0 and scale 0.001 give -32.767 to 32.767. The unit and channel
                    // index also come from that channel.
                    double minValue = (double)waveform.Value.Values[0].Offset - (short.MaxValue) * (double)waveform.Value.Values[0].Scale;
                    double maxValue = (double)waveform.Value.Values[0].Offset + (short.MaxValue) * (double)waveform.Value.Values[0].Scale;
                    SonSignal signal = new SonSignal(waveform.Key, waveform.Value.Values[0].Unit, minValue, maxValue, waveform.Value.Values[0].ChannelIndex);
                    // Channels arrive in ascending start time, which AddWaveform relies on to
                    // group adjacent ones into sessions.
                    foreach (KeyValuePair<DateTime, WaveformChannel> channel in waveform.Value) {
                        signal.AddWaveform(channel.Value);
                    }
                    if (signal.Sessions.Count > 0) {
                        signals.Add(signal);
                    }
                }
            }
        }

        #endregion
        

        #region Implementation

        public override bool IsNativeFormat {
            get { return false; }
        }

        public override Version Version {
            get { return new Version(2, 0, 0); }
        }

        #endregion
    }
}
