/*
 * Holds a histogram's start, bin and area together with the signal filter it applies to. It
 * renders them as one definition made of the signal filter's setting text, the parameter pattern
 * and the three numbers.
 */
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary.Core
{
    public class HistogramSignalBasedFilter
    {
        private double _start;
        private double _bin;
        private double _area;
        private SignalBasedFilter _filter;

        internal HistogramSignalBasedFilter(SignalBasedFilter filter, double start, double bin, double area)
        {
            _start = start;
            _bin = bin;
            _area = area;
            _filter = filter;
        }

        internal string AsFilterDefinition()
        {
            // The numbers are formatted by string.Format with the current culture.
            return string.Format(HistogramStrings.HistogramSignalBasedFilter, _filter.AsFilterSettingDefinition(), CommonStrings.ParameterRegexPattern, _start, _bin, _area);
        }
    }
}
