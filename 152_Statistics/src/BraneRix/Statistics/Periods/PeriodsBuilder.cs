/*
 * Builds a set of time periods from a list of requirements (fixed periods, period statistics,
 * signal types, expressions and nested builders) that is evaluated only when CreatePeriods is
 * called. The & operators never change a builder; each one returns a new builder whose requirement
 * list is a copy with one more entry. CreatePeriods folds the requirements in order against the
 * limiting periods, using AndWith or the & operator. It then replaces the list with the single
 * result, so later calls start from that result. Expansion shifts widen the periods found for
 * expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.Statistics.Periods
{
    using Periods = Lorvitor.ComponentModel.Periods;
    public class PeriodsBuilder : IPeriodsBuilder
    {
        /// <summary>
        /// Holds Periods, PeriodStatistics, SignalType, Expression and IPeriodsBuilder entries;
        /// after CreatePeriods it holds only the last result.
        /// </summary>
        readonly List<object> _Requirements;

        /// <summary>
        /// Added to every evaluated expression with &amp;; null means no filter.
        /// </summary>
        readonly SignalType _SignalFilter;

        /// <summary>
        /// Negative shifts add up here and positive ones in _ExpansionB, so both edges can be
        /// widened separately.
        /// </summary>
        TimeSpan _ExpansionA = TimeSpan.Zero;
        TimeSpan _ExpansionB = TimeSpan.Zero;

        public PeriodsBuilder(Period period) {
            _Requirements = new List<object>{
                new Periods(period)
            };
        }
        public PeriodsBuilder(Periods periods) {
            _Requirements = new List<object>{
                new Periods(periods)
            };
        }
        public PeriodsBuilder(PeriodStatistics periods) {
            _Requirements = new List<object>{
                periods
            };
        }
        /// <summary>
        /// The private constructor does not copy expansions, so they are copied here;
        /// WithSignalType and the operators create builders with zero expansions.
        /// </summary>
        public PeriodsBuilder(PeriodsBuilder src)
            : this(src._Requirements, src._SignalFilter)
        {
            _ExpansionA = src._ExpansionA;
            _ExpansionB = src._ExpansionB;
        }
        /// <summary>
        /// Periods and builders are deep-copied so the new builder cannot change the source's
        /// entries; other objects are shared and added only if an equal one is not already present.
        /// </summary>
        private PeriodsBuilder(IEnumerable<object> src, SignalType filter) {
            _SignalFilter = filter;
            _Requirements = new List<object>();
            foreach (var it in src) {
                if (it is Periods) {
                    _Requirements.Add(new Periods((Periods)it));
                } else if (it is PeriodsBuilder) {
                    _Requirements.Add(new PeriodsBuilder((PeriodsBuilder)it));
                } else if ( ! _Requirements.Contains(it)) {
                    _Requirements.Add(it);
                }
            }
        }

        internal PeriodsBuilder WithSignalType(SignalType signal) {
            return new PeriodsBuilder(_Requirements, signal);
        }

        /// <summary>
        /// Example: shifts of -5s, +3s and -2s give _ExpansionA = -7s and _ExpansionB = +3s; a zero
        /// shift is ignored.
        /// </summary>
        public void AddExpansion(TimeSpan shift)
        {
            if(shift<TimeSpan.Zero)
            {
                _ExpansionA += shift;
            }
            else if(shift>TimeSpan.Zero)
                _ExpansionB += shift;
        }

        public Periods CreatePeriods(IMarkerQuery perspective, ISignals signals, Periods limitingPeriods)
        {
            Periods result = null;
            // The first requirement is combined with limitingPeriods and each later one with the
            // running result.
            foreach (var it in _Requirements.ToArray()) {
                if (it is Periods) {
                    result = result == null
                        ? PlusExpandingPeriods((Periods)it, limitingPeriods)
                        : PlusExpandingPeriods((Periods)it, result);
                } else if (it is IPeriodsBuilder) {
                    var bp = ((IPeriodsBuilder)it).CreatePeriods(perspective, signals, limitingPeriods);
                    if (result == null) {
                        result = bp;
                    } else {
                        result.AndWith(bp);
                    }
                } else if (it is PeriodStatistics) {
                    var ps = (PeriodStatistics)it;
                    result = result == null
                        ? PlusExpandingPeriods(new Periods(ps.Content), limitingPeriods)
                        : PlusExpandingPeriods(new Periods(ps.Content), result);
                } else {
                    if (it is SignalType) {
                        var signal = signals[(SignalType)it];
                        if (signal == null) {
                            // An unknown signal type makes the whole result empty and stops
                            // evaluating the other requirements.
                            result = new Periods(); break;
                        }
                        var media = signal.Sessions.ToPeriods();
                        if (result == null) {
                            // The first signal's sessions become the result as they are, without
                            // combining them with limitingPeriods.
                            result = media; continue;
                        }
                        result.AndWith(media);
                    }
                    if (it is Expression) {
                        result = result == null
                            ? PlusExpandingPeriods(perspective, (Expression)it, limitingPeriods)
                            : PlusExpandingPeriods(perspective, (Expression)it, result);
                    }
                }
            }
            // The list is replaced by the result (which may be null), so a second call does not
            // run the finds again.
            _Requirements.Clear();
            _Requirements.Add(result);
            return result;
        }
        /// <summary>
        /// Modifies one of its two arguments: the one with more entries receives AndWith of the
        /// other and is returned. Example: src with 3 entries and limit with 5 gives
        /// limit.AndWith(src); with equal counts src is modified. A null src gives a copy of limit.
        /// </summary>
        Periods PlusExpandingPeriods(Periods src, Periods limit)
        {
            if (src == null) {
                src = new Periods(limit);
            } else {
                var big = src.Count >= limit.Count
                    ? src
                    : limit;
                var small
                    = src.Count < limit.Count
                    ? src
                    : limit;
                big.AndWith(small);
                src = big;
            }
            return src;
        }
        Periods PlusExpandingPeriods(IMarkerQuery marker, Expression expression, Periods limitingPeriods) {
            Periods found;
            // For an inverted expression, the negated expression is searched and the matches are
            // then inverted, so the signal filter applies to the search.
            if (expression.IsInverted) {
                Expression R = _SignalFilter == null
                             ? ! expression
                             : ! expression & _SignalFilter;
                found = NegativeInverseExpandFind(marker, R, limitingPeriods);
            } else {
                Expression R = _SignalFilter == null
                             ? expression
                             : expression & _SignalFilter;
                found = MainExpandFind(marker, R, limitingPeriods);
            }
            return found;
        }

        Periods NegativeInverseExpandFind(IMarkerQuery marker, Expression expression, Periods limitingPeriods)
        {
            var found = marker.Find(limitingPeriods, Period.Relation.LiesWithin, expression).ToPeriods();
            found = PlusTimeShift(found);

            // The matches are inverted across the span that encloses the limits, and the result is
            // clipped back to limitingPeriods with &.
            return found.Inverted(limitingPeriods.Enclosing) & limitingPeriods;
        }

        Periods MainExpandFind(IMarkerQuery marker, Expression expression, Periods limitingPeriods)
        {
            var found = marker.Find(limitingPeriods, Period.Relation.LiesWithin, expression).ToPeriods();

            return PlusTimeShift(found) & limitingPeriods;
        }

        /// <summary>
        /// Each non-zero expansion is applied with ExpandEach, the negative one first.
        /// </summary>
        Periods PlusTimeShift(Periods src)
        {
            Periods result = src;

            if(_ExpansionA!= TimeSpan.Zero)
                result = result.ExpandEach(_ExpansionA);

            if (_ExpansionB != TimeSpan.Zero)
                result = result.ExpandEach(_ExpansionB);
            return result;
        }

        /// <summary>
        /// Goes through the private constructor, so the addition is copied or deduplicated like
        /// every other entry.
        /// </summary>
        static PeriodsBuilder PlusRequirementObject(PeriodsBuilder src, object addition) {
            return new PeriodsBuilder(new List<object>(src._Requirements) { addition }, src._SignalFilter);
        }

        public static PeriodsBuilder operator &(PeriodsBuilder builder, Period period) {
            return builder & new Periods(period);
        }
        public static PeriodsBuilder operator &(Period period, PeriodsBuilder builder) {
            return builder & period;
        }
        public static PeriodsBuilder operator &(PeriodsBuilder builder, Periods periods) {
            return PlusRequirementObject(builder, new Periods(periods));
        }
        public static PeriodsBuilder operator &(Periods periods, PeriodsBuilder builder) {
            return builder & periods;
        }
        public static PeriodsBuilder operator &(PeriodsBuilder builder, Expression expression) {
            // An ExpressionSet is split into its flattened AND parts, each added as its own
            // requirement, so each part is searched and combined separately.
            if (expression is ExpressionSet) {
                var R = builder;
                foreach (var sub in ((ExpressionSet)expression).FlattenedAND) {
                    R = PlusRequirementObject(R, sub);
                }
                return R;
            }
            return PlusRequirementObject(builder, expression);
        }
        public static PeriodsBuilder operator &(Expression expression, PeriodsBuilder builder) {
            return builder & expression;
        }
        public static PeriodsBuilder operator & (PeriodsBuilder src, IPeriodsBuilder addition) {
            return PlusRequirementObject(src, addition);
        }
    }
}
