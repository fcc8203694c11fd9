/*
 * Enumerates the dongle kinds, with None as the zero default.
 */
namespace BraneRix.Licensing
{
  public enum DongleType
  {
    None = 0,
    BraneRix = 1,
    EVRALIX = 2
  }
}
