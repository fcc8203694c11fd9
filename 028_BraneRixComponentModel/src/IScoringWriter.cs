/*
 * Writes revisions and marker containers, either into a temporary area or directly, and deletes
 * everything under a revision name; most calls return a bool.
 */
namespace BraneRix.ComponentModel
{
    public interface IScoringWriter
    {
        void AddToTemporary(IRevisionContent content);

        bool AddToTemporary(ScoringKey key, IMarkerContainer markers);

        void ClearTemporary();

        bool Add (IRevision revision);

        bool Add(ScoringKey key, IMarkerContainer markers);

        bool DeleteAll(string revisionName);
    }
}
