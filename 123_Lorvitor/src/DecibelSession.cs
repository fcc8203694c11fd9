/*
 * Converts each sample read from one audio volume session to decibels, overwriting in place the
 * array the source returned. The formula is chosen once, at construction, by the unit flag.
 */
using System;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class DecibelSession : MultipleInputSession
{
    #region Fields

    private readonly Lorvitor.ComponentModel.ISession _audioVolumeSession;
    private bool _isUnitDecibel;

    #endregion

    #region Constructor

    public DecibelSession(Lorvitor.ComponentModel.ISession audioVolumeSession, bool isUnitDecibel)
        : base(new Lorvitor.ComponentModel.ISession[] { audioVolumeSession })
    {
        _audioVolumeSession = audioVolumeSession;
        _isUnitDecibel = isUnitDecibel;
    }

    #endregion

    #region Methods

    public override double[] ReadSamples(long position, long count, Lorvitor.ComponentModel.ReadOptions readOptions)
    {
        var result = _audioVolumeSession.ReadSamples(position, count, readOptions);

        for (int i = 0; i < result.Length; i++)
        {
            if (_isUnitDecibel)
            {
                // With the flag set the result is 20·log10(x / 2E-05), with x clamped to at least
                // 2E-05, so the result is never below 0 and zero or negative input never reaches
                // Log10; e.g. x = 0.02 gives 20·log10(1000) = 60.
                result[i] = 20.0 * System.Math.Log10(System.Math.Max(2E-05, result[i]) / 2E-05);
            }
            else
            {
                // Otherwise x is clamped to 1E-7 and the result offset by 144: x = 1 gives 144,
                // and x at or below 1E-7 gives -140 + 144 = 4.
                result[i] = 20.0 * System.Math.Log10(System.Math.Max(1E-7, result[i])) + 144.0;
            }
        }
        return result;
    }

    #endregion
}
