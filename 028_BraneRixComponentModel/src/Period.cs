using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines a period composed of a start and an end date.
    /// </summary>
    [Serializable]
    public class Period : IComparable<Period>, IComparable, IFilterDef
    {
        /// <summary>
        /// Empty period where From and To are both DateTime.MinValue.
        /// </summary>
        public static Period Empty
        {
            get
            {
                // A new instance is returned on each access, so callers can change one without
                // affecting others.
                return new Period(DateTime.MinValue, DateTime.MinValue);
            }
        }

        public static Period Any
        {
            get
            {
                // The widest possible period, from MinValue to MaxValue.
                return new Period(DateTime.MinValue, DateTime.MaxValue);
            }
        }

        public bool IsEmpty
        {
            // A period is empty when it has zero length at any point in time, not only when it
            // equals Empty.
            get { return To == From; }
        }

        /// <summary>
        /// Initializes a period with a start and an end.
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public Period(DateTime from, DateTime to)
        {
            From = from;
            To = to;
        }

        public Period(Period src)
        {
            From = src.From;
            To = src.To;
        }

        public Period(DateTime from, TimeSpan duration)
        {
            From = from;
            // Adding a duration past DateTime limits throws ArgumentOutOfRangeException.
            To = from + duration;
        }

        // Initializes the relation predicates
        static Period()
        {
            // The relation maps must exist before any relation method runs, because they dispatch
            // through the dictionaries.
            InitializeRelations();
            InitializeLinkRelations();
        }

        /// <summary>
        /// Generic delegate for predicates on periods relations.
        /// </summary>
        /// <param name="p0">The first period to check for</param>
        /// <param name="p1">The second period to check for</param>
        /// <returns>Indication is predica formula was true for given periods.</returns>
        private delegate Boolean Relationship(Period p0, Period p1);

        /// <summary>
        /// Generic delegate for predicates on periods link relations.
        /// </summary>
        /// <param name="p0">The first period to check for</param>
        /// <param name="p1">The second period to check for</param>
        /// <param name="duration">The duration period to use</param>
        /// <returns></returns>
        private delegate Boolean LinkRelationship(Period p0, Period p1, TimeSpan duration);

        /// <summary>
        /// Predicates to match period relations.
        /// </summary>
        private static Dictionary<Relation, Relationship> relationMap;

        /// <summary>       
        /// Predicates to match period link relations.
        /// </summary>
        private static Dictionary<LinkRelation, LinkRelationship> linkRelationMap;

        private static LinkRelationship anyToEnd;

        private static LinkRelationship anyToStart;

        private static LinkRelationship anyToCenterToStart;
        private static LinkRelationship anyToCenterToEnd;

        private static Relationship overlaps;

        private static Relationship startsIn;

        private static Relationship endsIn;

        private static Relationship contains;

        private static Relationship touches;

        private static Relationship attachedToEnd;

        private static Relationship attachedToStart;

        private static Relationship attachedTo;

        private static Boolean AnyToEnd(Period a, Period b, TimeSpan duration)
        {
            // b matches when its start lies in a extended past its end by duration; for a
            // 10:00-11:00 and 5 minutes the window is 10:00-11:05.
            return b.IsRelatedTo(new Period(a.From, a.To + duration), Relation.StartsIn);
        }

        private static Boolean AnyToStart(Period a, Period b, TimeSpan duration)
        {
            // The window starts at a.From and lasts duration, regardless of a's own end.
            return b.IsRelatedTo(new Period(a.From, a.From + duration), Relation.StartsIn);
        }

        private static Boolean AnyToCenterToStart(Period a, Period b, TimeSpan duration)
        {
            // Halving the total seconds keeps the center within one-second precision; for
            // 10:00-11:00 it is 10:30.
            DateTime center = a.From + TimeSpan.FromSeconds(a.Duration.TotalSeconds / 2);

            return b.IsRelatedTo(new Period(center, center + duration), Relation.StartsIn);
        }

        private static Boolean AnyToCenterToEnd(Period a, Period b, TimeSpan duration)
        {
            // The window begins at a's end, not its center, despite the name.
            return b.IsRelatedTo(new Period(a.To, a.To + duration), Relation.StartsIn);
        }

        private static Boolean Overlaps(Period a, Period b)
        {
            // A zero-length period has no interior, so shared boundaries count; otherwise periods
            // that merely touch would never overlap it.
            if (a.From == a.To || b.From == b.To)
            {
                return a.To >= b.From && b.To >= a.From;
            }

            // For non-empty periods, touching ends do not count as overlap: 10:00-11:00 and
            // 11:00-12:00 do not overlap.
            return a.To > b.From && b.To > a.From;
        }

        private static Boolean StartsIn(Period a, Period b)
        {
            // The start is half-open, so a period starting exactly at b.To is not inside b.
            return a.From >= b.From && a.From < b.To;
        }

        private static Boolean EndsIn(Period a, Period b)
        {
            // The end is half-open at the other side, so a period ending exactly at b.From is not
            // inside b.
            return a.To > b.From && a.To <= b.To;
        }

        private static Boolean Contains(Period a, Period b)
        {
            // a lies within b, inclusive on both ends; despite the method name, a is the contained
            // period.
            return a.From >= b.From && a.To <= b.To;
        }

        private static Boolean Touches(Period a, Period b)
        {
            //
            // Touches(a, b)   [---a---]
            //                       [---b---]
            //
            return a.To >= b.From && b.To >= a.From;
        }

        private static Boolean AttachedToEnd(Period a, Period b)
        {
            //
            // AttachedToEnd(a, b)   [---a---]
            //                                [---b---]                           
            //
            return a.To == b.From;
        }

        private static Boolean AttachedToStart(Period a, Period b)
        {
            return a.From == b.To;
        }

        private static Boolean AttachedTo(Period a, Period b)
        {
            return a.To == b.From || a.From == b.To;
        }

        /// <summary>
        /// Initializes the period-relations
        /// </summary>
        private static void InitializeRelations()
        {
            relationMap = new Dictionary<Relation, Relationship>
                              {
                                  { Relation.Overlaps, overlaps ?? (overlaps = Overlaps) },
                                  { Relation.StartsIn, startsIn ?? (startsIn = StartsIn) },
                                  { Relation.EndsIn, endsIn ?? (endsIn = EndsIn) },
                                  { Relation.LiesWithin, contains ?? (contains = Contains) },
                                  { Relation.Touches, touches ?? (touches = Touches) },
                                  { Relation.AttachedToStart, attachedToEnd ?? (attachedToEnd = AttachedToEnd) },
                                  { Relation.AttachedToEnd, attachedToStart ?? (attachedToStart = AttachedToStart) },
                                  { Relation.AttachedTo, attachedTo ?? (attachedTo = AttachedTo) }
                              };
        }

        private static void InitializeLinkRelations()
        {
            linkRelationMap = new Dictionary<LinkRelation, LinkRelationship>
                                  {
                                      { LinkRelation.Any, anyToEnd ?? (anyToEnd = AnyToEnd) },
                                      { LinkRelation.StartOf, anyToStart ?? (anyToStart = AnyToStart) },
                                      { LinkRelation.Center, anyToCenterToStart ?? (anyToCenterToStart = AnyToCenterToStart) },
                                      { LinkRelation.EndOf, anyToCenterToEnd ?? (anyToCenterToEnd = AnyToCenterToEnd) }
                                  };
        }

        public Period Clone()
        {
            return new Period(From, To);
        }

        public override string ToString()
        {
            return string.Format("{{ From: {0}, To: {1}, Duration: {2} }}", From, To, Duration);
        }

        public Period ShiftedBy(TimeSpan shift)
        {
            if (shift > TimeSpan.Zero)
            {
                // The end is clamped at MaxValue instead of overflowing, but From + shift can
                // still throw near MaxValue.
                return new Period(From + shift, DateTime.MaxValue - To > shift ? To + shift : DateTime.MaxValue);
            }
            else if (shift < TimeSpan.Zero)
            {
                // The start is clamped at MinValue, but To + shift can still throw near MinValue.
                return new Period(DateTime.MinValue - From < shift ? From + shift : DateTime.MinValue, To + shift);
            }
            return Clone();
        }

        public virtual DateTime From
        {
            get;
            protected set;
        }

        public virtual DateTime To
        {
            get;
            protected set;
        }

        /// <summary>
        /// Tells whether the period stands for a whole recording (WholeRecordingPeriod says yes).
        /// </summary>
        public virtual bool IsWholeRecording
        {
            get { return false; }
        }

        public DateTime Center
        {
            get { return From + TimeSpan.FromSeconds(Duration.TotalSeconds / 2); }
        }

        public TimeSpan Duration
        {
            get
            {
                // Negative when To is before From; nothing here enforces From <= To.
                return To - From;
            }
            set
            {
                // Setting the duration moves To and keeps From fixed.
                To = From + value;
            }
        }

        public Boolean Overlaps(Period other)
        {
            return relationMap[Relation.Overlaps](this, other);
        }

        public Boolean IsFollowedBy(Period other, TimeSpan duration, LinkRelation relation)
        {
            // A LinkRelation value outside the map throws KeyNotFoundException.
            return linkRelationMap[relation](this, other, duration);
        }

        public Boolean IsRelatedTo(Period other, Relation relation)
        {
            return relationMap[relation](this, other);
        }

        public Boolean IsRelatedToAnyOf(Periods periods, Relation relation)
        {
            return periods.Any(p => IsRelatedTo(p, relation));
        }

        public static Boolean AreWithinDuration(Period first, Period second, ComparisonRelation relation, TimeSpan duration)
        {
            Relationship relationship;
            switch (relation)
            {
                case ComparisonRelation.OnsetToOnset:
                    // OnsetToOnset uses the window starting at first.From, and AnyToOnset uses the
                    // whole first period extended past its end by duration.
                    relationship = (p0, p1) => anyToStart(p0, p1, duration);
                    break;
                case ComparisonRelation.AnyToOnset:
                    relationship = (p0, p1) => anyToEnd(p0, p1, duration);
                    break;
                case ComparisonRelation.EndToOnset:
                    // EndToOnset uses the window starting at the first period's end.
                    relationship = (p0, p1) => anyToCenterToEnd(p0, p1, duration);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("relation");
            }

            return relationship(first, second);
        }

        public static Period Union(Period a, Period b)
        {
            // This gives the enclosing hull even when the periods are disjoint, so the gap is
            // included.
            DateTime first = b.From < a.From ? b.From : a.From;

            DateTime second = b.To > a.To ? b.To : a.To;

            return new Period(first, second);
        }

        public Periods ComplementOf(Period other)
        {
            // ||------other------||
            // |1---needed---2|
            // |-------------------------this------------------------|
            // 1 = [this.From, other.From)
            // 2 = (other.To, this.To]
            Periods diffs = new Periods();
            // With no overlap, this period is returned whole and not copied.
            if (!Overlaps(other))
            {
                diffs.Add(this);
            }
            else
            {
                if (From < other.From)
                {
                    diffs.Add(new Period(From, other.From));
                }

                if (other.To < To)
                {
                    // Pieces are at most two; an other that covers this entirely gives an empty
                    // list.
                    diffs.Add(new Period(other.To, To));
                }
            }
            return diffs;
        }

        /// <summary>
        /// Checks if the time is within the period. 
        /// If it is then returns true; otherwise false.
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public Boolean Contains(DateTime time)
        {
            // Both ends are inclusive, unlike StartsIn and EndsIn.
            return time >= From && time <= To;
        }

        /// <summary>
        /// Returns a filter definition that can be used for decoding data sets.
        /// </summary>
        /// <returns>Should return a string that another person can' decode,
        /// but a filter-definition class can accept and decode.</returns>
        String IFilterDef.AsFilterDefinition()
        {
            // Return format "FromYYYYMMDD00:00:00:00TOYYYYMMDD00:00:00:00"
            return string.Concat("From", From.ToCompactISOString(true), "To", To.ToCompactISOString(true));
        }

        public static Period operator &(Period a, Period b)
        {
            if (!a.Overlaps(b))
            {
                // Periods that only touch give Empty, which sits at MinValue, not at the touching
                // point.
                return Period.Empty;
            }

            DateTime intersectionStart = a.From > b.From ? a.From : b.From;
            DateTime intersectionEnd = a.To < b.To ? a.To : b.To;

            return new Period(intersectionStart, intersectionEnd);
        }
        public static Periods operator |(Period first, Period second)
        {
            Periods periods = new Periods();

            if (first.Overlaps(second))
            {
                // Merge needs touching periods, and overlap implies touching, so this cannot
                // throw.
                periods.Add(Period.Merge(first, second));
            }
            else
            {
                periods.Add(first);
                periods.Add(second);
            }

            return periods;
        }

        public static Period Merge(Period a, Period b)
        {
            if (!a.IsRelatedTo(b, Relation.Touches))
            {
                // Periods separated by a gap are rejected; touching ones at a shared boundary
                // merge.
                throw new Exception("Cannot merge not touching periods.");
            }

            DateTime from = b.From < a.From ? b.From : a.From;

            DateTime to = b.To > a.To ? b.To : a.To;

            return new Period(from, to);
        }

        Int32 IComparable.CompareTo(Object obj)
        {
            // A non-Period argument throws InvalidCastException, and null gives a
            // NullReferenceException.
            return this.CompareTo((Period)obj);
        }

        public Int32 CompareTo(Period other)
        {
            // Ordered by start, then by end.
            Int32 result = this.From.CompareTo(other.From);

            if (result == 0)
            {
                result = this.To.CompareTo(other.To);
            }

            return result;
        }

        #region Enumerations

        /// <summary>
        /// Defines a link relation between two periods.
        /// </summary>
        /// <remarks>
        /// All method parameters and infix expression are always assigned following the convention
        /// relation(a, b, with duration) where key 'a' is considered to be the man in the middle, the key and 'b' extending it.
        /// For instance :
        /// period1 = [ --- a --- ]
        /// period2 = [--- b --- [
        /// With link relation Any, equivalent to :
        /// period1.IsFollowedBy(period2, LinkRelation.Any) <=>
        /// a.IsFollowedBy(b, LinkRelation.Any) <=>
        /// Relation(a, b, LinkRelation.Any) :
        /// Will match the 'b' period if it overlaps anything on the 'a' period.
        /// period1 = [ --- a --- ]
        /// period2 =      [--- b --- [
        /// </remarks>
        public enum LinkRelation
        {
            /// <summary>
            /// Any portion of period 2 that lies in within period 1 (including shared start and end boundaaries).
            /// </summary>
            Any,

            /// <summary>
            /// Only the start of period 2 that lies within period 1 (including shared start and end boundaaries).
            /// </summary>
            StartOf,

            /// <summary>
            /// Only the center of period 2 that lies within period 1 (including shared start and end boundaaries).
            /// </summary>
            Center,

            /// <summary>
            /// Only the end of period 2 that lies within period 1 (including shared start and end boundaaries).
            /// </summary>
            EndOf
        }

        /// <summary>
        /// Defines a relation type between two periods.
        /// </summary>
        /// <remarks>
        /// All method parameters and infix expression are always assigned following the convention
        /// relation(a, b) where character 'a' is considered to be the man in the middle, the character and 'b' above and beyond it.
        /// For instance :
        /// period1 = [ --- a --- ]
        /// period2 = [--- b --- [
        /// With relation Overlaps, equivalent to :
        /// period1.Overlaps(period2) <=> a.IsRelatedTo(b, Relation.Overlaps) <=> Relation(a, b) : Will match no matters
        /// what period overlaps the other.
        /// period1 = [ --- a --- ]
        /// period2 =      [--- b --- [
        /// </remarks>
        public enum Relation
        {
            /// <summary>
            /// Matches if the target period overlaps any where in the supplied period.
            /// </summary>
            Overlaps = 0,

            /// <summary>
            /// Matches if a target start-period lies within the supplied period.
            /// </summary>
            StartsIn = 1,

            /// <summary>
            /// Matches if the target period end lies within the supplied period.
            /// </summary>
            EndsIn = 2,

            /// <summary>
            /// Matches if the target period fits within the bounds of the supplied period.
            /// </summary>
            LiesWithin = 3,

            /// <summary>
            /// Matches if the target-period touches the supplied period.
            /// </summary>
            Touches = 4,

            /// <summary>
            /// Matches if the target period's end matches the start of the supplied period.
            /// </summary>
            AttachedToStart = 8,

            /// <summary>
            /// Matches if the target period's start matches the end of the supplied period.
            /// </summary>
            AttachedToEnd = 16,

            /// <summary>
            /// Matches if the specified period's start or end matches any of the supplied period.
            /// </summary>
            AttachedTo = AttachedToStart | AttachedToEnd
        }

        /// <summary>
        /// Translates to a compare/test used for period-markers.
        /// </summary>
        /// <remarks>
        /// Defines which parts the tested-periods to test relationship on; if the two periods are within a specified time (duration).
        /// </remarks>
        public enum ComparisonRelation
        {
            /// <summary>
            /// Used to test if the Start-of-Period is contained within a supplied period.
            /// </summary>
            OnsetToOnset,

            /// <summary>
            /// Used to test if the either the period-start or period-end is contained within a supplied period.
            /// </summary>
            AnyToOnset,

            /// <summary>
            /// Used to test if the period-end is contained within a supplied period.
            /// </summary>
            EndToOnset,
        }

        #endregion Enumerations
    }
}
