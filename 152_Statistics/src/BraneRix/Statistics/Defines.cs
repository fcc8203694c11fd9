/*
 * PeriodContext holds mutable state for period building: a period info, a named-period definition
 * string and a whole-recording flag. SetPeriod changes all three together and passes the enclosing
 * and named periods to the held PeriodInfo's Update call. RelationWrapper holds a Period.Relation
 * and converts back to it implicitly.
 */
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

        // Accessors written from PeriodsManager's calls: the period info, the named-period
        // definition (Event) and whether the whole (online) recording is active (Duration).
        public PeriodInfo GetInfo() => Period;
        public string GetNamedPeriodDef() => Event;
        public bool IsWholeRecording() => Duration;

        public void SetPeriod(Period enclosing, NamedPeriod named, string namedPeriodDef, bool wholeRecording)
        {
            Period.Update(enclosing, named);
            Event = namedPeriodDef;
            Duration = wholeRecording;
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
        /// A null wrapper throws NullReferenceException here because rel is dereferenced.
        /// </summary>
        public static implicit operator Period.Relation(RelationWrapper rel)
        {
            return rel.Relation;
        }
    }
}
