/*
 * Fills one ScoringLoadResults from the main store and its Temporary store in a fixed order. It
 * reads saved scoring keys first, then the newest revision per content name, then temporary
 * scoring keys not already saved, and finally the single active revision content. Markers are not
 * read here: each key gets a lazy marker object over a SqliteMarkerLoader, read-only for saved
 * keys and writable for temporary ones. All work runs synchronously, the result is wrapped in a
 * completed task, and the cancellation token is never checked.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Groups;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BraneRix.DataEngine.Sqlite
{
    public class SqliteScoringReader : IScoringReader
    {
        private readonly IData _data;

        public SqliteScoringReader(IData data)
        {
            _data = data;
        }

        public Task<ScoringLoadResults> Load(CancellationToken cancellationToken)
        {
            var results = new ScoringLoadResults();

            // Get saved scorings
            var records = _data.All<ScoringKey>();
            // The returned list is used later to skip temporary keys that equal a saved one.
            var added = AddFromRecords(_data, records, ref results);

            // Get saved revisions
            var groupedRevisions = new Dictionary<string, Revision>();
            foreach (var revision in _data.All<Revision>().ConvertTo<Revision>())
            {
                if (!groupedRevisions.ContainsKey(revision.Content.Name))
                {
                    groupedRevisions[revision.Content.Name] = revision;
                }
                else if (groupedRevisions[revision.Content.Name].Version <= revision.Version)
                {
                    // Because the test is <=, a tie in version goes to the row read later. For
                    // example, rows for name A with versions 2, 5, 5 keep the second version-5
                    // row.
                    groupedRevisions[revision.Content.Name] = revision;
                }
            }

            foreach (var revision in groupedRevisions.Values)
            {
                results.Revisions.Add(revision);
            }

            // Get temporary scorings
            records = _data.Temporary.All<ScoringKey>();
            AddActiveFromRecords(_data.Temporary, added, records, ref results);

            // Get active revision
            var revisions = _data.Temporary.All<RevisionContent>().ConvertTo<RevisionContent>();
            // With no rows, Active stays unset; with more than one row, the whole load throws.
            if (revisions.Length > 0)
            {
                if (revisions.Length > 1)
                {
                    throw new System.Exception("At most one active revision should be saved");
                }
                results.Active = revisions[0];
            }

            return Task.FromResult(results);
        }

        private static List<ScoringKey> AddFromRecords(IData data, IEnumerable<Record> records, ref ScoringLoadResults results)
        {
            // Maintain a list of the scoring keys that have already been added.
            var added = new List<ScoringKey>();

            // All saved keys share this one loader, so the first marker request for any key reads
            // the markers of every key at once.
            var loader = new SqliteMarkerLoader(data, false);
            foreach (var record in records)
            {
                // Get DB data and add to a new ScoringKey
                var scoringKey = new ScoringKey();
                ((IDbSerializable)scoringKey).ReadFrom(record);

                // The key row's id column is the parent id that marker rows point to.
                var markers = new LoadOnDemandMarkers(loader, record.Long("id"));

                results.Add(scoringKey, markers);

                // Add scoring key to our internal list.
                added.Add(scoringKey);
            }
            return added;
        }

        private static void AddActiveFromRecords(IData data, ICollection<ScoringKey> added, IEnumerable<Record> records, ref ScoringLoadResults results)
        {
            var loader = new SqliteMarkerLoader(data, true);
            foreach (var record in records)
            {
                // Get DB data and add to a new ScoringKey
                var scoringKey = new ScoringKey();
                ((IDbSerializable)scoringKey).ReadFrom(record);

                // Skip scoring keys if its already been added.
                if (added.Contains(scoringKey))
                {
                    continue;
                }

                // Temporary keys get writable markers backed by a loader on the Temporary store.
                var markers = new LoadOnDemandWritableMarkers(loader, record.Long("id"));

                results.Add(scoringKey, markers);
            }
        }
    }
}
