/*
 * Marks a marker channel as RealMark kind, inheriting from MarkerChannel how markers are fetched,
 * and passes the handle, index and start time unchanged to the base constructor.
 */
using System;

using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;


namespace BraneRix.DataEngine.CedSonFileFormat.Channels
{
    public class RealMarkChannel : MarkerChannel
    {
        #region Constructors
        
        public RealMarkChannel(short fileHandle, int index, DateTime startTime)
            : base(fileHandle, index, startTime)
        {
        }

        #endregion


        #region Channel Implementation

        public override Constants.DataKind DataKind
        {
            get { return Constants.DataKind.RealMark; }
        }

        #endregion
    }
}
