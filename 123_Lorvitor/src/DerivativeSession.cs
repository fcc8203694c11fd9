/// <summary>
/// Differentiates one input session: each output is the difference between consecutive input
/// samples multiplied by this session's SamplingRate, so the output is one sample shorter than what
/// is read.
/// </summary>
internal sealed class DerivativeSession : BraneRix.DataEngine.DerivedSignals.MultipleInputSession
{
    #region Fields

    private readonly Lorvitor.ComponentModel.ISession _inputSession;

    #endregion

    #region Constructor

    public DerivativeSession(Lorvitor.ComponentModel.ISession inputSession)
        : base(new Lorvitor.ComponentModel.ISession[] { inputSession })
    {
        _inputSession = inputSession;
    }

    #endregion

    #region Methods

    public override double[] ReadSamples(long position, long count, Lorvitor.ComponentModel.ReadOptions readOptions)
    {
        // Reads count + 1 samples so that count differences can be formed; e.g. inputs 1, 3, 6 at
        // 10 Hz give 20, 30. Fewer than two samples yield an empty array.
        var inputSignal = _inputSession.ReadSamples(position, count + 1, readOptions);

        if (inputSignal.Length < 2)
        {
            return new double[0];
        }

        var result = new double[inputSignal.Length - 1];

        for (int i = 0; i < inputSignal.Length - 1; i++)
        {
            result[i] = (inputSignal[i + 1] - inputSignal[i]) * this.SamplingRate;
        }

        return result;
    }

    #endregion
}
