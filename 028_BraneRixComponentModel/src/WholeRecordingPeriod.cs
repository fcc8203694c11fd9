using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Similar to a RecordingPeriod, a WholeRecordingPeriod represents the whole recording period.
	/// </summary>
	[Serializable]
	public class WholeRecordingPeriod : RecordingPeriod
	{
		/// <summary>
		/// Not serialized, so From and To only work on an instance built by the constructor or
		/// Clone, not one restored by deserialization.
		/// </summary>
		[NonSerialized]
		IRecording recording;

		/// <summary>
		/// Initializes a new instance of WholeRecordingPeriod.
		/// </summary>
		/// <param name="recording">Recording.</param>
		/// <param name="name">Name.</param>
		public WholeRecordingPeriod(IRecording recording, string name)
			: base(name)
		{
			this.recording = recording;
		}

		/// <summary>
		/// Creates a deep copy of the recording period.
		/// </summary>
		/// <returns>A deep copy of the recording.</returns>
		public override RecordingPeriod Clone()
		{
			// The copy shares the same recording reference, so both follow that recording's times.
			return new WholeRecordingPeriod(recording, this.Name);
		}

		/// <summary>
		/// Gets the actual date and time at which the period begins in the recording.
		/// </summary>
		/// <value>Period start time.</value>
		/// <remarks>This is not the start time given by the <see cref="RecordingPeriod.Name"/> in the recording. 
		/// The actual recording might start at for example midnight, in which case the name might say "14:13AM" 
		/// while the <c>From</c> time says "midnight for twenty fourth of juli".
		/// </remarks>
		public override DateTime From
		{
			get
			{
				// Info.RecordingStart wins when set; the recording's own StartTime applies only
				// when it is null.
				return recording.Info.RecordingStart ?? recording.StartTime;
			}

			// Assignments are ignored without error, so From always reflects the recording.
			protected set
			{
				// sorry, can't set this. We can only examine it
			}
		}

		/// <summary>
		/// Gets the actual date and time at which the period ends in the recording.
		/// </summary>
		/// <value>Period end time.</value>
		/// <remarks>This is not the stop time given by the <see cref="RecordingPeriod.Name"/> in the recording. 
		/// The actual recording might stop at for example midnight, in which case the name might say "14:13PM" 
		/// while the <c>To</c> time says "midnight for twenty third of juli".
		/// </remarks>
		public override DateTime To
		{
			get
			{
				// Same rule as From: RecordingStop first, StopTime when it is null.
				return recording.Info.RecordingStop ?? recording.StopTime;
			}

			protected set
			{
				// sorry, can't set this. We can only examine it
			}
		}

		/// <summary>
		/// Determines whether the period refer to a whole recording.
		/// </summary>
		public override bool IsWholeRecording
		{
			get { return true; }
		}

	}
}
