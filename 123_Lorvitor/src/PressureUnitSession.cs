/*
 * Rescales one tcO2 session from mmHg to pascals by multiplying each read sample by 133.322368 and
 * overwriting the returned array; e.g. 40 mmHg becomes about 5332.89 Pa.
 */
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class PressureUnitSession : MultipleInputSession
{
    #region Fields

    private readonly Lorvitor.ComponentModel.ISession _tcO2Session;

    #endregion

    #region Constructor

    public PressureUnitSession(Lorvitor.ComponentModel.ISession tcO2Session)
        : base(new Lorvitor.ComponentModel.ISession[] { tcO2Session })
    {
        _tcO2Session = tcO2Session;
    }

    #endregion

    #region Methods

    public override double[] ReadSamples(long position, long count, Lorvitor.ComponentModel.ReadOptions readOptions)
    {
        // Position and count pass straight through, so the output length equals whatever the
        // source returns.
        var tcO2Sample = _tcO2Session.ReadSamples(position, count, readOptions);

        for (int i = 0; i < tcO2Sample.Length; i++)
        {
            //1 mmHg = 133.322368 Pa
            tcO2Sample[i] = tcO2Sample[i] * 133.322368;
        }

        return tcO2Sample;
    }

    #endregion
}
