/*
 * Adds two input sessions sample by sample; a full read returns count sums.
 */
using System;

internal sealed class SumSession : BraneRix.DataEngine.DerivedSignals.MultipleInputSession
{
    #region Constructor

    public SumSession(Lorvitor.ComponentModel.ISession accXSession, Lorvitor.ComponentModel.ISession accYSession)
        : base(new Lorvitor.ComponentModel.ISession[] { accXSession, accYSession })
    {
    }

    #endregion

    #region Methods

    public override double[] ReadSamples(long position, long count, Lorvitor.ComponentModel.ReadOptions readOptions)
    {
        // Reads count + 1 samples from each input and emits min(lengths) − 1 sums, so the last
        // pair is never used; e.g. 1, 2, 3 and 4, 5, 6 give 5, 7. Fewer than two common samples
        // return an empty array.
        var accXSample = base.GetSessionSamples(0, position, count + 1, readOptions);
        var accYSample = base.GetSessionSamples(1, position, count + 1, readOptions);

        var n = Math.Min(accYSample.Length, accXSample.Length);

        if (n > 1)
        {
            var results = new double[n - 1];

            for (int i = 0; i < results.Length; i++)
            {
                var add = accXSample[i] + accYSample[i];

                results[i] = add;
            }

            return results;
        }

        return new double[0];
    }

    #endregion
}
