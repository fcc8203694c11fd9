/*
 * Checks free space on Path at most once per CheckInterval and raises DiskSpaceWarning when free
 * bytes fall below MinimumDiskSpace. The caller drives it by calling Process with the current
 * time. Each check runs on a new task, so handlers run on a thread-pool thread rather than the
 * caller's. With CheckInterval left at zero, every Process call starts a check.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using BraneRix.DataEngine.FileFormat;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class DiskSpaceMonitor
    {
        /// <summary>
        /// Binary megabytes: 100 × 1024 × 1024 = 104857600, and the other two follow the same rule
        /// for 500 and 1000.
        /// </summary>
        public const ulong DiskSpace100MB = 104857600;      // 100MB
        public const ulong DiskSpace500MB = 524288000;      // 500MB
        public const ulong DiskSpace1000MB = 1048576000;    // 1000MB

        /// <summary>
        /// MinValue makes the first Process call, or the first after Reset, check immediately.
        /// </summary>
        private DateTime _lastCheckDateTime = DateTime.MinValue;

        public class DiskSpaceMonitorEventArgs : EventArgs
        {
            public DiskSpaceMonitorEventArgs(ulong diskSpaceLeft, ulong totalSpace)
            {
                DiskSpaceLeft = diskSpaceLeft;
                TotalSpace = totalSpace;
            }

            public ulong DiskSpaceLeft
            { get; private set; }

            public ulong TotalSpace
            { get; set; }
        }

        public event EventHandler<DiskSpaceMonitorEventArgs> DiskSpaceWarning;

        public string Path
        { get; set; }

        public TimeSpan CheckInterval
        { get; set; }

        public ulong MinimumDiskSpace
        { get; set; }

        public void Process(DateTime currentTime)
        {
            //  Check Interval has passed
            if (currentTime - _lastCheckDateTime < CheckInterval)
            {
                return;
            }

            //  Save last check time
            _lastCheckDateTime = currentTime;

            //  Check Disk Space
            Task task = new Task(TestDiskSpaceAsync);
            task.Start();
        }

        /// <summary>
        /// Any exception, whether from the drive query or from an event handler, is swallowed, so a
        /// bad Path gives no warning at all. A MinimumDiskSpace of 0 can never trigger the event,
        /// because an unsigned value is never below 0.
        /// </summary>
        private void TestDiskSpaceAsync()
        {
            try
            {
                ulong spaceLeft;
                ulong totalSpace;

                RecordingCreator.DriveFreeBytes(Path, out spaceLeft, out totalSpace);

                //  Disk space left is less than minimum
                if (spaceLeft < MinimumDiskSpace)
                {
                    if (DiskSpaceWarning != null)
                    {
                        DiskSpaceWarning.Invoke(this, new DiskSpaceMonitorEventArgs(spaceLeft, totalSpace));
                    }
                }
            }
            catch
            {
                //  Invalid Path
            }
        }

        public void Reset()
        {
            _lastCheckDateTime = DateTime.MinValue;
        }
    }
}
