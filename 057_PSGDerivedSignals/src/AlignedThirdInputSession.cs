/*
 * Combines three input sessions but returns samples from the third one only, aligned to a shared
 * start time. All three inputs are passed to the base session. Each offset is the index at which
 * that input reaches the base StartTime.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class AlignedThirdInputSession : MultipleInputSession
{
	private readonly ISession firstSession;

	private readonly ISession secondSession;

	private readonly ISession thirdSession;

	private readonly long firstOffset;

	private readonly long secondOffset;

	private readonly long thirdOffset;

	public AlignedThirdInputSession(ISession first, ISession second, ISession third) : base(new ISession[] { first, second, third })
	{
		firstSession = first;
		secondSession = second;
		thirdSession = third;
		firstOffset = firstSession.DateToIndex(base.StartTime);
		secondOffset = secondSession.DateToIndex(base.StartTime);
		thirdOffset = thirdSession.DateToIndex(base.StartTime);
	}

	public override double[] ReadSamples(long start, long count, ReadOptions options)
	{
		// The requested range is shifted by the third input's offset. For example, if that input
		// reaches StartTime at its index 250, a read from 0 starts there.
		return thirdSession.ReadSamples(thirdOffset + start, count, options);
	}
}
