namespace BraneRix.ParameterLibrary.Core
{
	/// <summary>
	/// An attribute that an epoch may have.
	/// </summary>
	public enum EpochAttribute
	{
		/// <summary>
		/// Values are fixed explicitly, so keep them stable if they are stored.
		/// </summary>
		Min = 0,
		Max = 1,
		Average = 2,
		PeakToPeak = 3
	}
}
