/*
 * Online device with a settable flag telling whether it can start.
 */
namespace Lorvitor.ComponentModel
{
    public interface IOnlineDependentDevice : IOnlineDevice
    {
        bool CanStart { get; set; }
    }
}
