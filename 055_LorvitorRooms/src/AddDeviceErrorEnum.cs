/*
 * Defines error codes for adding a device; None is zero, the default.
 */
namespace Lorvitor.Rooms
{
    public enum AddDeviceErrorEnum
    {
        None,
        OneDevicePerType,
        OnlyOneAccessPointAllowed,
    }
}
