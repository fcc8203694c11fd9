/*
 * Prints the last scan time of the group registered at a path, or a not-found message. Nothing is
 * returned to the caller; all output goes to standard output.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class GetGroupLastScanTime : IInteractiveCommand
    {
        string Path { get; }
        public GetGroupLastScanTime(string path)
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

            // The group's ID string, not its path, is the key for the scan-time lookup, and the
            // result is printed below with millisecond precision.
            var recordings = indexer.LibraryManager.GetLastScanTime(group.GetIdAsString());

            // The format uses HH, a 24-hour clock, so 14:00 prints as 14:00.
            System.Console.WriteLine(string.Format("LastScanTime: {0:yyyy-MM-dd HH:mm:ss.fff}", recordings));
            return Task.CompletedTask;
        }
    }
}
