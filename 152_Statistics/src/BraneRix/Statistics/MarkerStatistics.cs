/*
 * Builds marker queries over a recording, filters the markers and turns them into counts and
 * periods. Each indexer and relation method returns a new MarkerStatistics that copies the current
 * expression, condition lists, result mode and relation and adds one more restriction, so a query
 * is built by chaining calls from the instance `Statistics` hands out. Nothing is searched until
 * `Items` or `Periods` is read. `ApplyConditions` then asks the marker query for candidates in the
 * analysis periods. It optionally merges touching markers, then removes markers that fail the
 * signal value, epoch and signal-filter conditions. Last, it passes the result through each link
 * or relation provider in the order they were added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.Statistics
{
    public partial class MarkerStatistics : IMarkerStatistics
    {
        private readonly Statistics _s;
        /// <summary>
        /// Lazily filled by `Periods` and then reused, so a given instance runs its `OnlyFirst`
        /// search only once.
        /// </summary>
        private PeriodStatistics _periodStatistics;
        private readonly Expression _expression;
        private readonly ResultMode _result;
        private readonly RelationWrapper _relation;
        private readonly List<Func<double, bool>> _conditions;
        private readonly List<Func<IEpoch, bool>> _epochConditions;
        private readonly List<SignalFilter> _signalsConditions;
        private readonly List<IFindResultProvider> _markersConditions;

        internal MarkerStatistics(Statistics s) : this(s, null)
        {
        }

        /// <summary>
        /// Starting state of a fresh query: every marker type, no conditions, all found markers,
        /// and the relation falls back to `StartsIn` when none is given.
        /// </summary>
        private MarkerStatistics(Statistics s, RelationWrapper relation) : this(s, Expression.All, new List<IFindResultProvider>(), new List<Func<double, bool>>(), new List<Func<IEpoch, bool>>(), new List<SignalFilter>(), ResultMode.AllFound, relation)
        {
        }

        /// <summary>
        /// Each sequence is copied into a new list, so adding a condition to a derived instance
        /// never changes the lists of the instance it came from.
        /// </summary>
        private MarkerStatistics(Statistics s, Expression expression, IEnumerable<IFindResultProvider> markersConditions, IEnumerable<Func<double, bool>> conditions, IEnumerable<Func<IEpoch, bool>> epochConditions, IEnumerable<SignalFilter> signalsConditions, ResultMode result, RelationWrapper relation)
        {
            _s = s;
            _expression = expression;
            _markersConditions = new List<IFindResultProvider>(markersConditions);
            _conditions = new List<Func<double, bool>>(conditions);
            _epochConditions = new List<Func<IEpoch, bool>>(epochConditions);
            _signalsConditions = new List<SignalFilter>(signalsConditions);
            _result = result;
            _relation = relation ?? new RelationWrapper(Period.Relation.StartsIn);
        }

        private Lorvitor.ComponentModel.Periods GetPeriods()
        {
            return _s.GetPeriods();
        }

        /// <summary>
        /// Maps each signal location carrying markers to the periods where that location's signal
        /// meets the value and epoch conditions. Markers without a key are skipped, and a location
        /// gets no entry when both searches return null.
        /// </summary>
        private Dictionary<SignalType, Lorvitor.ComponentModel.Periods> GetPeriodConditions(IEnumerable<Marker> markers)
        {
            Dictionary<SignalType, Lorvitor.ComponentModel.Periods> conditions = new Dictionary<SignalType, Lorvitor.ComponentModel.Periods>();

            foreach (var kv in from marker in markers
                where marker.Key != null
                group marker by marker.Key.Location into g
                select g)
            {
                Lorvitor.ComponentModel.Periods periods = kv.ToPeriods();
                // Every marker in the group shares this location, so the first marker is enough to
                // pick the signal.
                ISignal signal = _s.GetSignals()[kv.First().Key.Location];

                var conditionedPeriods = signal.FindPeriodsIn(periods, _conditions);
                var epochConditionedPeriods = signal.FindPeriodsIn(periods, _epochConditions);

                Lorvitor.ComponentModel.Periods periodsCondition = null;
                if (conditionedPeriods != null)
                {
                    periodsCondition = conditionedPeriods;
                }
                if (epochConditionedPeriods != null)
                {
                    if (periodsCondition == null)
                    {
                        periodsCondition = epochConditionedPeriods;
                    }
                    else
                    {
                        // Both kinds of condition apply, so the value periods are combined in
                        // place with the epoch periods through `AndWith`.
                        periodsCondition.AndWith(epochConditionedPeriods);
                    }
                }

                if (periodsCondition != null)
                {
                    conditions[kv.First().Key.Location] = periodsCondition;
                }
            }
            return conditions;
        }

        /// <summary>
        /// With `AllFound` every marker related to the analysis periods by the chosen relation is
        /// returned. Any other mode searches with `Touches`, merges the hits and extends the edge
        /// markers across adjacent markers before trimming back to the relation. The condition
        /// lists are applied after that.
        /// </summary>
        private IFindResult ApplyConditions(ResultMode result)
        {
            IFindResult ret;
            if (GetPeriods().IsEmpty)
            {
                // No analysis periods means nothing can match, so an empty container is returned
                // without querying.
                ret = new EventContainer();
            }
            else
            {
                if (result == ResultMode.AllFound)
                {
                    ret = _s.GetMarkerQuery().Find(GetPeriods(), (Period.Relation)_relation, _expression);
                }
                else
                {
                    // `Touches` also picks up markers that only border an analysis period, so the
                    // merge and `ApplyPreviousMerge` can join them with neighbours before the real
                    // relation is applied.
                    ret = _s.GetMarkerQuery().Find(GetPeriods(), Period.Relation.Touches, _expression);

                    if (ret.Count > 0)
                    {
                        ret = ret.Merged();

                        if (ret.Count > 0)
                        {
                            ApplyPreviousMerge(ref ret);
                        }
                    }
                }

                // Nothing was found, so no condition can narrow it further.
                if (ret.Count == 0)
                {
                    return ret;
                }

                var hasSignalsConditions = _conditions.Count + _epochConditions.Count > 0;
                // True only when signal filters are present.
                var hasMarkersConditions = _signalsConditions.Count > 0;

                if (hasSignalsConditions || hasMarkersConditions)
                {
                    var conditions = GetPeriodConditions(ret.ToMarkers());
                    var periodsConditions = GetPeriodsConditions(ret.ToMarkers());

                    if (hasSignalsConditions)
                    {
                        // Signal conditions were requested but no location produced periods, so no
                        // marker can satisfy them.
                        if (conditions.Keys.Count == 0)
                        {
                            return new EventContainer();
                        }

                        // Markers with no key, or at a location without condition periods, are
                        // kept. Others are removed when their period has no part inside their
                        // location's condition periods.
                        ret.RemoveIf(x => x.Key != null && conditions.ContainsKey(x.Key.Location) && !x.Period.FindPeriodsIn(conditions[x.Key.Location]).Any());
                    }

                    if (hasMarkersConditions)
                    {
                        if (periodsConditions.Count == 0)
                        {
                            return new EventContainer();
                        }

                        // Every remaining marker must fall at least partly in the periods left
                        // after all signal filters are intersected.
                        ret.RemoveIf(x => !x.Period.FindPeriodsIn(periodsConditions).Any());
                    }
                }

                foreach (var signalsCondition in _markersConditions)
                {
                    // Each provider receives the result by reference and may replace it, and
                    // providers run in the order the relation methods were called.
                    signalsCondition.Locate(_s.GetMarkerQuery(), _s.GetSignals(), ref ret);
                }
            }

            return ret;
        }

        /// <summary>
        /// Intersects the epochs each signal filter marks within the markers' periods. The first
        /// filter's periods are the starting point and every further filter narrows them through
        /// `AndWith`.
        /// </summary>
        private Lorvitor.ComponentModel.Periods GetPeriodsConditions(IEnumerable<Marker> markers)
        {
            if (_signalsConditions.Count == 0)
            {
                return new Lorvitor.ComponentModel.Periods();
            }
            var periods = markers.ToPeriods();

            Lorvitor.ComponentModel.Periods resultPeriods = null;
            foreach (var signalCondition in _signalsConditions)
            {
                var searchedPeriods = signalCondition.FindMarkedEpochs(periods);

                if (resultPeriods == null)
                {
                    resultPeriods = searchedPeriods;
                }
                else
                {
                    resultPeriods.AndWith(searchedPeriods);
                }
            }
            return resultPeriods;
        }

        /// <summary>
        /// Grows the first marker backwards and the last marker forwards. It merges in each marker
        /// of the same type that ends exactly where the edge marker starts, or starts exactly where
        /// it ends, so an event cut at an analysis boundary is counted whole.
        /// </summary>
        private void ApplyPreviousMerge(ref IFindResult ret)
        {
            var marker = ret.First;

            var it = _s.GetMarkerQuery().PreviousIteratorAt(GetLinkExpressions(marker), marker.Period.From);

            while (it?.Value != null && it.Value.Period.To == marker.Period.From)
            {
                // The marker is taken out before its period changes and added back afterwards, so
                // the container holds it under its merged bounds.
                ret.Remove(marker);

                // With `StartsIn`, the backward walk stops once the marker does not start in any
                // analysis period and has no sub-period starting at or after the first analysis
                // period.
                if ((Period.Relation)_relation == Period.Relation.StartsIn && !marker.Period.IsRelatedToAnyOf(GetPeriods(), (Period.Relation)_relation) &&
                   (GetPeriods() == null || GetPeriods().None() || marker.Period.SubPeriods.None(IsValidPeriod)))
                {
                    break;
                }

                marker.Period.Merge(it.Value.Period, true);

                ret.Add(marker);

                if (!it.MovePrevious())
                {
                    break;
                }
            }

            if (ret.Count > 0)
            {
                marker = ret.Last;

                it = _s.GetMarkerQuery().NextIteratorAt(GetLinkExpressions(marker), marker.Period.To);

                while (it?.Value != null && it.Value.Period.From == marker.Period.To)
                {
                    ret.Remove(marker);
                    marker.Period.Merge(it.Value.Period, true);
                    ret.Add(marker);

                    if (!it.MoveNext())
                    {
                        break;
                    }
                }

                // The search used `Touches`, so unless that is the chosen relation, markers whose
                // merged period no longer meets the real relation are dropped here.
                if ((Period.Relation)_relation != Period.Relation.Touches)
                {
                    ret.RemoveIf(IsOutsidePeriods);
                }
            }
        }

        /// <summary>
        /// Narrows the current expression to the marker's own type, so only same-type neighbours
        /// are merged.
        /// </summary>
        private Expression GetLinkExpressions(Marker marker)
        {
            return _expression & marker.Key.Type;
        }

        /// <summary>
        /// Restricts the query to markers that match both the current and the given expression.
        /// </summary>
        public IMarkerStatistics this[Expression expression] => new MarkerStatistics(_s, _expression & expression, _markersConditions, _conditions, _epochConditions, _signalsConditions, _result, _relation);
        public IMarkerStatistics this[Func<double, bool> condition]
        {
            get
            {
                // Adds a value condition, which `GetPeriodConditions` checks on the signal at each
                // marker's own location.
                var conditions = new List<Func<double, bool>>(_conditions) { condition };
                return new MarkerStatistics(_s, _expression, _markersConditions, conditions, _epochConditions, _signalsConditions, _result, _relation);
            }
        }

        /// <summary>
        /// Used for filtering on measures in signals.
        /// <p>For example
        /// <code>markers.Hypopneas.OnPressureSignal[S.Epochs.AI > 3]</code>, will retrieve all hypopneas happening on periods where AI is above 3.</p></summary>
        public IMarkerStatistics this[Func<IEpoch, bool> condition]
        {
            get
            {
                List<Func<IEpoch, bool>> conditions = new List<Func<IEpoch, bool>>(_epochConditions) { condition };
                return new MarkerStatistics(_s, _expression, _markersConditions, _conditions, conditions, _signalsConditions, _result, _relation);
            }
        }

        public IMarkerStatistics this[ISignal signal, Func<double, bool> condition]
        {
            get
            {
                // Adds a filter on a given signal, whatever the marker's location, which
                // `GetPeriodsConditions` intersects with the other filters.
                var conditions = new List<SignalFilter>(_signalsConditions) { new SignalFilter(signal, condition) };
                return new MarkerStatistics(_s, _expression, _markersConditions, _conditions, _epochConditions, conditions, _result, _relation);
            }
        }


        IMarkerStatistics IMarkerStatistics.this[SignalLocation location]
        {
            get
            {
                ISignal signal = _s.GetSignal(location);
                if (signal == null)
                {
                    // With no signal at that location, the expression becomes the negation of
                    // `Expression.All` and any earlier expression is dropped.
                    return new MarkerStatistics(_s, !Expression.All, _markersConditions, _conditions, _epochConditions, _signalsConditions, _result, _relation);
                }
                // Otherwise the query is narrowed to the marker type given by the signal's info.
                return new MarkerStatistics(_s, _expression & (Expression)signal.Info.Type, _markersConditions, _conditions, _epochConditions, _signalsConditions, _result, _relation);
            }
        }

        public IMarkerStatistics this[SignalLocation location, Func<double, bool> condition] => this[_s.GetSignal(location), condition];

        /// <summary>
        /// The link methods differ only in their two flags: the first is true for the `FollowedBy`
        /// variants and the second for the `Not` variants.
        /// </summary>
        public IMarkerStatistics FollowedBy(Expression expression, Period.LinkRelation relation, TimeSpan duration)
        {
            return ApplyCondition(new LinkedPeriodsBuilder(expression, relation, duration, true, false, null));
        }

        public IMarkerStatistics FollowedByWithCondition(MarkerType type, Period.LinkRelation relation, TimeSpan duration, Func<IEpoch, bool> condition)
        {
            Expression expression = type;

            // Only this variant passes an epoch condition to the builder, and the other link
            // methods pass null.
            return ApplyCondition(new LinkedPeriodsBuilder(expression, relation, duration, true, false, condition));
        }

        public IMarkerStatistics PrecededBy(Expression expression, Period.LinkRelation relation, TimeSpan duration)
        {
            return ApplyCondition(new LinkedPeriodsBuilder(expression, relation, duration, false, false, null));
        }

        public IMarkerStatistics NotFollowedBy(Expression expression, Period.LinkRelation relation, TimeSpan duration)
        {
            return ApplyCondition(new LinkedPeriodsBuilder(expression, relation, duration, true, true, null));
        }

        public IMarkerStatistics NotPrecededBy(Expression expression, Period.LinkRelation relation, TimeSpan duration)
        {
            return ApplyCondition(new LinkedPeriodsBuilder(expression, relation, duration, false, true, null));
        }

        public IMarkerStatistics Near(Expression expression, Period.LinkRelation relation, TimeSpan before, TimeSpan after)
        {
            return ApplyCondition(new TimedLinkPeriodsBuilder(expression, relation, before, after, false));
        }

        public IMarkerStatistics NotNear(Expression expression, Period.LinkRelation relation, TimeSpan before, TimeSpan after)
        {
            return ApplyCondition(new TimedLinkPeriodsBuilder(expression, relation, before, after, true));
        }

        public IMarkerStatistics Overlapping(Expression expressions)
        {
            return ApplyCondition(new MarkerRelationPeriodsBuilder(expressions, Period.Relation.Overlaps));
        }

        public IMarkerStatistics NotOverlapping(Expression expression)
        {
            // Uses `RelationPeriodsBuilder`, while `Overlapping` uses
            // `MarkerRelationPeriodsBuilder`.
            return ApplyCondition(new RelationPeriodsBuilder(expression, Period.Relation.Overlaps));
        }

        public IMarkerStatistics StartingIn(Expression expression)
        {
            return ApplyCondition(new MarkerRelationPeriodsBuilder(expression, Period.Relation.StartsIn));
        }

        public IMarkerStatistics EndingIn(Expression expression)
        {
            return ApplyCondition(new MarkerRelationPeriodsBuilder(expression, Period.Relation.EndsIn));
        }

        /// <summary>
        /// Appends the provider to a copy of the list, so it runs after every provider added
        /// earlier.
        /// </summary>
        private IMarkerStatistics ApplyCondition(IFindResultProvider condition)
        {
            var markconds = new List<IFindResultProvider>(_markersConditions) { condition };
            return new MarkerStatistics(_s, _expression, markconds, _conditions, _epochConditions, _signalsConditions, _result, _relation);
        }

        /// <summary>
        /// Builds a new Statistics that uses the found marker periods as its analysis periods, so a
        /// later query can be measured against these markers. Reading `Periods` here runs and
        /// caches the search.
        /// </summary>
        public IStatistics AsReference()
        {
            return new Statistics(
                _s.GetMarkerQuery(),
                _s.GetSignals(),
                _s.GetPeriodHandler(),
                Periods,
                _s.GetSignal);
        }

        public PeriodStatistics Periods
        {
            get
            {
                if (_periodStatistics == null)
                {
                    // The search always uses `OnlyFirst`, whatever mode this instance holds, so
                    // the periods come from merged markers.
                    _periodStatistics = new PeriodStatistics(ApplyConditions(ResultMode.OnlyFirst).ToPeriods(), _s.GetAnalysisPeriods());
                    // Each found event gets its own Level, so that the periodic breathing (which joins neighbours
                    // of equal Level) keeps the events apart and counts the cycles between them.
                    var level = 0;
                    foreach (var period in _periodStatistics.Content) period.Level = ++level;
                }
                return _periodStatistics;
            }
        }

        /// <summary>
        /// Merge all overlapping markers of same type into a single marker
        /// </summary>
        public IMarkerStatistics Merged => _result != ResultMode.OnlyFirst ? new MarkerStatistics(_s, _expression, _markersConditions, _conditions, _epochConditions, _signalsConditions, ResultMode.OnlyFirst, _relation) : this;

        /// <summary>
        /// Retrieve all markers that match the selected properties. For example <c>markers.Items</c>
        /// will retrieve all markers in the Markers class.</summary>
        /// <value>It returns a <c>Markers</c> container containing the markers that match</value>
        public IFindResult Items => ApplyConditions(_result);

        /// <summary>
        /// Returns the number of transition previous beginning, between 2 Marker Types
        /// </summary>
        public int TransitionCount(Expression from, Expression to)
        {
            var fromMarkers = this[from].Items;
            var toMarkers = this[to].Items;

            fromMarkers = fromMarkers.Merged();
            toMarkers = toMarkers.Merged();

            int i, j;
            int ret = 0;

            var fromMarkersList = fromMarkers.ToMarkers();
            var toMarkersList = toMarkers.ToMarkers();

            i = 0;
            j = 0;

            while (i < fromMarkers.Count && j < toMarkers.Count)
            {
                var fromPeriod = fromMarkersList[i].Period;
                var toPeriod = toMarkersList[j].Period;

                // The current `to` marker ends before the `from` marker starts, so it cannot touch
                // this or any later `from` marker.
                if (toPeriod.To < fromPeriod.From)
                {
                    j++;
                }
                else if (fromPeriod.To < toPeriod.From)
                {
                    i++;
                }
                else
                {
                    if (fromPeriod.To == toPeriod.From)
                    {
                        ret++;
                    }
                    // Advances the marker that ends first, because the other one may still touch
                    // the next marker in the opposite list.
                    if (fromPeriod.To < toPeriod.To)
                    {
                        i++;
                    }
                    else
                    {
                        j++;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Used with Reference statistics
        /// <p>Set condition to markers on the reference epochs.
        /// For example <code>markers[MT.Arousal].Overlapping</code> will contain all arousals overlapping the reference epochs as defined in the current filter.</p></summary>
        public IMarkerStatistics OverlappingReference => InternalCreateReference(Period.Relation.Overlaps);

        /// <summary>
        /// Used with Reference statistics
        /// <p>Set condition to markers on the reference epochs.
        /// For example <code>markers[MT.Arousal].StartingInReference</code> will contain all arousals starting in the reference epochs as defined in the current filter.</p></summary>
        public IMarkerStatistics StartingInReference => InternalCreateReference(Period.Relation.StartsIn);

        /// <summary>
        /// Used with Reference statistics
        /// <p>Set condition to markers on the reference epochs.
        /// For example <code>markers[MT.Arousal].EndingInReference</code> will contain all arousals ending in the reference epochs as defined in the current filter.</p></summary>
        public IMarkerStatistics EndingInReference => InternalCreateReference(Period.Relation.EndsIn);

        /// <summary>
        /// Keeps every condition but replaces the relation used to match markers against the
        /// analysis periods.
        /// </summary>
        private IMarkerStatistics InternalCreateReference(Period.Relation relation)
        {
            return new MarkerStatistics(_s, _expression, _markersConditions, _conditions, _epochConditions, _signalsConditions, _result, new RelationWrapper(relation));
        }

        private bool IsValidPeriod(Period testPeriod)
        {
            // Reads the first analysis period, so callers must only call it when periods exist, as
            // the check in `ApplyPreviousMerge` does.
            return testPeriod.From >= GetPeriods().First.From;
        }

        /// <summary>
        /// A marker is outside when its period bears the chosen relation to none of the analysis
        /// periods.
        /// </summary>
        private bool IsOutsidePeriods(Marker x)
        {
            return !x.Period.IsRelatedToAnyOf(GetPeriods(), (Period.Relation)_relation);
        }
    }
}
