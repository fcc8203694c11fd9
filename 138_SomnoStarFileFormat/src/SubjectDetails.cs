/// <summary>
/// Plain mutable record of an identifier, prefix, label and description, with manufacturer, model,
/// serial number and firmware text and a numeric version. There is no constructor or validation.
/// The strings start as null and Version as 0 until set, so callers must handle null.
/// </summary>
internal sealed class SubjectDetails
{
    private string identifier;
    private string prefix;
    private string label;
    private string description;
    private string manufacturer;
    private string model;
    private string serialNumber;
    private string firmware;
    private int version;

    public string Identifier { get { return identifier; } set { identifier = value; } }

    public string Prefix { get { return prefix; } set { prefix = value; } }

    public string Label { get { return label; } set { label = value; } }

    public string Description { get { return description; } set { description = value; } }

    public string Manufacturer { get { return manufacturer; } set { manufacturer = value; } }

    public string Model { get { return model; } set { model = value; } }

    public string SerialNumber { get { return serialNumber; } set { serialNumber = value; } }

    public string Firmware { get { return firmware; } set { firmware = value; } }

    public int Version { get { return version; } set { version = value; } }
}
