/*
 * Reads a recording's bookmarks for one scoring as a server stream, and forwards create, delete
 * and update requests that the caller has already built. Every method obtains the channel for the
 * stored server URL and constructs a service client on it. It attaches headers from the access
 * token and passes the channel's shutdown token, so open calls are cancelled when the channel
 * shuts down.
 */
using System;
using System.Threading.Tasks;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Bookmarks;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcBookmarksClient
    {
        private readonly string _serverUrl;
        
        public GrpcBookmarksClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        /// <summary>
        /// Returns only the response stream. Messages arrive as the caller awaits MoveNext, and the
        /// stream ends when the server completes it.
        /// </summary>
        public IAsyncStreamReader<GetBookmarksResponse> GetBookmarksStreamReader(string recordingId, string scoringId,
            RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new BookmarksService.BookmarksServiceClient(channel);

            var request = new GetBookmarksRequest
            {
                RecordingId = recordingId,
                ScoringId = scoringId,
            };
            var metadata = accessToken.GenerateMetadataFromAccessToken();

            return client.GetBookmarks(request, headers: metadata, cancellationToken: channel.ShutdownToken)
                .ResponseStream;
        }

        /// <summary>
        /// The request is sent as given, so the caller fills its contents. The returned task
        /// completes once the server replies and faults if the call fails.
        /// </summary>
        public async Task CreateBookmark(CreateBookmarkRequest request, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new BookmarksService.BookmarksServiceClient(channel);

            var metadata = accessToken.GenerateMetadataFromAccessToken();

            await client.CreateBookmarkAsync(request, headers: metadata, cancellationToken: channel.ShutdownToken);
        }

        public async Task DeleteBookmark(DeleteBookmarkRequest request, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new BookmarksService.BookmarksServiceClient(channel);

            var metadata = accessToken.GenerateMetadataFromAccessToken();

            await client.DeleteBookmarkAsync(request, headers: metadata, cancellationToken: channel.ShutdownToken);
        }
        
        public async Task UpdateBookmark(UpdateBookmarkRequest request, RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new BookmarksService.BookmarksServiceClient(channel);

            var metadata = accessToken.GenerateMetadataFromAccessToken();

            await client.UpdateBookmarkAsync(request, headers: metadata, cancellationToken: channel.ShutdownToken);
        }
    }
}
