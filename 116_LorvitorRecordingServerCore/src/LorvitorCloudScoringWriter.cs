/*
 * A scoring writer that stores nothing: every add or delete reports success and the remaining
 * methods do nothing, so callers go on as if their writes had worked.
 */
using Lorvitor.ComponentModel;
using System.Collections.Generic;

namespace Lorvitor.RecordingServerCore
{
    public class LorvitorCloudScoringWriter : IScoringWriter
    {
        public bool AddToTemporary(ScoringKey key, IMarkerContainer markers)
        {
            return true;
        }

        public void AddToTemporary(Dictionary<ScoringKey, IMarkerContainer> scoringKey2MarkerContainer, IRevisionContent revisionContent)
        {
        }

        public void ClearTemporary()
        {
        }

        public bool Add(IRevision revision)
        {
            return true;
        }

        public bool Add(ScoringKey key, IMarkerContainer markers)
        {
            return true;
        }

        public bool DeleteAll(string revisionName)
        {
            return true;
        }

        public void DisposeForTesting()
        {
        }
    }
}
