/*
 * Writes scorings: adds keyed marker containers or revisions either to temporary storage or
 * permanently, clears temporary data and deletes revisions by name.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public interface IScoringWriter
    {
        bool AddToTemporary(ScoringKey key, IMarkerContainer markers);
        void AddToTemporary(Dictionary<ScoringKey, IMarkerContainer> scoringKey2MarkerContainer, IRevisionContent revisionContent );
        void ClearTemporary();
        bool Add(IRevision revision);
        bool Add(ScoringKey key, IMarkerContainer markers);

        bool DeleteAll(string revisionName);

        void DisposeForTesting();
    }
}
