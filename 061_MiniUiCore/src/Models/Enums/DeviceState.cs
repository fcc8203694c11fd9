/*
 * Device states; NotConnected is listed first and so is the enum's default value.
 */
namespace MiniUi.Core.Models.Enums;

public enum DeviceState
{
    NotConnected,
    ReadyToImport,
    Importing,
    Done,
    Empty, Connected, NotUploaded
}
