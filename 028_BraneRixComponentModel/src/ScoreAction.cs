/*
 * What a scoring change did; None is last (2), so default is Added.
 */
namespace BraneRix.ComponentModel
{
    public enum ScoreAction
    {
        Added,
        Removed,
        None
    }
}
