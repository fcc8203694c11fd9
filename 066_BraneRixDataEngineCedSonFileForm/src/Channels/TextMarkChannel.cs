/*
 * Models a text-marker channel of an opened SON file: it reports its kind as TextMark and passes
 * the file handle, channel index and file start time to the marker base class.
 */
using System;

using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;


namespace BraneRix.DataEngine.CedSonFileFormat.Channels
{
    public sealed class TextMarkChannel : MarkerChannel
    {

        #region Constructors

        public TextMarkChannel(short fileHandle, int index, DateTime startTime)
            : base(fileHandle, index, startTime)
        {
        }

        #endregion


        #region Channel Implementation

        public override Constants.DataKind DataKind {
            get { return Constants.DataKind.TextMark; }
        }

        #endregion
    }
}
