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
}
