using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Periods;

namespace Lorvitor.ParameterLibrary.Core
{
    /// <summary>
    /// Represents a name based filter that restricts parameter evaluation to marker instances
    /// matching the filter's defined conditions.
    /// </summary>
    public class NameBasedFilter: IFilterDef
    {
        private List<NamedPeriod> periods;
        
        /// <summary>
        /// Instantiates a name based filter object.
        /// </summary>
        public NameBasedFilter()
        {
            this.periods = new List<NamedPeriod>();
        }

        /// <summary>
        /// Each named period is prefixed with '?' and NamedPeriods.PrefixForList; several periods
        /// are joined with commas.
        /// </summary>
        private static string WrapNamedPeriod(NamedPeriod period)
        {
            return string.Format(@"?{0}{1}", NamedPeriods.PrefixForList, period);
        }

        public void By(string definition)
        {
            periods.Add(NamedPeriods.FromContent(definition));
        }

        public void By(NamedPeriod named)
        {
            periods.Add(named);
        }

        /// <summary>
        /// Indicates whether a name based filter is in its initaial state and has not been modified with
        /// filter configuration methods.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return this.periods.Count == 0;
            }
        }
        
        /// <summary>
        /// With no periods this returns an empty string, and PeriodBasedFilter relies on that
        /// through IsEmpty.
        /// </summary>
        public string AsFilterDefinition()
        {
            return string.Join(",", periods.Select(WrapNamedPeriod));
        }
    }
}
