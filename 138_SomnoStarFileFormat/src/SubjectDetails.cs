/// <summary>
/// Plain holder with no constructor. Every string starts null and Version starts at 0 until a
/// setter is called.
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

    public string Identifier() { return identifier; }
    public void Identifier(string value) { identifier = value; }

    public string Prefix() { return prefix; }
    public void Prefix(string value) { prefix = value; }

    public string Label() { return label; }
    public void Label(string value) { label = value; }

    public string Description() { return description; }
    public void Description(string value) { description = value; }

    public string Manufacturer() { return manufacturer; }
    public void Manufacturer(string value) { manufacturer = value; }

    public string Model() { return model; }
    public void Model(string value) { model = value; }

    public string SerialNumber() { return serialNumber; }
    public void SerialNumber(string value) { serialNumber = value; }

    public string Firmware() { return firmware; }
    public void Firmware(string value) { firmware = value; }

    public int Version() { return version; }
    public void Version(int value) { version = value; }
}
