/*
 * Calibration control for a device: wave type, frequency and amplitude settings, start and stop
 * calls, and an IsCalibrating flag.
 */
namespace BraneRix.ComponentModel
{
    public interface ICalibrationDevice
    {
        CalibrationWave CalibrationWaveType { get; set; }
        double CalibrationFrequency { get; set; }
        double CalibrationAmplitude { get; set; }

        bool IsCalibrating { get; }

        void StartCalibration();
        void StopCalibration();
    }
}
