namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A device that can be removed as a storage volume.
    /// </summary>
    public interface IEjectableDevice
    {
       //device ejected outside the application
        void Eject(IDeviceManager manager);
    }
}
