/*
 * Adds two input sessions point by point. Each read requests count+1 samples from both inputs,
 * offset so index 0 falls at this session's StartTime. It returns one value fewer than the shorter
 * read, or an empty array when fewer than two samples arrive.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class TwoInputSumSession : MultipleInputSession
{
  private readonly ISession _thoraxSession;

  private readonly ISession _abdomenSession;

  private readonly long _abdomenStart;

  private readonly long _thoraxStart;

  public TwoInputSumSession(ISession thoraxSession, ISession abdomenSession) : base(new[] { thoraxSession, abdomenSession })
  {
    _thoraxSession = thoraxSession;
    _abdomenSession = abdomenSession;
    _abdomenStart = _abdomenSession.DateToIndex(StartTime);
    _thoraxStart = _thoraxSession.DateToIndex(StartTime);
  }

  public override double[] ReadSamples(long index, long count, ReadOptions options)
  {
    double[] abdomen = _abdomenSession.ReadSamples(_abdomenStart + index, count + 1, options);
    double[] thorax = _thoraxSession.ReadSamples(_thoraxStart + index, count + 1, options);

    int max = Math.Min(abdomen.Length, thorax.Length);

    if (max > 1)
    {
      // With both reads full, count 100 gives 101 samples each and 100 sums; the last read sample
      // is not used.
      double[] result = new double[max - 1];

      for (int i = 0; i < result.Length; i++)
      {
        double sum = abdomen[i] + thorax[i];
        result[i] = sum;
      }

      return result;
    }
    else
      return new double[0];
  }
}
