// Written from its callers: the generic pair (Pair<,> with First and Second) they name under
// `using Lorvitor.ComponentModel;`.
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
