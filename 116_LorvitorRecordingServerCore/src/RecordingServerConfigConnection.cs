/*
 * Adds calls for patient info, device configuration and recording status on top of
 * RecordingServerConnection. Reads go through the base ExecuteGetWithRetriesAsync, using the basic
 * policy overridden here: three retries 200 ms apart. The configuration write runs through
 * Monitor.ExecuteSaveAsync wrapped around a separate cascading policy with exponential back-off.
 * Each attempt builds a new gRPC client for TargetPath and asks for a valid access token inside
 * the retried delegate. This means every retry repeats the token lookup as well as the call.
 */
using Microsoft.Extensions.Logging;
using Lorvitor.RecordingServerCore.Contract;
using Lorvitor.RecordingServerGrpc;
using RecordingService = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.RecordingService;
using GetRecordingRequest = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.GetRecordingRequest;
using Polly;
using Polly.Retry;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace Lorvitor.RecordingServerCore;

public class RecordingServerConfigConnection : RecordingServerConnection, IConfigConnection
{
    /// <summary>
    /// Holds the constructor's logger, which may be null, for GetLogger and the cascading policy's
    /// retry callback.
    /// </summary>
    private readonly ILogger _injectedLogger;

    public RecordingServerConfigConnection(
        string uri,
        string? recordingId,
        string? scoringId,
        string userId,
        ILogger? logger = null)
        : base(uri, recordingId, scoringId, userId, logger)
    {
        // The logger may be null; the cascading policy's retry callback calls it with a null
        // check.
        _injectedLogger = logger;
    }

    /// <summary>
    /// Hands the base class the same logger given to the constructor, or null if none was given.
    /// </summary>
    protected override ILogger? GetLogger()
    {
        return _injectedLogger;
    }

    protected override AsyncRetryPolicy GetBasicRetryPolicy()
    {
        // Retries only statuses accepted by IsBasicRetryRpcStatus, up to three times with a fixed
        // 200 ms pause, and labels each retry with its attempt number.
        return CreateRetryPolicy(
            IsBasicRetryRpcStatus,
            3,
            _ => TimeSpan.FromMilliseconds(200),
            (_, retryCount) => $"Exception caught during retry {retryCount}");
    }

    /// <summary>
    /// Every client in this class targets the base class's TargetPath.
    /// </summary>
    private string Address => TargetPath;

    public async Task<PatientInfo?> GetPatientInfoAsync(string recordingId)
    {
        return await ExecuteGetWithRetriesAsync<PatientInfo?>(async () =>
                                                              {
                                                                  // The client is built inside the delegate, so each
                                                                  // retry attempt starts with a new client rather than
                                                                  // reusing one from a failed attempt.
                                                                  var client = new GrpcPatientInfoClient(Address);
                                                                  string id = recordingId;
                                                                  // The token is fetched inside the delegate, so each
                                                                  // retry gets its token from GetValidAccessToken
                                                                  // again instead of reusing the one from the failed
                                                                  // attempt.
                                                                  RecordingServerAccessToken accessToken = await GetValidAccessToken();
                                                                  return await client.GetPatientInfo(id, accessToken)
                                                                                     .ToContract();
                                                              });
    }

    public async Task<ConfigurationInfo?> GetConfigurationInfoAsync(string recordingId)
    {
        return await ExecuteGetWithRetriesAsync<ConfigurationInfo?>(async () =>
                                                                    {
                                                                        var client = new GrpcDeviceConfigurationClient(Address);
                                                                        string id = recordingId;
                                                                        RecordingServerAccessToken accessToken = await GetValidAccessToken();
                                                                        return await client.GetDeviceConfig(id, accessToken)
                                                                                           .ToContract();
                                                                    });
    }

    public async Task<ConfigurationInfo?> GetConfigurationInfoAsyncWithRetries(string recordingId)
    {
        // Only forwards to GetConfigurationInfoAsync, so its retries are the same basic ones and
        // no more are added.
        return await GetConfigurationInfoAsync(recordingId);
    }

    public async Task<bool> SetConfigurationInfo(string recordingId,
                                                 string deviceId,
                                                 string recordingTypeId,
                                                 string deviceProfileId,
                                                 Dictionary<string, string> configurationFiles)
    {
        // The cascading policy runs inside Monitor.ExecuteSaveAsync. The whole retry sequence, up
        // to five attempts, is therefore a single save from the monitor's point of view.
        return await Monitor.ExecuteSaveAsync(() => GetCascadingRetryPolicy().ExecuteAsync(async () =>
                                                                                            {
                                                                                                var client = new GrpcDeviceConfigurationClient(Address);
                                                                                                string id = recordingId;

                                                                                                RecordingServerAccessToken accessToken = await GetValidAccessToken();
                                                                                                return await client.SetDeviceConfig(id,
                                                                                                                                    accessToken,
                                                                                                                                    deviceId,
                                                                                                                                    recordingTypeId,
                                                                                                                                    deviceProfileId,
                                                                                                                                    configurationFiles);
                                                                                            }));
    }

    public async Task<RecordingStatus> GetRecordingStatusAsync(string? recordingId = null)
    {
        return await ExecuteGetWithRetriesAsync(async () =>
        {
            var client = new RecordingService.RecordingServiceClient(ChannelFactory.GetChannel(Address));
            RecordingServerAccessToken accessToken = await GetValidAccessToken();
            // A null recordingId falls back to the RecordingId this connection was built with. The
            // token is turned into call metadata for the request.
            return await client.GetRecordingAsync(new GetRecordingRequest { RecordingId = recordingId ?? RecordingId },
                accessToken.GenerateMetadataFromAccessToken()).ResponseAsync.ToContract();
        });
    }

    private AsyncRetryPolicy GetCascadingRetryPolicy()
    {
        // Only exceptions for which IsInnerBasicRetryException returns true are retried. The waits
        // for retries 1 to 4 are 2^n seconds: 2, 4, 8 and 16, so about 30 seconds in total. After
        // the fourth retry fails, its exception propagates to the caller.
        return Policy
               .Handle<Exception>(IsInnerBasicRetryException)
               .WaitAndRetryAsync(4,
                                  retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
                                  (exception, timeSpan, retryCount, _) =>
                                  {
                                      // timeSpan.Seconds is the seconds component, which equals
                                      // the full wait here because no delay reaches 60 seconds.
                                      _injectedLogger?.LogError(exception,
                                                               "Exception caught during retry {retryCount}, waiting for {Seconds} seconds before next retry",
                                                               retryCount,
                                                               timeSpan.Seconds);
                                  });
    }
}
