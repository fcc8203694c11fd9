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

    /// <summary>
    /// -1 and NaN mark unset values. Rank is not set here and starts at 0.
    /// </summary>
    public ScalingParameters()
    {
        Label(string.Empty);
        Index(-1);
        IsEnabled(false);
        IsVisible(false);
        Group(-1);
        Offset(double.NaN);
        Channel(-1);
        Gain(double.NaN);
        Order(-1);
        IsLocked(false);
    }

    public string Label() { return label; }
    public void Label(string value) { label = value; }

    public int Index() { return index; }
    public void Index(int value) { index = value; }

    public bool IsEnabled() { return isEnabled; }
    public void IsEnabled(bool value) { isEnabled = value; }

    public bool IsVisible() { return isVisible; }
    public void IsVisible(bool value) { isVisible = value; }

    public int Group() { return group; }
    public void Group(int value) { group = value; }

    public double Offset() { return offset; }
    public void Offset(double value) { offset = value; }

    public bool IsLocked() { return isLocked; }
    public void IsLocked(bool value) { isLocked = value; }

    public int Channel() { return channel; }
    public void Channel(int value) { channel = value; }

    public double Gain() { return gain; }
    public void Gain(double value) { gain = value; }

    public int Order() { return order; }
    public void Order(int value) { order = value; }

    public int Rank() { return rank; }
    public void Rank(int value) { rank = value; }

    /// <summary>
    /// Three channel ids use fixed scales. Others use Gain * Order * 0.000001, so gain 2 and order
    /// 500 give 0.001. With default NaN gain the result is NaN.
    /// </summary>
    public double ComputeScale()
    {
        if (Channel() == 13112207)
            return 0.001526;
        if (Channel() == 13112208)
            return 0.001526;
        if (Channel() == 13112209)
            return 1;

        return Gain() * Order() * 0.000001;
    }

    public double DefaultOffset()
        => 0;
}
