/*
 * Cloud notifications for video download progress, each pairing a VideoDownloadStatus with a
 * matching severity and localized message. The constructor is private, so instances come only from
 * the factory methods, which keep status and severity consistent.
 */
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel.Cloud
{
    public class VideoDownloadEventArgs : GeneralCloudInformationEventArgs
    {
        public VideoDownloadStatus Status { get; }

        private VideoDownloadEventArgs(VideoDownloadStatus status, CloudInformationType type, string message)
            : base(type, message)
        {
            Status = status;
        }

        public static VideoDownloadEventArgs New(VideoDownloadStatus status)
        {
            // Maps a status to its factory: Started gives Information, Complete gives Success and
            // Failed gives Error, while None and any other value return null, so callers must
            // check for null before raising an event.
            switch (status)
            {
                case VideoDownloadStatus.Started:
                    return Started();
                case VideoDownloadStatus.Complete:
                    return Complete();
                case VideoDownloadStatus.Failed:
                    return Failed();
                case VideoDownloadStatus.None:
                default:
                    return null;
            }
        }
        public static VideoDownloadEventArgs Started()
        {
            return new VideoDownloadEventArgs(VideoDownloadStatus.Started, CloudInformationType.Information, Strings.VideoDownloadStarted);
        }
        
        public static VideoDownloadEventArgs Complete()
        {
            return new VideoDownloadEventArgs(VideoDownloadStatus.Complete, CloudInformationType.Success,  Strings.VideoDownloadComplete);
        }

        public static VideoDownloadEventArgs Failed()
        {
            return new VideoDownloadEventArgs(VideoDownloadStatus.Failed, CloudInformationType.Error, Strings.VideoDownloadFailed);
        }
    }
}
