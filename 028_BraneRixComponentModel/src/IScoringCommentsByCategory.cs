/*
 * Groups scoring comments by category, listing the categories and indexing by one.
 */
namespace BraneRix.ComponentModel
{
    public interface IScoringCommentsByCategory
    {
        ScoringCommentCategory[] Categories { get; }

        IScoringComments this[ScoringCommentCategory category] { get; }
    }
}
