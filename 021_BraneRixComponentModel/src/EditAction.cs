/*
 * Modes in which an edit is started, from creating new items to viewing.
 */
namespace BraneRix.ComponentModel
{
    public enum EditAction
    {
        CreateNew,
        CreateNewFrom,
        Generate,
        Edit,
        View
    }
}
