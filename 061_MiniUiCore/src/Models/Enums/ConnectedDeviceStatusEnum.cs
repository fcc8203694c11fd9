/*
 * Connection status of a device, with None as the enum's default value.
 */
namespace MiniUi.Core.Models.Enums;

public enum ConnectedDeviceStatusEnum
{
    None,
    NotConnected,
    CorrectConnected,
    IncorrectConnected
}
