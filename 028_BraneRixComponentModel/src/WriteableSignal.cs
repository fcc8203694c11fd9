using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Delegate for updating taskwindow events.
	/// </summary>
	/// <param name="sender">Sender</param>
	/// <param name="e">Event args</param>
	public delegate void UpdateTaskWindowVisibilityEventHandler(object sender, TaskWindowVisibilityArgs e);

	/// <summary>
	/// Represents functionality for a signal that can be written to. It implements neither the <see cref="IObject"/>
	/// nor the <see cref="IStorable"/> interfaces. Implementing these are however job for derived classes.
	/// </summary>
	/// <remarks>
	/// All signals that can be written to must implement this interface.
	/// </remarks>
	public interface IWriteableSignal
	{
		/// <summary>
		/// Initializes instance.
		/// </summary>
		/// <returns></returns>
		bool Initialize();

		/// <summary>
		/// Path to the file.
		/// </summary>
		string Path { get; }

		/// <summary>
		/// Sees if instance is writable.
		/// </summary>
		bool CanWrite { get; }

		/// <summary>
		/// gets the bytes per sample.
		/// </summary>
		int BytesPerSample { get; }

		/// <summary>
		/// Gets a list of channels.
		/// </summary>
		ChannelTemplate Channel { get; }

		/// <summary>
		/// Gets the actively writing session.
		/// </summary>
		IWritableSession ActiveSession { get; }

		/// <summary>
		/// Creates a new session in the instance
		/// </summary>
		/// <param name="startTime">Time the new session starts.</param>
		/// <param name="samplingRate">Sampling rate for the session.</param>
		void CreateSession(DateTime startTime, double samplingRate);

		/// <summary>
		/// Creates a new session in instance
		/// </summary>
		/// <param name="startTime">Time new sessions starts.</param>
		void CreateSession(DateTime startTime);

		/// <summary>
		/// Updates the sampling rate for the currently active session and saves the rate in the file.
		/// The SamplingRate is entirely dependant on how many samples are written to the file and when the file is
		/// closed, since there is no way to know the actual rate beforehand.
		/// </summary>
		/// <param name="samplingRate">Sample rate.</param>
		void UpdateSamplingRate(double samplingRate);

		/// <summary>
		/// Determines whether a new session need to be created. This is determined based on whether a 
		/// session has been created, if the currently active session has ended, or of the currently active
		/// session represents would be polluted if more samples could be written to it.
		/// </summary>
		/// <param name="startTime">Time block starts.</param>
		/// <param name="count">Block length, number of samples.</param>
		/// <returns>True if a new session is needed.</returns>
        /// <remarks>The reason why this method exists on this level is because there is a CreateSession in the IReadableSignal interface.</remarks>
		bool NeedsNewSession(DateTime startTime, int count);
	}
}
