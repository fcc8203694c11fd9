namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Stopped is 0, the default. IVideoRenderer.Status is settable to any of these values.
	/// </summary>
	public enum VideoStatus
	{
		/// <summary>
		/// Video is stopped.
		/// </summary>
		Stopped,
		/// <summary>
		/// Video is paused.
		/// </summary>
		Paused,
		/// <summary>
		/// Video is recording
		/// </summary>
		Recording
	}
}
