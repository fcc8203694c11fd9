/*
 * Whether an IO operation reads or writes.
 */
namespace BraneRix.UI.Core
{
    public enum IOOperationType
    {
        Read,
        Write
    }
}
