/*
 * Collects named periods, added either directly or parsed from a content string, and renders them
 * as a comma-separated list of "named:<period>" entries.
 */
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.ParameterLibrary.Core
{
    /// <summary>
    /// Encapsulates the definition required to filter on named periods.
    /// </summary>
    public class NameBasedFilter : IFilterDef
    {
        public NameBasedFilter()
        {
            _content = new List<NamedPeriod>();
        }

        private List<NamedPeriod> _content;

        /// <summary>
        /// The period part is the NamedPeriod's own string form.
        /// </summary>
        private static string NamedToString(NamedPeriod named)
        {
            return string.Format("{0}:{1}", "named", named);
        }

        public void By(string definition)
        {
            // The definition is parsed at once through the named-period factory, so malformed text
            // fails here rather than at rendering.
            _content.Add(Periods.NamedPeriods.FromContent(definition));
        }

        public void By(NamedPeriod named)
        {
            _content.Add(named);
        }

        public bool IsEmpty
        {
            get { return _content.Count == 0; }
        }

        /// <summary>
        /// No periods yields an empty string; callers check IsEmpty to decide whether to include
        /// this part.
        /// </summary>
        public string AsFilterDefinition()
        {
            return string.Join(",", _content.Select(NamedToString));
        }
    }
}
