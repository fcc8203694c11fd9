/*
 * Multiplies two input sessions sample by sample, after aligning both to the shared start time
 * through per-input offsets.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using System;

internal sealed class ProductSession : MultipleInputSession
{
	private readonly ISession firstSession;

	private readonly ISession secondSession;

	private readonly long secondOffset;

	private readonly long firstOffset;

	public ProductSession(ISession first, ISession second) : base(new ISession[] { first, second })
	{
		firstSession = first;
		secondSession = second;
		secondOffset = secondSession.DateToIndex(base.StartTime);
		firstOffset = firstSession.DateToIndex(base.StartTime);
	}

	public override double[] ReadSamples(long start, long count, ReadOptions options)
	{
		int index;

		double[] result;

		// One extra sample is requested from each input, and the result is one shorter than the
		// shorter read. For count 100 with full reads, both inputs return 101 samples and 100
		// products come back. If one read is cut to 50, the result has 49.
		double[] secondSamples = secondSession.ReadSamples(secondOffset + start, count + 1, options);
		double[] firstSamples = firstSession.ReadSamples(firstOffset + start, count + 1, options);

		int length = Math.Min(secondSamples.Length, firstSamples.Length);

		if (length > 1)
		{
			result = new double[length - 1];

			for (index = 0; index < result.Length; index++)
			{
				double product = secondSamples[index] * firstSamples[index];
				result[index] = product;
			}

			return result;
		}

		return new double[0];
	}
}
