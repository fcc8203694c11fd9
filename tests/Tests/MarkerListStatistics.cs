using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace Tests
{
    /// <summary>
    /// Test helper: statistics (the old API's IStatistics) over a given list of markers within given periods. Part 152,
    /// which gave this API its statistics, now gives them only over Lorvitor.ComponentModel; this class is
    /// written for what StatisticalInterpreter's marker path calls (AsReference, Markers, the marker filter
    /// by type, the period filters, Periods). The other members are not written and throw NotSupportedException.
    /// </summary>
    public class MarkerListStatistics : IStatistics
    {
        private readonly IList<Marker> _markers;
        private readonly BraneRix.ComponentModel.Periods _periods;

        public MarkerListStatistics(IEnumerable<Marker> markers, BraneRix.ComponentModel.Periods periods)
        {
            _markers = markers.OrderBy(m => m.Period.From).ToList();
            _periods = periods;
        }

        /// <summary>The markers that overlap the periods; the periods are the reference.</summary>
        public IMarkerStatistics Markers
        {
            get { return new MarkerList(_markers.Where(m => _periods.Overlap(m.Period)), _periods); }
        }

        public PeriodStatistics Periods
        {
            get { return new PeriodStatistics(_periods, _periods); }
        }

        public IStatistics this[BraneRix.ComponentModel.Periods periods]
        {
            get { return new MarkerListStatistics(_markers, _periods & periods); }
        }

        public IStatistics this[Period period]
        {
            get { return new MarkerListStatistics(_markers, _periods & period); }
        }

        /// <summary>The periods are the reference of the markers already.</summary>
        public IStatistics AsReference()
        {
            return this;
        }

        public ISignalStatistics Signal(SignalType signalType) { throw new NotSupportedException(); }
        public ISignalStatistics Signal(IEnumerable<SignalType> signalTypes) { throw new NotSupportedException(); }
        public ISignalStatistics Signal(ISignal signal) { throw new NotSupportedException(); }
        public ISignalStatistics Signal(SignalLocation location) { throw new NotSupportedException(); }
        public IStatistics this[Expression expression] { get { throw new NotSupportedException(); } }
        public IStatistics this[NamedPeriod named] { get { throw new NotSupportedException(); } }
        public IStatistics this[Expression from, Expression to] { get { throw new NotSupportedException(); } }
        public IStatistics this[Func<Period, bool> validator] { get { throw new NotSupportedException(); } }
        public IStatistics ExpandMarkerPeriodsBy(TimeSpan duration) { throw new NotSupportedException(); }

        private class MarkerList : IMarkerStatistics
        {
            private readonly List<Marker> _markers;
            private readonly BraneRix.ComponentModel.Periods _reference;

            public MarkerList(IEnumerable<Marker> markers, BraneRix.ComponentModel.Periods reference)
            {
                _markers = markers.ToList();
                _reference = reference;
            }

            public IMarkerStatistics this[Expression expression]
            {
                get { return new MarkerList(_markers.Where(expression.Matches), _reference); }
            }

            /// <summary>Touching markers count as one period, as Periods joins them.</summary>
            public PeriodStatistics Periods
            {
                get { return new PeriodStatistics(new BraneRix.ComponentModel.Periods(_markers), _reference); }
            }

            /// <summary>The markers' periods become the reference of what follows.</summary>
            public IStatistics AsReference()
            {
                return new MarkerListStatistics(_markers, new BraneRix.ComponentModel.Periods(_markers));
            }

            public IMarkerStatistics this[Func<double, bool> condition] { get { throw new NotSupportedException(); } }
            public IMarkerStatistics this[Func<IEpoch, bool> condition] { get { throw new NotSupportedException(); } }
            public IMarkerStatistics this[ISignal signal, Func<double, bool> condition] { get { throw new NotSupportedException(); } }
            public IMarkerStatistics this[SignalLocation location, Func<double, bool> condition] { get { throw new NotSupportedException(); } }
            public IMarkerStatistics FollowedBy(Expression expression, Period.LinkRelation relation, TimeSpan duration) { throw new NotSupportedException(); }
            public IMarkerStatistics PrecededBy(Expression expression, Period.LinkRelation relation, TimeSpan duration) { throw new NotSupportedException(); }
            public IMarkerStatistics Near(Expression expression, Period.LinkRelation relation, TimeSpan before, TimeSpan after) { throw new NotSupportedException(); }
            public IMarkerStatistics NotNear(Expression expression, Period.LinkRelation relation, TimeSpan before, TimeSpan after) { throw new NotSupportedException(); }
            public IMarkerStatistics NotFollowedBy(Expression expression, Period.LinkRelation relation, TimeSpan duration) { throw new NotSupportedException(); }
            public IMarkerStatistics NotPrecededBy(Expression expression, Period.LinkRelation relation, TimeSpan duration) { throw new NotSupportedException(); }
            public IMarkerStatistics Overlapping(Expression expression) { throw new NotSupportedException(); }
            public IMarkerStatistics NotOverlapping(Expression expression) { throw new NotSupportedException(); }
            public IMarkerStatistics StartingIn(Expression expression) { throw new NotSupportedException(); }
            public IMarkerStatistics EndingIn(Expression expression) { throw new NotSupportedException(); }
            public IMarkerStatistics Merged { get { throw new NotSupportedException(); } }
            public IFindResult Items { get { throw new NotSupportedException(); } }
            public IMarkerStatistics OverlappingReference { get { throw new NotSupportedException(); } }
            public IMarkerStatistics StartingInReference { get { throw new NotSupportedException(); } }
            public IMarkerStatistics EndingInReference { get { throw new NotSupportedException(); } }
            public int TransitionCount(Expression from, Expression to) { throw new NotSupportedException(); }
        }
    }
}
