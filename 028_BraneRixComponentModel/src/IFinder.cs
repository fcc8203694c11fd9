/*
 * Searches by period, relation and expression, returning an IFindResult.
 */
namespace BraneRix.ComponentModel
{
    public interface IFinder
    {
        IFindResult Find(Period period, Period.Relation relation, Expression expression);
    }
}
