/*
 * Opens marker queries by scoring key, by marker type or by scoring group, and closes them.
 */
namespace Lorvitor.ComponentModel
{
    public interface IMarkerQueries
    {
        bool Contains(ScoringKey key);
        IMarkerQuery Open(ScoringKey key);
        IMarkerQuery Open(IMarkerQuery query, MarkerType type);
        IMarkerQuery Open(IScoringGroup group);
        void Close(IMarkerQuery query);
    }
}
