// Written from its callers: the other half of PeriodBasedFilter.TrimmedPeriod, the
// offsets its constructors set and its ToString reads.
namespace Lorvitor.ParameterLibrary.Core
{
    public partial class PeriodBasedFilter
    {
        private sealed partial class TrimmedPeriod
        {
            private int GetDayOffset() { return _dayOffset; }

            private void SetDayOffset(int value) { _dayOffset = value; }

            private int GetTrimDayOffset() { return _trimDayOffset; }

            private void SetTrimDayOffset(int value) { _trimDayOffset = value; }

            private int GetHourOffset() { return _hourOffset; }

            private void SetHourOffset(int value) { _hourOffset = value; }
        }
    }
}
