using Lorvitor.ScoringEngine.Core;
using System.Linq;
using Lorvitor.ComponentModel;

/// <summary>
/// Holds an expression and the relation that periods must have to it.
/// </summary>
internal sealed class RelationPeriodsBuilder : IFindResultProvider
{
    private readonly Expression m_Expression;
    private readonly Period.Relation m_Relation;

    public RelationPeriodsBuilder(Expression expression, Period.Relation relation)
    {
        m_Expression = expression;
        m_Relation = relation;
    }

    /// <summary>
    /// Drops the found markers that stand in the relation to a marker of the expression (its one
    /// caller is MarkerStatistics.NotOverlapping; the kept form is MarkerRelationPeriodsBuilder).
    /// </summary>
    public void Locate(IMarkerQuery markers, ISignals signals, ref IFindResult result)
    {
        var others = markers.Find(result.ToPeriods(), Period.Relation.Touches, m_Expression).ToPeriods();
        result.RemoveIf(x => x.Period.IsRelatedToAnyOf(others, m_Relation));
    }
}
