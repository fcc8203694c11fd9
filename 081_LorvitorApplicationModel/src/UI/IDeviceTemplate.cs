/*
 * Exposes only a read-only device identifier string.
 */
namespace Lorvitor.ApplicationModel.UI
{
    public interface IDeviceTemplate
    {
        string DeviceID { get; }
    }
}
