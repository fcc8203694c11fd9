/*
 * Four values for a scoring selection type: All, Manual, Automatic and Imported.
 */
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets
{
    public enum ScoringSelectionType
    {
        All,
        Manual,
        Automatic,
        Imported
    }
}
