// Written for this build: the generic pair the callers name (Pair<,> with First and Second, used under
// `using Lorvitor.ComponentModel;` by 153, 156 and others) is in no part.
namespace Lorvitor.ComponentModel
{
  public class Pair<TFirst, TSecond>
  {
    public Pair() { }

    public Pair(TFirst first, TSecond second)
    {
      First = first;
      Second = second;
    }

    public TFirst First { get; set; }
    public TSecond Second { get; set; }
  }
}
