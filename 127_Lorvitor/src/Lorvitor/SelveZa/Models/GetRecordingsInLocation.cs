using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    /// <summary>
    /// Prints a count line followed by one line per recording of the group at the location: its Guid and path, split by
    /// ';' (the Guid is what the move command takes).
    /// </summary>
    public class GetRecordingsInLocation : IInteractiveCommand
    {
        string Path { get; }
        public GetRecordingsInLocation(string path)
        {
            Path = path;
        }

        public async Task Run(IRecordingIndexer indexer)
        {
            var group = indexer.LibraryManager.GetGroupByPath(Path);
            if (group == null)
            {
                System.Console.WriteLine("No group located at " + Path);
                return;
            }

            var recordings = (await group.FindEntries(indexer, new LibrarySetFilter())).ToList();

            System.Console.WriteLine(string.Format("Summary;Count:{0}", recordings.Count));
            foreach (var recording in recordings)
            {
                System.Console.WriteLine(recording.Guid + ";" + recording.Path);
            }
        }
    }
}
