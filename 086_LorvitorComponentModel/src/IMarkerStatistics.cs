/*
 * Chainable marker statistics: each indexer and relation method returns another IMarkerStatistics,
 * so a selection can be refined step by step, for example by expression, then by a value
 * condition, then by how it relates in time to other markers. The result is read through Items,
 * Periods, Merged or TransitionCount.
 */
using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for an enumerator that when enumerated moves all markers in the
    /// the underlying marker set.
    /// </summary>
    public interface IMarkerStatistics
    {
        IMarkerStatistics this[Expression expression] { get; }
        IMarkerStatistics this[Func<double, bool> condition] { get; }
        IMarkerStatistics this[Func<IEpoch, bool> condition] { get; }
        /// <summary>Keeps markers the condition holds for (e.g. by Marker.SymbolData).</summary>
        IMarkerStatistics this[Func<Marker, bool> condition] { get; }
        IMarkerStatistics this[ISignal signal, Func<double, bool> condition] { get; }
        IMarkerStatistics this[SignalLocation location] { get; }
        IMarkerStatistics this[SignalLocation location, Func<double, bool> condition] { get; }

        IMarkerStatistics FollowedBy(Expression expression, Period.LinkRelation relation, TimeSpan duration);
        /// <summary>
        /// Like FollowedBy, but the following markers are chosen by marker type and an extra epoch
        /// condition is applied.
        /// </summary>
        IMarkerStatistics FollowedByWithCondition(MarkerType type, Period.LinkRelation relation, TimeSpan duration, Func<IEpoch, bool> func);
        IMarkerStatistics PrecededBy(Expression expression, Period.LinkRelation relation, TimeSpan duration);
        /// <summary>
        /// Near and NotNear take separate spans before and after, where FollowedBy and PrecededBy
        /// take a single duration.
        /// </summary>
        IMarkerStatistics Near(Expression expression, Period.LinkRelation relation, TimeSpan before, TimeSpan after);
        IMarkerStatistics NotNear(Expression expression, Period.LinkRelation relation, TimeSpan before, TimeSpan after);
        /// <summary>
        /// These negated forms take the same arguments as FollowedBy and PrecededBy.
        /// </summary>
        IMarkerStatistics NotFollowedBy(Expression expression, Period.LinkRelation relation, TimeSpan duration);
        IMarkerStatistics NotPrecededBy(Expression expression, Period.LinkRelation relation, TimeSpan duration);
        IMarkerStatistics Overlapping(Expression expression);
        IMarkerStatistics NotOverlapping(Expression expression);
        IMarkerStatistics StartingIn(Expression expression);
        IMarkerStatistics EndingIn(Expression expression);
        /// <summary>
        /// Leaves the chain by returning the selection as a general IStatistics.
        /// </summary>
        IStatistics AsReference();
        IMarkerStatistics Merged { get; }
        IFindResult Items { get; }
        PeriodStatistics Periods { get; }

        /// <summary>
        /// These reference forms of Overlapping, StartingIn and EndingIn take no expression.
        /// </summary>
        IMarkerStatistics OverlappingReference { get; }
        IMarkerStatistics StartingInReference { get; }
        IMarkerStatistics EndingInReference { get; }

        /// <summary>
        /// Counts transitions from markers matching one expression to markers matching another.
        /// </summary>
        int TransitionCount(Expression from, Expression to);
    }
}
