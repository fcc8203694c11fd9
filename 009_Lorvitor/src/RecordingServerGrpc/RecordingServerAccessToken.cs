/*
 * Holds the current access token string, raises AccessTokenChanged when it changes, and turns it
 * into gRPC bearer metadata.
 */
using System;
using Grpc.Core;

namespace Lorvitor.RecordingServerGrpc;

public class RecordingServerAccessToken
{
    private string? _string;
    public event EventHandler<AccessTokenChangedEventArgs>? AccessTokenChanged;
    public string? String
    {
        get => this._string;
        set
        {
            // The comparison ignores case, so a value differing only in case is dropped and raises
            // no event; setting null when already null is also skipped.
            if (string.Equals(this._string, value, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            this._string = value;
            AccessTokenChanged?.Invoke(this, new AccessTokenChangedEventArgs(this._string));
        }
    }

    public Metadata GenerateMetadataFromAccessToken()
    {
        var metadata = new Metadata();
        metadata.Add("authorization", $"Bearer {this.String}");
        return metadata;
    }
}
