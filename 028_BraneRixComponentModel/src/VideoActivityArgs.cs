/*
 * Event data pairing an activity level with a timestamp. Both are set once through private setters
 * in the constructor, so receivers get a read-only snapshot.
 */
namespace BraneRix.ComponentModel
{
    using System;

    public class VideoActivityArgs : EventArgs
    {
        // Fields
        private double _activity;
        private DateTime _timeStamp;

        // Methods
        public VideoActivityArgs(double activity, DateTime timestamp)
        {
            this.Activity = activity;
            this.TimeStamp = timestamp;
        }


		// Properties
		public double Activity
		{
			get { return this._activity; }
			private set { this._activity = value; }
		}

        public DateTime TimeStamp
		{
			get { return this._timeStamp; }
			private set { this._timeStamp = value; }
		}
	}
}
