/*
 * Kinds of filter entry; Parameter.GetExpression rejects Undefined by throwing.
 */
namespace BraneRix.Statistics.ParameterLibrary
{
    public enum FilterType
    {
        Undefined,
        ByMarker,
        BySignal
    }
}
