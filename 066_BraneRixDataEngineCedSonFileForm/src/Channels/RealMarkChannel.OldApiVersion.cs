/*
 * Marks this MarkerChannel subclass with the RealMark data kind and keeps its inherited marker
 * reading unchanged.
 */
using System;
using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;

namespace BraneRix.DataEngine.CedSonFileFormat.Channels
{
     public sealed class RealMarkChannel : MarkerChannel
    {
         public RealMarkChannel(short fileHandle, int index, DateTime startTime) : base(fileHandle, index, startTime){}

        #region Overrides of MarkerChannel

        public override Constants.DataKind DataKind
        {
            get { return Constants.DataKind.RealMark; }
        }

        #endregion
    }
}
