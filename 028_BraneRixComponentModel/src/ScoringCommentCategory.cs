namespace BraneRix.ComponentModel
{
	
    /// <summary>
	/// Category types used when adding comments about signal scoring.
	/// </summary>
	public enum ScoringCommentCategory : int
	{
        /// <summary>
        /// Undefined comment.
        /// </summary>
        Undefined = 0,


        /// <summary>
        /// Manual comment.
        /// 
        /// From a manual scorer.
        /// </summary>
        Manual = 1,


        /// <summary>
        /// Automatic comment
        /// 
        /// From a automatic scorer.
        /// </summary>
        Automatic = 2
	}
}
