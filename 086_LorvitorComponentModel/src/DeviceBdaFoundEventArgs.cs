/*
 * Handler signature for IAccessPoint.DeviceBdaFound, passing bda, device id and serial as strings.
 */
namespace Lorvitor.ComponentModel
{
    public delegate void DeviceBdaFoundHandler(string bda, string deviceId, string deviceSerial);
}
