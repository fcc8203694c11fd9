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
		Variable, Unbounded, // names 010's sleep-staging phases use; DetectorBase weighs them as Normal
		MultipleLoop, Singular, Instantaneous, // names 073's large-animal phases use; DetectorBase weighs them as Normal
		Continuous, // the name 023's body-sleep phase uses; DetectorBase weighs it as Normal
		None, // the name 120's stage-scoring phase uses; DetectorBase weighs it as Normal
	}
}
