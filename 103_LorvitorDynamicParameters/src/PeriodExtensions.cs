using Lorvitor.ComponentModel;

namespace Lorvitor.DynamicParameters
{
    internal static class PeriodExtensions
    {
        /// <summary>
        /// Period.Overlaps with a choice of ends: greedy counts periods that only touch at an end; not greedy is
        /// Period.Overlaps, which needs
        /// shared time.
        /// </summary>
        public static bool Overlaps(this Period period, Period other, bool greedy)
        {
            return greedy ? period.To >= other.From && other.To >= period.From : period.Overlaps(other);
        }
    }
}
