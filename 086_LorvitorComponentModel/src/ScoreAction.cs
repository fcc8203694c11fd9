namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Action taken scoring.
	/// </summary>
	public enum ScoreAction
	{
		/// <summary>
		/// Marker / phase was added.
		/// </summary>
		Added,

		/// <summary>
		/// Marker / phase was removed.
		/// </summary>
		Removed, Unknown, AnyMatching
	}
}
