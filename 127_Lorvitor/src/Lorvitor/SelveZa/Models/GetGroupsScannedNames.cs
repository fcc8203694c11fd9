/*
 * Lists the folder names scanned for the group at a path: a summary line with the count comes
 * first, then one name per line.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class GetGroupsScannedNames : IInteractiveCommand
    {
        string Path { get; }
        public GetGroupsScannedNames(string path)
        {
            Path = path;
        }

        public Task Run(IRecordingIndexer indexer)
        {
            var group = indexer.LibraryManager.GetGroupByPath(Path);
            if (group == null)
            {
                System.Console.WriteLine("No group located at " + Path);
                return Task.CompletedTask;
            }

            var recordings = indexer.LibraryManager.GetGroupScannedFolderNames(group.GetIdAsString());

            // The count line comes first so whoever reads the output knows how many name lines
            // follow; an empty result prints only Summary;Count:0.
            System.Console.WriteLine(string.Format("Summary;Count:{0}", recordings.Count));
            foreach (var recording in recordings)
            {
                System.Console.WriteLine(recording);
            }
            return Task.CompletedTask;
        }
    }
}
