using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Contains event data for analysis related events.
	/// </summary>
	public class AnalysisLogEventArgs : System.EventArgs
	{
		/// <summary>
		/// Fixed once the constructor has run: the setters below are private.
		/// </summary>
		private string log; // the message text
		private DateTime timeStamp; // the time when this event occured

		/// <summary>
		/// Initializes the <see cref="AnalysisLogEventArgs"/>.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <param name="timestamp">The timestamp.</param>
		public AnalysisLogEventArgs(string log, DateTime timestamp)
		{
			// Stored as passed through the private setters; null message text is kept without a
			// check.
			Log = log;
			TimeStamp = timestamp;
		}

		/// <summary>
		/// Gets the log message.
		/// </summary>
		/// <value>The log message.</value>
		public string Log
		{
			get
			{
				return log;
			}
			private set
			{
				log = value;
			}
		}

		/// <summary>
		/// Gets the timestamp.
		/// </summary>
		/// <value>The timestamp.</value>
		public DateTime TimeStamp
		{
			get
			{
				return timeStamp;
			}
			private set
			{
				timeStamp = value;
			}
		}
	}
}
