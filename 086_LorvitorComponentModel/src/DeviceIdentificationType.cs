namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// How a device is identified: not at all, by PIN, or by Bluetooth address.
    /// </summary>
    public enum DeviceIdentificationType
    {
        None = 0,
        PIN = 1,
        ByChannel = 3, SerialPort = 4, // 146's TCM40 and TCM4 (written for another version of the model); new numbers
        ParentDevice = 5, SelfIdentification = 6, Pear = 7, Passive = 8, // 143's Elratro plugins; new numbers
        DeviceName = 9, // 044's FingerLink: told apart by its device name
        Static = 10, // 147's ResMed serial adapter: identified by its configuration alone; a new number
        Serial = 11, Programmable = 12, // 149's SenTec plugins: by the serial number under a parent device, else programmed; new numbers
        BDA = 2,
        Auto = SelfIdentification // 144's recording type page: a sensor the recorder finds itself (neither PIN nor address entered)
    }
}
