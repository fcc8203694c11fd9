/*
 * Moves recordings, looked up by ID through the indexer, from one group to another within a
 * workspace. IDs that resolve to no entry are skipped, and the move itself is handed to the
 * destination group's MoveRecordings.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class MoveRecordings : IInteractiveCommand
    {
        string FromGroupPath { get; }
        string ToGroupPath { get; }
        string[] RecordingIds { get; }
        IWorkspace Workspace { get; }
        public MoveRecordings(string fromGroupPath, string toGroupPath, string[] recordingIds, IWorkspace workspace)
        {
            FromGroupPath = fromGroupPath;
            ToGroupPath = toGroupPath;
            RecordingIds = recordingIds;
            Workspace = workspace;
        }

        public async Task Run(IRecordingIndexer indexer)
        {
            List<RecordingEntry> recordings = new List<RecordingEntry>();

            foreach (string recordingId in RecordingIds)
            {
                // The lookups run one at a time, each awaited before the next, so the list keeps
                // the order of the ID array.
                RecordingEntry rec = await indexer.FindEntry(recordingId);
                if (rec != null)
                    recordings.Add(rec);
            }
            // An empty result is reported but does not stop the command; the move below still runs
            // with an empty list.
            if (recordings.Count == 0)
            { System.Console.WriteLine("No recordings found for ids " + string.Join(",", RecordingIds)); }

            BaseLibrarySet fromGroup = indexer.LibraryManager.GetGroupByPath(FromGroupPath);
            var toGroup = indexer.LibraryManager.GetGroupByPath(ToGroupPath);
            // A missing destination ends the command after a message, with nothing moved.
            if (toGroup == null)
            { System.Console.WriteLine("No group found for path " + ToGroupPath); return; }
            // The source group is not null-checked here.
            toGroup.MoveRecordings(Workspace, recordings, fromGroup);
        }
    }
}
