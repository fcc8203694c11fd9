/// <summary>
/// Passes the third of three input sessions straight through: ReadSamples returns exactly what the
/// session at index 2 yields for the given position and count, while the first two are only
/// registered with the base class and never read here.
/// </summary>
internal sealed class ThirdSourceSession : BraneRix.DataEngine.DerivedSignals.MultipleInputSession
{
    #region Constructor

    public ThirdSourceSession(Lorvitor.ComponentModel.ISession firstSession, Lorvitor.ComponentModel.ISession secondSession, Lorvitor.ComponentModel.ISession thirdSession)
        : base(new Lorvitor.ComponentModel.ISession[] { firstSession, secondSession, thirdSession })
    {
    }

    #endregion

    #region Methods

    public override double[] ReadSamples(long position, long count, Lorvitor.ComponentModel.ReadOptions readOptions)
    {
        return base.GetSessionSamples(2, position, count, readOptions);
    }

    #endregion
}
