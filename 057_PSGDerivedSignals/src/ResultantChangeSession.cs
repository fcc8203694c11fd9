/*
 * Produces the absolute per-sample change in the magnitude of a two-component vector formed from
 * two aligned input sessions, scaled by a rate-based factor.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class ResultantChangeSession : MultipleInputSession
{
	private readonly ISession firstSession;

	private readonly ISession secondSession;

	private readonly long firstOffset;

	private readonly long secondOffset;

	private double scale = 1;

	public ResultantChangeSession(ISession first, ISession second) : base(new ISession[] { first, second })
	{
		firstSession = first;
		secondSession = second;
		firstOffset = firstSession.DateToIndex(base.StartTime);
		secondOffset = secondSession.DateToIndex(base.StartTime);

		// scale is 10 divided by the first input's rate. ReadSamples multiplies it by this
		// session's rate, giving a factor of 10 when the two rates are equal.
		scale = 10 / firstSession.SamplingRate;
	}

	public override double[] ReadSamples(long start, long count, ReadOptions options)
	{
		int index;

		double[] firstSamples = firstSession.ReadSamples(firstOffset + start, count + 1, options);
		double[] secondSamples = secondSession.ReadSamples(secondOffset + start, count + 1, options);

		double[] result;

		int length;

		double rate = SamplingRate;

		length = System.Math.Min(firstSamples.Length, secondSamples.Length);

		// One sample is read ahead, so fewer than two aligned samples give an empty result.
		if (length <= 1)
		{
			return new double[0];
		}

		result = new double[length - 1];

		for (index = 0; index < result.Length; index++)
		{
			// Example with equal rates: (3,4) has magnitude 5 and the next pair (6,8) has 10, so
			// the output is |10-5|*10 = 50.
			double current = System.Math.Sqrt(System.Math.Pow(firstSamples[index], 2) + System.Math.Pow(secondSamples[index], 2));
			double next = System.Math.Sqrt(System.Math.Pow(firstSamples[index + 1], 2) + System.Math.Pow(secondSamples[index + 1], 2));
			result[index] = System.Math.Abs(next - current) * rate * scale;
		}

		return result;
	}
}
