using System;
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Device whose pressure sensors can be calibrated. Calibration can fail, and that is reported
    /// through SensorCalibrationFailed.
    /// </summary>
    public interface IPressureCalibratableDevice
    {
        /// <summary>
        /// Raised when a started calibration fails.
        /// </summary>
        event EventHandler<EventArgs> SensorCalibrationFailed;
        /// <summary>
        /// Start calibration
        /// Can be several seconds
        /// </summary>
        void StartPressureCalibration();

        /// <summary>
        /// Check if the current Pressure calibration is valid
        /// </summary>
        /// <returns></returns>
        Task<bool> CheckPressureCalibrationValid();
    }
}
