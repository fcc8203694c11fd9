namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Defines the type of producer of a scoring, viz. if it was produced by a human (manually)
	/// or by a computer (automatically).
	/// </summary>
	public enum ScoringType
	{
		/// <summary>
		/// The scoring was done by a human scorer.
		/// </summary>
		Manual,

		/// <summary>
		/// The scoring was done by a computer (algorithm).
		/// </summary>
		Automatic,

		/// <summary>
		/// Undefined comes last and is not the default. The default, 0, is Manual.
		/// </summary>
		Imported,

		Device,

		Undefined, Range, Point, Detector, Film, Basic, Objective,
	    Target, ProcessingLog, HumanScoring, Calculated, Display, Filtered
	}
}
