/*
 * Builds the first scoring load for one scoring key. A fresh cloud marker container is registered
 * under that key. Then the BioCal stream is initialized and, only when not online, the server's
 * initial scoring state is read, with technician notes sent to cloud sticky notes. Pending BioCal
 * markers are then added, and one revision at version 0 with empty comments becomes the active
 * revision. Pending BioCal changes are read only after the awaited stream initialization.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.RecordingServerCore.Model;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Groups;

namespace Lorvitor.RecordingServerCore
{
    internal class RecordingServerScoringReader : IScoringReader
    {
        private readonly RecordingServerConnection _connection;
        private readonly ScoringKey _scoringKey;
        private readonly IStickyNotes _stickyNotes;
        private readonly bool _isOnline;
        const string RevisionName = "Lorvitor Recording Server Scoring";


        public RecordingServerScoringReader(RecordingServerConnection connection, ScoringKey scoringKey, IStickyNotes stickyNotes, bool isOnline)
        {
            _connection = connection;
            _scoringKey = scoringKey;
            _stickyNotes = stickyNotes;
            _isOnline = isOnline;
        }

        public async Task<ScoringLoadResults> Load(CancellationToken cancellationToken)
        {
            var markerContainer = new LorvitorCloudMarkerContainer();
            var results = new ScoringLoadResults();
            // The container is registered before it is filled, and the additions below reach the
            // results through that same reference.
            results.Add(_scoringKey, markerContainer);

            await _connection.InitializeBioCalStream();

            if (!_isOnline)
            {
                var (cookie, version, markers) = await _connection.GetInitialScoringState(cancellationToken);
                foreach (var marker in markers)
                {
                    // Notes are diverted only when the sticky notes are LorvitorCloudStickyNotes;
                    // otherwise they fall through into the container like any other marker.
                    if (marker.Key.Type.Equals(FullTypes.Technician.Note))
                    {
                        if (_stickyNotes is LorvitorCloudStickyNotes stickyNotes)
                        {
                            stickyNotes.ImportFromCloud(marker);
                            continue;
                        }
                    }

                    markerContainer.Add(marker);
                }
            }

            var changes = _connection.GetPendingBioCalChanges();

            foreach (var change in changes)
                change.Switch(deleted => { }, markerContainer.Add, none => { });

            // One revision under the fixed name, with version 0 and the key's creation date,
            // describes the whole scoring.
            var revisions = new Revision(
                RevisionName, 
                version:0,
                string.Empty ,
                null,
                dateCreated: _scoringKey.DateCreated, 
                keys: new[] {_scoringKey});

            results.Revisions.Add(revisions);

            var revisionContent = new RevisionContent(RevisionName, new ScoringCommentsByCategory(),
                keys: new[] { _scoringKey });

            results.Active = revisionContent;

            return results;
        }
    }
}
