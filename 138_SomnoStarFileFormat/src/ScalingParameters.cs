/// <summary>
/// Mutable per-channel settings plus the factor that turns raw values into scaled ones. The
/// constructor marks numbers as unset with -1 or NaN, leaves Rank at 0 and clears the flags.
/// ComputeScale returns fixed factors for three specific Channel values and otherwise Gain * Order
/// * 0.000001. So Gain 2 and Order 500 give 0.001, while a Gain left at NaN gives NaN.
/// DefaultOffset is always 0, whatever Offset holds.
/// </summary>
internal sealed class ScalingParameters
{
    private string label;
    private int index;
    private bool isEnabled;
    private bool isVisible;
    private int group;
    private double offset;
    private bool isLocked;
    private int channel;
    private double gain;
    private int order;
    private int rank;

    public ScalingParameters()
    {
        Label = string.Empty;
        Index = -1;
        IsEnabled = false;
        IsVisible = false;
        Group = -1;
        Offset = double.NaN;
        Channel = -1;
        Gain = double.NaN;
        Order = -1;
        IsLocked = false;
    }

    public string Label { get { return label; } set { label = value; } }

    public int Index { get { return index; } set { index = value; } }

    public bool IsEnabled { get { return isEnabled; } set { isEnabled = value; } }

    public bool IsVisible { get { return isVisible; } set { isVisible = value; } }

    public int Group { get { return group; } set { group = value; } }

    public double Offset { get { return offset; } set { offset = value; } }

    public bool IsLocked { get { return isLocked; } set { isLocked = value; } }

    public int Channel { get { return channel; } set { channel = value; } }

    public double Gain { get { return gain; } set { gain = value; } }

    public int Order { get { return order; } set { order = value; } }

    public int Rank { get { return rank; } set { rank = value; } }

    public double ComputeScale()
    {
        if (Channel == 13112207)
            return 0.001526;
        if (Channel == 13112208)
            return 0.001526;
        if (Channel == 13112209)
            return 1;

        return Gain * Order * 0.000001;
    }

    public double DefaultOffset
        => 0;
}
