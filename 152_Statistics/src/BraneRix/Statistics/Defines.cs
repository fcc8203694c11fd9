using Lorvitor.ComponentModel;

namespace BraneRix.Statistics
{
    internal sealed class PeriodContext
    {
        private PeriodInfo Period;
        private string Event;
        private bool Duration;

        public PeriodContext(
            PeriodInfo period,
            string evt,
            bool duration)
        {
            this.Period = period;
            this.Event = evt;
            this.Duration = duration;
        }
    }


    internal sealed class RelationWrapper
    {
        private Period.Relation Relation;

        public RelationWrapper(Period.Relation rel)
        {
            this.Relation = rel;
        }

        /// <summary>
        /// A wrapper can be used wherever a Period.Relation is expected. Converting a null wrapper
        /// throws NullReferenceException.
        /// </summary>
        public static implicit operator Period.Relation(RelationWrapper rel)
        {
            return rel.Relation;
        }
    }
}
