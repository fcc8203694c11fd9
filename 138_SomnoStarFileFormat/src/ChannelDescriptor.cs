/// <summary>
/// Holds the descriptive text and numeric limits of one channel as a plain mutable record with no
/// validation. The constructor sets every string to empty rather than null and every numeric limit
/// (Minimum, Maximum, Step, Precision) to -1. A caller can therefore spot an untouched limit by its
/// -1 and can compare or append to the strings without a null check.
/// </summary>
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

    public ChannelDescriptor()
    {
        Name = string.Empty;
        Unit = string.Empty;
        Type = string.Empty;
        Format = string.Empty;
        Description = string.Empty;

        Minimum = -1;
        Maximum = -1;
        Step = -1;
        Precision = -1;
    }

    public string Name { get { return name; } set { name = value; } }
    public string Unit { get { return unit; } set { unit = value; } }
    public string Type { get { return type; } set { type = value; } }
    public string Format { get { return format; } set { format = value; } }
    public string Description { get { return description; } set { description = value; } }

    public int Minimum { get { return minimum; } set { minimum = value; } }
    public int Maximum { get { return maximum; } set { maximum = value; } }
    public int Step { get { return step; } set { step = value; } }
    public int Precision { get { return precision; } set { precision = value; } }
}
