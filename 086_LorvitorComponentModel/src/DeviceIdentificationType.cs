/*
 * Explicit values keep stored numbers stable; BDA is 2 though listed last, and Auto equals
 * SelfIdentification (6).
 */
namespace Lorvitor.ComponentModel
{
    public enum DeviceIdentificationType
    {
        None = 0,
        PIN = 1,
        ByChannel = 3, SerialPort = 4,
        ParentDevice = 5, SelfIdentification = 6, Pear = 7, Passive = 8,
        DeviceName = 9,
        Static = 10,
        Serial = 11, Programmable = 12,
        BDA = 2,
        Auto = SelfIdentification
    }
}
