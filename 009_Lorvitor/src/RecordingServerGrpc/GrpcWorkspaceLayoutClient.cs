/*
 * Reads and writes a workspace layout, stored on the server as an opaque byte blob and keyed by
 * recording and scoring ids. Each call builds a client on the channel for the configured URL and
 * attaches the bearer header from the token. It ties cancellation to the channel's shutdown token
 * and sets no deadline.
 */
using System.Threading.Tasks;
using Google.Protobuf;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Workspace.Layout;

namespace Lorvitor.RecordingServerGrpc;

public class GrpcWorkspaceLayoutClient
{
    private readonly string _serverUrl;

    public GrpcWorkspaceLayoutClient(string serverUrl)
    {
        this._serverUrl = serverUrl;
    }

    public async Task<byte[]> GetWorkspaceLayoutBlobAsync(string recordingId, string scoringId, RecordingServerAccessToken accessToken)
    {
        var channel = ChannelFactory.GetChannel(_serverUrl);
        var client = new WorkspaceLayoutService.WorkspaceLayoutServiceClient(channel);
        var request = new GetWorkspaceLayoutRequest
        {
            RecordingId = recordingId,
            ScoringId = scoringId
        };

        var headers = accessToken.GenerateMetadataFromAccessToken();

        var blob = await client.GetAsync(request, headers, cancellationToken: channel.ShutdownToken);
        // ToByteArray copies the protobuf bytes into a new array that the caller owns.
        return blob.Data.ToByteArray();
    }

    public async Task SetWorkspaceLayoutBlobAsync(string recordingId, string scoringId, RecordingServerAccessToken accessToken, byte[] workspaceLayoutBlob)
    {
        var channel = ChannelFactory.GetChannel(_serverUrl);
        var client = new WorkspaceLayoutService.WorkspaceLayoutServiceClient(channel);
        // CopyFrom snapshots the array, so later changes by the caller do not alter the request.
        var data = ByteString.CopyFrom(workspaceLayoutBlob);
        var request = new WorkspaceLayout
        {
            RecordingId = recordingId,
            ScoringId = scoringId,
            Data = data
        };

        var headers = accessToken.GenerateMetadataFromAccessToken();

        await client.SetAsync(request, headers, cancellationToken: channel.ShutdownToken);
    }
}
