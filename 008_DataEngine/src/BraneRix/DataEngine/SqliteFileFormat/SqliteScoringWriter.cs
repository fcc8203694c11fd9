/*
 * Stores scoring keys, markers and revisions in the main database or its Temporary store, chosen
 * per call. A scoring save writes the key first to get its id. It then splits the container's
 * markers into unscored and remaining sets and writes each set tagged with that id and a
 * prevent-score flag.
 */
namespace BraneRix.DataEngine.SqliteFileFormat
{
    using System.Linq;
    using BraneRix.ComponentModel;
    using BraneRix.ScoringEngine.Groups;

    public partial class SqliteScoringWriter : IScoringWriter
    {
        private IData db;

        public SqliteScoringWriter(IData data)
        {
            this.db = data;
        }

        /// <summary>
        /// AddConditions runs on each marker as it is written, with the key id and 1 when scoring
        /// is prevented, else 0. Returns true only when at least one marker row was written.
        /// </summary>
        private bool AddSessionMarkers(long scoreKeyGuid, IFindResult markerToSave, bool preventScore, bool isTemporary)
        {
            AddRowInfoDelegate callback = delegate (Marker content) {
                AddConditions(ref content, scoreKeyGuid, preventScore ? 1 : 0);
            };

            IData target = (isTemporary == true) ? this.db.Temporary : this.db;
            return (target.Write<Marker>(markerToSave.ToMarkers(), callback).Count > 0);
        }

        /// <summary>
        /// Unscored markers are removed from the full result so no marker is written twice. Both
        /// writes always run, and the result is true if either one wrote anything.
        /// </summary>
        private bool AddSessionMarkers(ScoringKey key, IMarkerContainer markers, bool isTemporary)
        {
            IData target = (isTemporary == true) ? this.db.Temporary : this.db;
            long scoreKeyGuid = target.Write<ScoringKey>(key);
            IFindResult result = ((IFinder)markers).Find(Period.Any, Period.Relation.BothFullAndPart, Expression.All);
            IFindResult others = markers.Find(ScoreAction.Unscored, Period.Any, Period.Relation.BothFullAndPart, Expression.All);
            result.RemoveMatching(others);
            bool preventScore = this.AddSessionMarkers(scoreKeyGuid, others, true, isTemporary);
            bool toSave = this.AddSessionMarkers(scoreKeyGuid, result, false, isTemporary);
            return (toSave ? true : preventScore);
        }

        public void AddToTemporary(IRevisionContent content)
        {
            this.db.Temporary.Write<IDbSerializable>((IDbSerializable)content);
        }

        public bool AddToTemporary(ScoringKey key, IMarkerContainer markers)
        {
            return this.AddSessionMarkers(key, markers, true);
        }

        public void ClearTemporary()
        {
            this.db.Temporary.DeleteAll<ScoringKey>();
            this.db.Temporary.DeleteAll<RevisionContent>();
            this.db.Temporary.DeleteAll<Marker>();
        }

        public bool Add(IRevision revision)
        {
            // Returns true when the write returns an id above zero.
            return (this.db.Write<IDbSerializable>((IDbSerializable)revision) > 0L);
        }

        public bool Add(ScoringKey key, IMarkerContainer markers)
        {
            return this.AddSessionMarkers(key, markers, false);
        }

        public bool DeleteAll(string revisionName)
        {
            // Names must match exactly and with the same case. Returns true when any revision had
            // that name.
            Revision[] revisionArray = this.db.All<Revision>().ConvertTo<Revision>().Where<Revision>(r => (r.Name == revisionName)).ToArray<Revision>();
            foreach (Revision revision in revisionArray)
            {
                this.db.Delete<Revision>(revision);
            }
            return ArrayExtensions.IsNotEmpty<Revision>(revisionArray);
        }
    }
}
