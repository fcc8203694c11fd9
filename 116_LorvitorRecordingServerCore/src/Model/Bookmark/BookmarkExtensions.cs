using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Bookmarks;
using Lorvitor.ComponentModel;

namespace Lorvitor.RecordingServerCore.Model.Bookmark
{
    internal static class BookmarkExtensions
    {
        public static async Task<LorvitorCloudBookmark> ToDomain(this Contracts.Rpc.Integration.Dalbevik.Bookmarks.Bookmark incomingBookmark)
        {
            // The incoming BookmarkId is passed as both the guid and the bookmarkId argument, so
            // Guid and SheetID end up with the same value.
            var newBookmark = new LorvitorCloudBookmark(incomingBookmark.Timestamp.ToDateTime(), incomingBookmark.Message, incomingBookmark.ShowInReports, incomingBookmark.BookmarkId, incomingBookmark.BookmarkId);

            // Without a sheet blob the TemplateDescription stays unset.
            if (incomingBookmark.HasSheetBlob)
            {
                newBookmark.TemplateDescription = new LorvitorCloudBookmarkDescription
                {
                    Name = "Bookmark",
                    Blob = incomingBookmark.SheetBlob.ToByteArray()
                };
            }

            // GetTempFileName creates an empty file on disk, and the download then writes into it.
            var tempFilePath = Path.GetTempFileName();
            try
            {
                await RecordingServerUtilities.DownloadExternalFileAsync(new Uri(incomingBookmark.Screenshot.Url), tempFilePath, CancellationToken.None);
            }
            catch (Exception)
            {
                // Any failure, including a URL the Uri constructor rejects, gives the bookmark a
                // screenshot that holds only its Guid, so GetImageBytes on it returns null.
                newBookmark.Screenshot = new LorvitorCloudBookmarkScreenshot(newBookmark.Guid);
                return newBookmark;
            }

            var imageBytes = File.ReadAllBytes(tempFilePath);

            if (!File.Exists(tempFilePath))
                return newBookmark;

            newBookmark.Screenshot = new LorvitorCloudBookmarkScreenshot(imageBytes, newBookmark.Guid);

            if (File.Exists(tempFilePath))
                File.Delete(tempFilePath);

            return newBookmark;
        }

        public static CreateBookmarkRequest ToCreateGrpcRequest(this IBookmark bookmark, string recordingId, string scoringId)
        {
            // Time is converted to UTC first because protobuf Timestamp conversion requires a UTC
            // DateTime. The duration is fixed at 30 seconds, and the screenshot is always tagged
            // as JPEG.
            var request = new CreateBookmarkRequest
            {
                RecordingId = recordingId,
                ScoringId = scoringId,
                BookmarkId = bookmark.Guid,
                Timestamp = bookmark.Time.ToUniversalTime().ToTimestamp(),
                Duration = new Duration { Seconds = 30 },
                Message = bookmark.Notes,
                Screenshot = new ScreenshotData()
                {
                    Screenshot = ByteString.CopyFrom(bookmark.Screenshot.GetImageBytes()),
                    Format = ImageFormat.Jpeg
                },
                SheetBlob = ByteString.CopyFrom(bookmark.TemplateDescription.Blob),
                ShowInReports = bookmark.InReports
            };

            // Adds one Signal per metadata entry, in list order.
            foreach (IBookmarkSignalMetaData metaData in bookmark.Metadata)
            {
                request.Signals.Add((new Signal
                {
                    Type = metaData.SignalType,
                    AxisMin = metaData.AxisMin,
                    AxisMax = metaData.AxisMax
                }));
            }

            return request;
        }

        public static UpdateBookmarkRequest ToUpdateGrpcRequest(this IBookmark bookmark, string recordingId, string scoringId)
        {
            // Only the id, message and report flag travel in an update, so changes to time,
            // screenshot or sheet are not sent this way.
            var request = new UpdateBookmarkRequest
            {
                RecordingId = recordingId,
                ScoringId = scoringId,
                Bookmark = new BookmarkUpdate
                {
                    BookmarkId = bookmark.Guid,
                    Message = bookmark.Notes,
                    ShowInReports = bookmark.InReports
                }
            };

            return request;
        }

        public static DeleteBookmarkRequest ToDeleteGrpcRequest(this IBookmark bookmark, string recordingId, string scoringId)
        {
            var request = new DeleteBookmarkRequest
            {
                RecordingId = recordingId,
                ScoringId = scoringId,
                BookmarkId = bookmark.Guid,
            };

            return request;
        }
    }
}
