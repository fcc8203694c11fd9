/*
 * Waveform choices for ICalibrationDevice.CalibrationWaveType: square or sine.
 */
namespace BraneRix.ComponentModel
{
    public enum CalibrationWave
    {
        SquareWave,
        SineWave
    }
}
