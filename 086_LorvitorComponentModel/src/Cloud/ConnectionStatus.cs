namespace Lorvitor.ComponentModel.Cloud
{
	public enum ConnectionStatus
	{
		/// <summary>
		/// No changes occurred to the connection, i.e. the connection is still connected.
		/// </summary>
		None,

		/// <summary>
		/// Saving, Retrying, RetryingFailed and Saved report a save in progress and its outcome.
		/// None is 0 and means nothing changed.
		/// </summary>
		Saving,
		Retrying,
		
		/// <summary>
		/// Saving was not successful, saving status will expire (unlock the library for use), once the lock is expired no new lock will be
		/// issued. All data regarding the recording will be lost.
		/// </summary>
		RetryingFailed,
		Saved,
		/// <summary>
		/// The connection could not be established and the recording status is unknown.
		/// ONLY call on CloudRecordingScanner connection lost to wipe off the clouddata. 
		/// </summary>
		Lost,
		Resumed,
		UserError, Success
	}
}
