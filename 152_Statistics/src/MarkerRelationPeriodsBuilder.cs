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
}
