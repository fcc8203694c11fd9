namespace Lorvitor.ComponentModel.Cloud
{
	/// <summary>
	/// Describes the information type for UI purposes.
	/// </summary>
	public enum CloudInformationType
	{
		/// <summary>
		/// Error is 0, the default, so an unset type reads as an error.
		/// </summary>
		Error,
		Information,
		Success,
		Warning
	}

}
