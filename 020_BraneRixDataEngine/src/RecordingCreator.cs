using System;
using System.IO;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Creates recordings and their folders. Only the member the built files call is here: the free
    /// space check DiskSpaceMonitor (and the device parts) make before writing.
    /// </summary>
    public static partial class RecordingCreator
    {
        /// <summary>
        /// Free bytes (available to this user) and total bytes of the drive that holds the folder;
        /// false, with both 0, when the drive cannot be read.
        /// </summary>
        public static bool DriveFreeBytes(string folderName, out ulong freeBytesAvailable, out ulong totalNumberOfBytes)
        {
            freeBytesAvailable = 0;
            totalNumberOfBytes = 0;
            try
            {
                var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folderName)));
                freeBytesAvailable = (ulong)drive.AvailableFreeSpace;
                totalNumberOfBytes = (ulong)drive.TotalSize;
                return true;
            }
            catch (Exception e) when (e is IOException || e is ArgumentException || e is UnauthorizedAccessException || e is NotSupportedException)
            {
                return false;
            }
        }
    }
}
