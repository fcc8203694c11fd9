/*
 * A Period built from an existing period and tagged with data.
 */
namespace Lorvitor.ComponentModel
{
  public class DataPeriod<T> : Period
  {
    public DataPeriod(T data, Period period) : base(period)
    {
      this.Data = data;
    }

    public T Data { get; private set; }
  }
}
