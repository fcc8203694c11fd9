/*
 * Declares an empty dongle class with only a parameterless constructor.
 */
using Sentinel.SuperPro;

namespace BraneRix.Licensing
{
  public class SentinelSuperProDongle
  {
    public SentinelSuperProDongle()
    {
    }
  }
}
