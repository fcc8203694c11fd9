/*
 * Lists three alias kinds that alias lookup and removal calls take.
 */
namespace BraneRix.ComponentModel
{
    public enum AliasTypes
    {
        Signal,
        Marker,
        ByType
    }
}
