/*
 * Waveform shape a calibrating device produces: square (0) or sine (1).
 */
namespace Lorvitor.ComponentModel
{
    public enum CalibrationWave
    {
        SquareWave,
        SineWave
    }
}
