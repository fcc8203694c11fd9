/*
 * Holds one index range, stored at construction through SetRange.
 */
using Lorvitor.ComponentModel;

internal sealed partial class RangeHolder
{
    private DataIndexRange<double> heldRange;
    private bool isSet;

    public RangeHolder(DataIndexRange<double> range)
    {
        SetRange(range);
    }
}
