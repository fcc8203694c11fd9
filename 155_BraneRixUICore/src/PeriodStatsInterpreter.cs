// The statistics interpreter of a period, written from its callers: the statistics seen through the older API's interfaces.
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Old = BraneRix.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Adapts the new API's statistics and period to the older API's StatisticalInterpreter, so
    /// older definitions are read against them; CanInterpret and Interpret pass the definition
    /// straight through.
    /// </summary>
    class PeriodStatsInterpreter : IInterpreter
    {
        readonly BraneRix.ParameterLibrary.Core.StatisticalInterpreter _interpreter;

        public PeriodStatsInterpreter(IStatistics stats, Period period)
        {
            // The interpreter gets factories, not objects: each call wraps the captured stats anew
            // and builds a fresh older Period from the period's From and To.
            _interpreter = new BraneRix.ParameterLibrary.Core.StatisticalInterpreter(() => new OldStatistics(stats), () => new Old.Period(period.From, period.To));
        }

        public bool CanInterpret(string definition) => _interpreter.CanInterpret(definition);

        public object Interpret(string definition) => _interpreter.Interpret(definition);

        /// <summary>
        /// Casts through int, so each older link relation maps to the new one with the same numeric
        /// value; the value is not checked against the new enum.
        /// </summary>
        static Period.LinkRelation New(Old.Period.LinkRelation relation) => (Period.LinkRelation)(int)relation;

        /// <summary>
        /// Rebuilds each period from its From and To, keeping their order.
        /// </summary>
        static Old.Periods ToOld(Periods periods) => new Old.Periods(periods.Select(p => new Old.Period(p.From, p.To)));

        /// <summary>The statistics as the older API's. A signal's statistics are not viewed: Signal gives none.</summary>
        class OldStatistics : Old.IStatistics
        {
            readonly BraneRix.Statistics.Statistics _s;

            /// <summary>
            /// The cast needs the concrete BraneRix.Statistics.Statistics; any other IStatistics
            /// throws InvalidCastException here.
            /// </summary>
            public OldStatistics(IStatistics s) { _s = (BraneRix.Statistics.Statistics)s; }

            /// <summary>
            /// Each read builds a new wrapper over the new API's markers; nothing is cached.
            /// </summary>
            public Old.IMarkerStatistics Markers => new OldMarkers(_s.Markers);
            /// <summary>
            /// Carries both the periods and the analysis periods, each turned into the older form.
            /// </summary>
            public Old.PeriodStatistics Periods => new Old.PeriodStatistics(ToOld(_s.GetPeriods()), ToOld(_s.GetAnalysisPeriods()));
            /// <summary>
            /// Each indexer turns its older key into the new API's one (expression wrapped, named
            /// period and periods rebuilt) and wraps the narrowed statistics again, so chained
            /// lookups stay in the older API.
            /// </summary>
            public Old.IStatistics this[Old.Expression expression] => new OldStatistics(_s[new OldExpression(expression)]);
            public Old.IStatistics this[Old.NamedPeriod named] => new OldStatistics(_s[new NamedPeriod(named.Name, named.Value)]);
            public Old.IStatistics this[Old.Periods periods] => new OldStatistics(_s[new Periods(periods.Select(p => new Period(p.From, p.To)))]);
            public Old.IStatistics this[Old.Period period] => new OldStatistics(_s[new Period(period.From, period.To)]);
            public Old.IStatistics AsReference() => new OldStatistics(_s.AsReference());
            public Old.IStatistics ExpandMarkerPeriodsBy(TimeSpan duration) => new OldStatistics(_s.ExpandMarkerPeriodsBy(duration));
            /// <summary>
            /// Lookups by signal type, by a list of them and by a signal object throw
            /// NotSupportedException.
            /// </summary>
            public Old.ISignalStatistics Signal(Old.SignalType signalType) => throw new NotSupportedException();
            public Old.ISignalStatistics Signal(System.Collections.Generic.IEnumerable<Old.SignalType> signalTypes) => throw new NotSupportedException();
            public Old.ISignalStatistics Signal(Old.ISignal signal) => throw new NotSupportedException();
            /// <summary>
            /// A lookup by location gives null instead of throwing, so the caller gets no signal
            /// statistics rather than an exception.
            /// </summary>
            public Old.ISignalStatistics Signal(Old.SignalLocation location) => null;
            /// <summary>
            /// Ranges between two expressions and validator filters throw NotSupportedException as
            /// well.
            /// </summary>
            public Old.IStatistics this[Old.Expression from, Old.Expression to] => throw new NotSupportedException();
            public Old.IStatistics this[Func<Old.Period, bool> validator] => throw new NotSupportedException();
        }

        /// <summary>The marker statistics as the older API's; Periods (public: the interpreter reads it by reflection) is the new API's.</summary>
        class OldMarkers : Old.IMarkerStatistics
        {
            readonly IMarkerStatistics _m;

            public OldMarkers(IMarkerStatistics m) { _m = m; }

            /// <summary>
            /// Every narrowing call wraps the older expression in OldExpression and the result in a
            /// new OldMarkers, so calls keep chaining in the older API; only the relation needs
            /// converting, through New.
            /// </summary>
            public Old.IMarkerStatistics this[Old.Expression expression] => new OldMarkers(_m[new OldExpression(expression)]);
            public Old.IMarkerStatistics FollowedBy(Old.Expression e, Old.Period.LinkRelation r, TimeSpan d) => new OldMarkers(_m.FollowedBy(new OldExpression(e), New(r), d));
            public Old.IMarkerStatistics PrecededBy(Old.Expression e, Old.Period.LinkRelation r, TimeSpan d) => new OldMarkers(_m.PrecededBy(new OldExpression(e), New(r), d));
            public Old.IMarkerStatistics Near(Old.Expression e, Old.Period.LinkRelation r, TimeSpan b, TimeSpan a) => new OldMarkers(_m.Near(new OldExpression(e), New(r), b, a));
            public Old.IMarkerStatistics NotNear(Old.Expression e, Old.Period.LinkRelation r, TimeSpan b, TimeSpan a) => new OldMarkers(_m.NotNear(new OldExpression(e), New(r), b, a));
            public Old.IMarkerStatistics NotFollowedBy(Old.Expression e, Old.Period.LinkRelation r, TimeSpan d) => new OldMarkers(_m.NotFollowedBy(new OldExpression(e), New(r), d));
            public Old.IMarkerStatistics NotPrecededBy(Old.Expression e, Old.Period.LinkRelation r, TimeSpan d) => new OldMarkers(_m.NotPrecededBy(new OldExpression(e), New(r), d));
            public Old.IMarkerStatistics Overlapping(Old.Expression e) => new OldMarkers(_m.Overlapping(new OldExpression(e)));
            public Old.IMarkerStatistics NotOverlapping(Old.Expression e) => new OldMarkers(_m.NotOverlapping(new OldExpression(e)));
            public Old.IMarkerStatistics StartingIn(Old.Expression e) => new OldMarkers(_m.StartingIn(new OldExpression(e)));
            public Old.IMarkerStatistics EndingIn(Old.Expression e) => new OldMarkers(_m.EndingIn(new OldExpression(e)));
            /// <summary>
            /// Leaves the markers for a statistics view wrapped as OldStatistics, whose constructor
            /// then needs the concrete Statistics type.
            /// </summary>
            public Old.IStatistics AsReference() => new OldStatistics(_m.AsReference());
            public Old.IMarkerStatistics Merged => new OldMarkers(_m.Merged);
            public PeriodStatistics Periods => _m.Periods;
            /// <summary>
            /// Implemented explicitly so that the public new-API Periods can share the name; read
            /// through Old.IMarkerStatistics it throws.
            /// </summary>
            Old.PeriodStatistics Old.IMarkerStatistics.Periods => throw new NotSupportedException();
            public Old.IMarkerStatistics OverlappingReference => new OldMarkers(_m.OverlappingReference);
            public Old.IMarkerStatistics StartingInReference => new OldMarkers(_m.StartingInReference);
            public Old.IMarkerStatistics EndingInReference => new OldMarkers(_m.EndingInReference);
            /// <summary>
            /// The count is returned as it is; only the two expressions need wrapping.
            /// </summary>
            public int TransitionCount(Old.Expression from, Old.Expression to) => _m.TransitionCount(new OldExpression(from), new OldExpression(to));
            /// <summary>
            /// Found items and the conditions on epochs, signals or locations throw
            /// NotSupportedException.
            /// </summary>
            public Old.IFindResult Items => throw new NotSupportedException();
            /// <summary>
            /// The numeric condition passes through unchanged, since both APIs take a
            /// Func&lt;double, bool&gt;.
            /// </summary>
            public Old.IMarkerStatistics this[Func<double, bool> condition] => new OldMarkers(_m[condition]);
            public Old.IMarkerStatistics this[Func<Old.IEpoch, bool> condition] => throw new NotSupportedException();
            public Old.IMarkerStatistics this[Old.ISignal signal, Func<double, bool> condition] => throw new NotSupportedException();
            public Old.IMarkerStatistics this[Old.SignalLocation location, Func<double, bool> condition] => throw new NotSupportedException();
        }

        /// <summary>An older API's expression matching the new API's types, markers and keys by their names.</summary>
        class OldExpression : Expression
        {
            readonly Old.Expression _e;

            public OldExpression(Old.Expression e) { _e = e; }

            public override bool MatchesAlways => _e.MatchesAlways;
            /// <summary>
            /// A marker is matched by its key and a key by its type, so both end in the MarkerType
            /// overload.
            /// </summary>
            public override bool Matches(Marker marker) => Matches(marker.Key);
            public override bool Matches(MarkerKey key) => Matches(key.Type);
            /// <summary>
            /// The older API sees the signal type parsed again from its full type string.
            /// </summary>
            public override bool Matches(SignalType signalType) => _e.Matches(Old.SignalType.Parse(signalType.FullType));
            public override bool Matches(TypeName typeName) => _e.Matches(new Old.TypeName(typeName));
            /// <summary>
            /// The older marker type is rebuilt from name and classification only.
            /// </summary>
            public override bool Matches(MarkerType type) => _e.Matches(Old.MarkerType.Parse(type.Name, type.Classification));
            /// <summary>
            /// Clones the wrapped expression too, so the clone shares no older expression with this
            /// one.
            /// </summary>
            public override Expression Clone() => new OldExpression(_e.Clone());
            public override string ToString() => _e.ToString();
        }
    }
}
