namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Device that can measure electrode impedance.
    /// </summary>
    public interface IImpedanceCheckDevice
    {
        /// <summary>
        /// Tries to read impedance values from device.
        /// </summary>
        void StartImpedanceCheck();

        /// <summary>
        /// Stops la impedance check on the device.
        /// </summary>
        void StopImpedanceCheck();
    }

    /// <summary>
    /// Impedance device that also provides a model for display.
    /// </summary>
    public interface IImpedanceCheckDeviceExtended : IImpedanceCheckDevice
    {
        /// <summary>
        /// Model that is used by the impedance viewer to display data. Can be null.
        /// </summary>
        IImpedanceModel ImpedanceModel { get; }
    }
}
