/*
 * Each unit carries a numeric value: 100, 1,000, 1,000,000, or 1 for UNSPECIFIED.
 */
namespace QuadeZo.ObtaVo.Models
{
    public enum Dimension : int
    {
        PERCENT = 100,
        MILLIVOLTS = 1_000,
        MICROVOLTS = 1_000_000,
        UNSPECIFIED = 1
    }
}
