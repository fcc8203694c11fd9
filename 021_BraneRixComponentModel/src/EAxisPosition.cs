/*
 * Selects which point of an axis range is meant: low, high or center.
 */
namespace BraneRix.ComponentModel
{
    public enum EAxisPosition
    {
        LowValue,
        HighValue,
        CenterValue
    }
}
