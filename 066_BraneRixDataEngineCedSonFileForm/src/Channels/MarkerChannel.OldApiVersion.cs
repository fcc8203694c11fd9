/*
 * Reads every marker of one channel in a single library call, starting from time zero. The file
 * handle and channel index given to the constructor are what ReadBlocks passes to SONGetMarkData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;

namespace BraneRix.DataEngine.CedSonFileFormat.Channels
{
    public class MarkerChannel : SonChannel
    {
        public MarkerChannel(short fileHandle, int index, DateTime startTime) : base(fileHandle, index, startTime)
        {
        }

        #region Overrides of SonChannel

        public override Constants.DataKind DataKind
        {
            get { return Constants.DataKind.Marker; }
        }

        #endregion

        internal SONApi.SonMarker[] ReadBlocks()
        {
            // The buffer is fixed at 32767 entries, so a single call can return at most that many
            // markers.
            SONApi.SonMarker[] markerBlocks = new SONApi.SonMarker[32767];
            int readSamples = SONApi.SONGetMarkData(_fileHandle, (ushort)_channelIndex, markerBlocks, 32767, 0, Int32.MaxValue, IntPtr.Zero);
            List<SONApi.SonMarker> dataBlocks = new List<SONApi.SonMarker>();
            // Only the first readSamples slots are checked, and null entries are dropped; a
            // non-positive count gives an empty array.
            for (int i = 0; i < readSamples; i++)
            {
                if (markerBlocks[i] != null)
                    dataBlocks.Add(markerBlocks[i]);
            }
            return dataBlocks.ToArray();
        }
    }

 
}
