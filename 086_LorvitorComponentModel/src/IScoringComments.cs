/*
 * Comments as string-keyed lookups, with one such set per comment category.
 */
namespace Lorvitor.ComponentModel
{
    public interface IScoringComments
    {
        string this[string key] { get; }

        string[] Keys { get; }
    }

    public interface IScoringCommentsByCategory
    {
        ScoringCommentCategory[] Categories { get; }
        IScoringComments this[ScoringCommentCategory category] { get; }
    }
}
