/*
 * Scales one input session sample by sample by 133.322368, the number of pascals in one mmHg. It
 * reads the same index range as requested, with no alignment offset.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class MmHgScaleSession : MultipleInputSession
{
	private readonly ISession sourceSession;

	public MmHgScaleSession(ISession source) : base(new ISession[] { source })
	{
		sourceSession = source;
	}

	public override double[] ReadSamples(long start, long count, ReadOptions options)
	{
		double[] samples = sourceSession.ReadSamples(start, count, options);

		for (int index = 0; index < samples.Length; index++)
		{
			samples[index] = samples[index] * 133.322368;
		}

		return samples;
	}
}
