/*
 * Pairs a data period with a marker type that is fixed at construction. GetPeriod returns the same
 * object viewed as a Period, and GetData returns its value.
 */
using Lorvitor.ComponentModel;

sealed class MarkedPeriod
{
    DataPeriod<double> data;
    MarkerType type;

    public MarkedPeriod(DataPeriod<double> data, MarkerType type)
    {
        this.data = data;
        SetMarkerType(type);
    }

    public double GetData()
    {
        return data.Data;
    }

    public Period GetPeriod()
    {
        return data;
    }

    public MarkerType GetMarkerType()
    {
        return type;
    }

    void SetMarkerType(MarkerType type)
    {
        this.type = type;
    }
}
