/*
 * Measures how quickly the magnitude of a two-component vector changes: each output is ten times
 * the absolute change in sqrt(x² + y²) between consecutive samples.
 */
using System;

internal sealed class VectorMagnitudeSession : BraneRix.DataEngine.DerivedSignals.MultipleInputSession
{
    #region Constructor

    public VectorMagnitudeSession(Lorvitor.ComponentModel.ISession xSession, Lorvitor.ComponentModel.ISession ySession)
        : base(new Lorvitor.ComponentModel.ISession[] { xSession, ySession })
    {
    }

    #endregion

    #region Methods

    public override double[] ReadSamples(long position, long count, Lorvitor.ComponentModel.ReadOptions readOptions)
    {
        // count + 1 samples are read so that count differences fit; e.g. (3, 4) then (6, 8) gives
        // magnitudes 5 and 10 and an output of 50.
        var xSample = base.GetSessionSamples(0, position, count + 1, readOptions);
        var ySample = base.GetSessionSamples(1, position, count + 1, readOptions);

        var n = Math.Min(xSample.Length, ySample.Length);

        // Fewer than two common samples return an empty array.
        if (n <= 1)
        {
            return new double[0];
        }

        var results = new double[n - 1];

        for (int i = 0; i < results.Length; i++)
        {
            var magnitude = Math.Sqrt(Math.Pow(xSample[i], 2.0) + Math.Pow(ySample[i], 2.0));
            var nextMagnitude = Math.Sqrt(Math.Pow(xSample[i + 1], 2.0) + Math.Pow(ySample[i + 1], 2.0));

            results[i] = 10.0 * Math.Abs(nextMagnitude - magnitude);
        }

        return results;
    }

    #endregion
}
