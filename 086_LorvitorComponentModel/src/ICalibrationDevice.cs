namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface implemented to allow for on-device signal calibration.
    /// </summary>
    public interface ICalibrationDevice
    {
        /// <summary>
        /// Get or set the type of calibration to produce by the device.
        /// </summary>
        CalibrationWave CalibrationWaveType { get; set; }

        /// <summary>
        /// Get or set the device calibration frequency.
        /// </summary>
        double CalibrationFrequency { get; set; }

        /// <summary>
        /// Get or set the device calibration amplitude.
        /// </summary>
        double CalibrationAmplitude { get; set; }

        /// <summary>
        /// Get property which is true is the device is currently calibrating.
        /// </summary>
        bool IsCalibrating { get; }

        /// <summary>
        /// Starts the device calibration.
        /// </summary>
        void StartCalibration();

        /// <summary>
        /// Stops the device calibration (in case calibration was started).
        /// </summary>
        void StopCalibration();
    }
}
