using Lorvitor.ScoringEngine.Core;
using System.Linq;
using Lorvitor.ComponentModel;

/// <summary>
/// Holds an expression and the relation that periods must have to its markers.
/// </summary>
internal sealed class MarkerRelationPeriodsBuilder : IFindResultProvider
{
    private Expression m_Expression;
    private Period.Relation m_Relation;

    public MarkerRelationPeriodsBuilder(Expression expression, Period.Relation relation)
    {
        m_Expression = expression;
        m_Relation = relation;
    }

    /// <summary>
    /// Keeps the found markers that stand in the relation to a marker of the expression.
    /// </summary>
    public void Locate(IMarkerQuery markers, ISignals signals, ref IFindResult result)
    {
        var others = markers.Find(result.ToPeriods(), Period.Relation.Touches, m_Expression).ToPeriods();
        result.RemoveIf(x => !x.Period.IsRelatedToAnyOf(others, m_Relation));
    }
}
