/*
 * Carries a file name and a numeric result for a file download request, both fixed at
 * construction.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    using System;

    public class FileDownloadRequestEventArgs : EventArgs
    {
        public FileDownloadRequestEventArgs(string filename, int result)
        {
            this.Filename = filename;
            this.Result = result;
        }

        public string Filename { get; private set; }

        public int Result { get; private set; }
    }
}
