/*
 * Describes one method by ID and label and reports which filters it accepts.
 */
using System.Collections.Generic;

namespace BraneRix.Statistics.ParameterLibrary
{
    public class MethodInfo
    {
        private string id;
        private string label;
        public MethodInfo(string id, string label)
        {
            this.id = id;
            this.label = label;
        }
        public string ID
        {
            get
            {
                return id;
            }
        }
        public string Label
        {
            get
            {
                return label;
            }
        }
        /// <summary>
        /// Builds a fresh one-element array on every call, offering a single ByMarker filter
        /// whatever the ID, so callers may change it freely.
        /// </summary>
        public FilterInfo[] ListFilters()
        {
            List<FilterInfo> list = new List<FilterInfo>();
            list.Add(new FilterInfo(k.ce(-408936513), FilterType.ByMarker));
            return list.ToArray();
        }
    }
}
