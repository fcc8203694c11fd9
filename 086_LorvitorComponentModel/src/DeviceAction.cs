/*
 * Distinguishes a device being added from a device being removed.
 */
namespace Lorvitor.ComponentModel
{
    public enum DeviceAction
    {
        Added,
        Removed
    }
}
