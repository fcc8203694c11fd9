/*
 * Wraps a session and returns its samples for the requested range with every value negated, in
 * place in the array the inner session returned.
 */
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
  public class InvertedSession : DerivedSession
  {
    public InvertedSession(ISession session)
      :base(session)
    {
      
    }

    public override double[] ReadSamples(long index, long length, ReadOptions options)
    {
      var data = Session.ReadSamples(index, length, options);
      for (var i = 0; i < data.Length; i++)
        data[i] = -data[i];
      return data;
    }
  }
}
