/*
 * Wraps a range with a selection flag. The range is fixed at construction, and the flag starts
 * false and is the only mutable part.
 */
using BraneRix.ComponentModel;

sealed class SelectedRange
{
    DataIndexRange<double> range;
    bool selected;

    public SelectedRange(DataIndexRange<double> range)
    {
        SetRange(range);
    }

    public DataIndexRange<double> GetRange()
    {
        return range;
    }

    void SetRange(DataIndexRange<double> range)
    {
        this.range = range;
    }

    public bool IsSelected()
    {
        return selected;
    }

    public void SetSelected(bool selected)
    {
        this.selected = selected;
    }
}
