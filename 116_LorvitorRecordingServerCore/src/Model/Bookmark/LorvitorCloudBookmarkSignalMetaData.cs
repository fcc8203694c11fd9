/*
 * Settable signal type and axis range, copied into gRPC Signal entries when a bookmark is created.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.RecordingServerCore.Model.Bookmark
{
    public class LorvitorCloudBookmarkSignalMetaData : IBookmarkSignalMetaData
    {
        public string SignalType { get; set; }
        public double AxisMin { get; set; }
        public double AxisMax { get; set; }
    }
}
