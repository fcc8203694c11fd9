using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Provides event data for when a recordings info changes.
	/// </summary>
	public class RecordingInfoChangedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Both fields are fixed after construction because the setters are private.
		/// </summary>
		private string propertyName; // The name of the recording info property that changed.
		private IRecordingInfo recording; // The parent recording that has changed info.

		/// <summary>
		/// Initializes a new instance of the <see cref="RecordingInfoChangedEventArgs"/> class.
		/// </summary>
		/// <param name="propertyName">The name of the recording info property that changed.</param>
		/// <param name="recording">The parent recording that has changed info.</param>
		public RecordingInfoChangedEventArgs(string propertyName, IRecordingInfo recording)
		{
			// Neither argument is checked for null; both are stored as passed.
			PropertyName = propertyName;
			RecordingInfo = recording;
		}

		/// <summary>
		/// Gets a string providing the recording note property name.
		/// </summary>
		/// <value>The name of the recording note property.</value>
		public string PropertyName
		{
			get
			{
				return propertyName;
			}
			private set
			{
				propertyName = value;
			}
		}

		/// <summary>
		/// Gets the recording info this event refers to.
		/// </summary>
		/// <value>The <see cref="IRecordingInfo"/>.</value>
		public IRecordingInfo RecordingInfo
		{
			get
			{
				// Returns the reference passed in; nothing about the recording is copied when the
				// event data is created.
				return recording;
			}
			private set
			{
				recording = value;
			}
		}
	}
}
