/*
 * Fetches the markers of one channel, sizing the buffer from the channel's last time, and trims
 * the array to the count the library reports.
 */
using System;

using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;
using Lorvitor.ComponentModel;


namespace BraneRix.DataEngine.CedSonFileFormat.Channels
{
    public class MarkerChannel : SonChannel
    {

        #region Constructors

        public MarkerChannel(short fileHandle, int index, DateTime startTime)
            : base(fileHandle, index, startTime)
        {
        }

        #endregion


        #region Implementation

        public override Constants.DataKind DataKind {
            get { return Constants.DataKind.Marker; }
        }

        public SONApi.SonMarker[] GetMarkers()
        {
            int max = SONApi.SONChanMaxTime(this._fileHandle, (ushort)this._channelIndex);
            // A channel whose last time is 250 still gets 1000 slots, and the read then covers
            // times 0 to 1000.
            max = Math.Max(1000, max); //ensure buffer size is adequate.
            SONApi.SonMarker[] markers = new SONApi.SonMarker[max];
            int markersRead = SONApi.SONGetMarkData(this._fileHandle, (ushort)this._channelIndex, markers, markers.Length, 0, max, IntPtr.Zero);
            // A negative markersRead makes Array.Resize throw.
            Array.Resize(ref markers, markersRead);
            return markers;
        }

        #endregion

    }
}
