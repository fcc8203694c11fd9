internal sealed class ChannelDescriptor
{
    private string name;
    private string unit;
    private string type;
    private string format;
    private string description;
    private int minimum;
    private int maximum;
    private int step;
    private int precision;

    /// <summary>
    /// Strings start empty rather than null. Numeric limits start at -1 to mark them unset.
    /// </summary>
    public ChannelDescriptor()
    {
        Name(string.Empty);
        Unit(string.Empty);
        Type(string.Empty);
        Format(string.Empty);
        Description(string.Empty);

        Minimum(-1);
        Maximum(-1);
        Step(-1);
        Precision(-1);
    }

    public string Name() { return name; }
    public void Name(string value) { name = value; }
    public string Unit() { return unit; }
    public void Unit(string value) { unit = value; }
    public string Type() { return type; }
    public void Type(string value) { type = value; }
    public string Format() { return format; }
    public void Format(string value) { format = value; }
    public string Description() { return description; }
    public void Description(string value) { description = value; }

    public int Minimum() { return minimum; }
    public void Minimum(int value) { minimum = value; }
    public int Maximum() { return maximum; }
    public void Maximum(int value) { maximum = value; }
    public int Step() { return step; }
    public void Step(int value) { step = value; }
    public int Precision() { return precision; }
    public void Precision(int value) { precision = value; }
}
