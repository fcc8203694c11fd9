// Written from its callers: the rest of RangeHolder, one breath (its range) with the flag that it is still taken for
// a local maximum (IsNew; CairnReferenced and IsMinMaxMarker read it).
using Lorvitor.ComponentModel;

internal sealed partial class RangeHolder
{
    public DataIndexRange<double> Range
    {
        get { return heldRange; }
    }

    public DataIndexRange<double> Current
    {
        get { return heldRange; }
    }

    public bool IsNew
    {
        get { return isSet; }
        set { isSet = value; }
    }

    public bool CairnReferenced
    {
        get { return isSet; }
    }

    public bool IsMinMaxMarker()
    {
        return isSet;
    }

    private void SetRange(DataIndexRange<double> range)
    {
        heldRange = range;
        isSet = true;
    }
}
