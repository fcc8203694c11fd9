namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Undefined is 0, so a comment that has not been categorized defaults to it.
	/// </summary>
	public enum ScoringCommentCategory
	{
		/// <summary>
		/// Not categorized yet
		/// </summary>
		Undefined,

		/// <summary>
		/// Used when the comment has been manually added by the user
		/// </summary>
		Manual,

		/// <summary>
		/// Used when the comment was added by the system, 
		/// like when the plugin that performs the scoring adds a 
		/// comment with information related to the scoring itself 
		/// </summary>
		Automatic,

		Detector
	}
}
