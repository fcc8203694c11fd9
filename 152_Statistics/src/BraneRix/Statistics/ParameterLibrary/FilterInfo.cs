/*
 * Pairs a display label with the FilterType it selects; MethodInfo.ListFilters hands these out to
 * describe the filters a method offers, and both values are fixed at construction.
 */
using System;

namespace BraneRix.Statistics.ParameterLibrary
{
    public class FilterInfo
    {
        private string label;
        private FilterType type;
        public FilterInfo(string label, FilterType type)
        {
            this.label = label;
            this.type = type;
        }
        public string Label
        {
            get
            {
                return label;
            }
        }
        public FilterType Type
        {
            get
            {
                return type;
            }
        }
    }
}
