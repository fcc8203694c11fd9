/*
 * Event data for a disk space warning: the path plus the remaining and total volume space as
 * unsigned values, fixed at construction.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class DiskSpaceWarningEventArgs : EventArgs
    {
        public DiskSpaceWarningEventArgs(string path, ulong remainingDiskSpace, ulong volumeDiskSpace)
        {
            Path = path;
            RemainingDiskSpace = remainingDiskSpace;
            VolumeDiskSpace = volumeDiskSpace;
        }

        public string Path { get; private set; }

        public ulong RemainingDiskSpace { get; private set; }

        public ulong VolumeDiskSpace { get; private set; }
    }
}
