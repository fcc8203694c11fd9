/*
 * Loads the marker container for one scoring key.
 */
namespace BraneRix.ComponentModel
{
    public interface IMarkerLoader
    {
        IMarkerContainer Load(ScoringKey key);
    }
}
