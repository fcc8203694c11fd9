/*
 * A chainable query over markers: every indexer and most methods return another IMarkerStatistics,
 * so filters stack, for example stats[expression].FollowedBy(other, relation, duration).Merged.
 * Indexers filter by an expression, a double predicate, an epoch predicate, or a signal or signal
 * location with a predicate.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IMarkerStatistics
    {
        IMarkerStatistics this[Expression expression] { get; }

        IMarkerStatistics this[Func<double, bool> condition] { get; }

        IMarkerStatistics this[Func<IEpoch, bool> condition] { get; }

        IMarkerStatistics this[ISignal signal, Func<double, bool> condition] { get; }

        IMarkerStatistics this[SignalLocation location, Func<double, bool> condition] { get; }

        /// <summary>
        /// FollowedBy, PrecededBy and their Not forms take one duration, while Near and NotNear
        /// take separate before and after durations.
        /// </summary>
        IMarkerStatistics FollowedBy(Expression expression, Period.LinkRelation relation, TimeSpan duration);

        IMarkerStatistics PrecededBy(Expression expression, Period.LinkRelation relation, TimeSpan duration);

        IMarkerStatistics Near(Expression expression, Period.LinkRelation relation, TimeSpan before, TimeSpan after);

        IMarkerStatistics NotNear(Expression expression, Period.LinkRelation relation, TimeSpan before, TimeSpan after);

        IMarkerStatistics NotFollowedBy(Expression expression, Period.LinkRelation relation, TimeSpan duration);

        IMarkerStatistics NotPrecededBy(Expression expression, Period.LinkRelation relation, TimeSpan duration);

        IMarkerStatistics Overlapping(Expression expression);

        IMarkerStatistics NotOverlapping(Expression expression);

        IMarkerStatistics StartingIn(Expression expression);

        IMarkerStatistics EndingIn(Expression expression);

        /// <summary>
        /// AsReference returns an IStatistics rather than an IMarkerStatistics; the Reference
        /// properties below return IMarkerStatistics.
        /// </summary>
        IStatistics AsReference();

        IMarkerStatistics Merged { get; }

        /// <summary>
        /// Items gives the current markers as an IFindResult, and Periods gives them as
        /// PeriodStatistics.
        /// </summary>
        IFindResult Items { get; }

        PeriodStatistics Periods { get; }

        IMarkerStatistics OverlappingReference { get; }

        IMarkerStatistics StartingInReference { get; }

        IMarkerStatistics EndingInReference { get; }

        /// <summary>
        /// Returns an int count for two expressions, from and to, rather than a further statistics
        /// object.
        /// </summary>
        int TransitionCount(Expression from, Expression to);
    }
}
