namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Defines the duration of a phase.
	/// </summary>
	public enum PhaseDuration
	{
		/// <summary>
		/// Exactly 15 seconds.
		/// </summary>
		Tiny,

		/// <summary>
		/// Exactly 30 seconds.
		/// </summary>
		Short,

		/// <summary>
		/// Exactly 1 minute.
		/// </summary>
		Normal,

		/// <summary>
		/// Exactly 5 minutes.
		/// </summary>
		Long,
		Variable, Unbounded,
		MultipleLoop, Singular, Instantaneous,
		Continuous,
		None,
	}
}
