/*
 * Wraps the scoring gRPC service of one recording server, whose URL is the only state kept between
 * calls. Each method gets a channel from ChannelFactory for that URL and builds a new service
 * client over it. It turns the access token into call metadata and passes the channel's
 * ShutdownToken, so a call is cancelled if the channel shuts down. Reads return a streamed scoring
 * or a summary, while updates, clears and scoring submission are single calls. SubmitAnalysis runs
 * three stages in order: it announces the reports, uploads their bytes in chunks to URLs the
 * server hands back, and then finalizes each upload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring;
using ScoringService = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.ScoringService.ScoringServiceClient;
using Period = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Period;

namespace Lorvitor.RecordingServerGrpc
{
    /// <summary>
    /// Holds only the server URL, so one instance can serve many recordings and scorings.
    /// </summary>
    public class GrpcScoringClient
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(GrpcScoringClient));
        private readonly string _serverUrl;

        public GrpcScoringClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        /// <summary>
        /// Starts a server-streaming call and hands back only its response stream. The caller
        /// drives reading with MoveNext, and nothing here reads the stream or disposes the call.
        /// </summary>
        public Grpc.Core.IAsyncStreamReader<GetScoringResponse> GetScoringStreamReader(
			string recordingId, 
			string scoringId,
            RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var scoringClient = new ScoringService(channel);
            var request = new GetScoringRequest {RecordingId = recordingId, ScoringId = scoringId};
            var headers = accessToken.GenerateMetadataFromAccessToken();
            var reply = scoringClient.GetScoring(request, headers, cancellationToken: channel.ShutdownToken).ResponseStream;
            
            return reply;
        }

        public ScoringSummary GetScoringSummary(
			string recordingId, 
			string scoringId,
            RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var scoringClient = new ScoringService(channel);
            var request = new GetScoringRequest {RecordingId = recordingId,ScoringId = scoringId};
            var headers = accessToken.GenerateMetadataFromAccessToken();
            // A blocking unary call, unlike the async methods below. The summary is logged at
            // debug level before it is returned.
            var reply = scoringClient.GetScoringSummary(request, headers, cancellationToken: channel.ShutdownToken);
            _logger.Debug(reply);

            return reply;
        }
        
        public async Task UpdateScoringAsync(
			string recordingId, 
			string scoringId,
            RecordingServerAccessToken accessToken,
            Dictionary<string, ScoringMarker> markerId2ScoringMarkers)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var scoringClient = new ScoringService(channel);
            var headers = accessToken.GenerateMetadataFromAccessToken();
            var request = new UpdateScoringRequest {RecordingId = recordingId, ScoringId = scoringId};

            // Copies every marker into the request's map field, keyed by marker id; the
            // dictionary's unique keys mean no duplicate entries can reach the map.
            foreach (var pair in markerId2ScoringMarkers)
            {
                request.MarkerUpdates.Add(pair.Key, pair.Value);
            }
            
            await scoringClient.UpdateScoringAsync(request, headers, cancellationToken: channel.ShutdownToken);
        }


        /// <summary>
        /// Same flow as UpdateScoringAsync, but the request also carries the automatic analysis
        /// info alongside the markers.
        /// </summary>
        public async Task UpdateAutomaticScoringAsync(
		string recordingId, 
		string scoringId,
        RecordingServerAccessToken accessToken,
        AutomaticAnalysisInfo analysisInfo,
        Dictionary<string, AutomaticScoringMarker> markerId2ScoringMarkers)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var scoringClient = new ScoringService(channel);
            var headers = accessToken.GenerateMetadataFromAccessToken();
            var request = new AutomaticAnalysisUpdateScoringRequest {
                    RecordingId = recordingId, ScoringId = scoringId, AnalysisInfo = analysisInfo
                };

            foreach (var pair in markerId2ScoringMarkers)
            {
                request.MarkerUpdates.Add(pair.Key, pair.Value);
            }
            
            await scoringClient.AutomaticAnalysisUpdateScoringAsync(request, headers, cancellationToken: channel.ShutdownToken);
        }

        public async Task ClearScoringAsync(
			string recordingId, 
			string scoringId,
            RecordingServerAccessToken accessToken)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var scoringClient = new ScoringService(channel);
            var headers = accessToken.GenerateMetadataFromAccessToken();
            
            var request = new ClearScoringRequest {RecordingId = recordingId, ScoringId = scoringId};

            // Only ids and headers are sent; the reply is awaited but not returned.
            await scoringClient.ClearScoringAsync(request, headers, cancellationToken: channel.ShutdownToken);
        }

        /// <summary>
        /// Submits the scoring at the given version together with the periods and returns the
        /// server's response to the caller.
        /// </summary>
        public async Task<SubmitScoringResponse> CompleteScoringAsync(
			string recordingId, 
			string scoringId,
            RecordingServerAccessToken accessToken,
            IEnumerable<Period> analysisPeriods,
            long version)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);
            var scoringClient = new ScoringService(channel);
            var headers = accessToken.GenerateMetadataFromAccessToken();

            var request = new SubmitScoringRequest
                {RecordingId = recordingId, ScoringId = scoringId, Version = version};
            // The periods are enumerated once here, when the request is built.
            request.SubmittedPeriods.AddRange(analysisPeriods);

            var result = await scoringClient.SubmitScoringAsync(request, headers, cancellationToken: channel.ShutdownToken);

            return result;
        }

        public async Task SubmitAnalysis(
        string recordingId, 
		string scoringId,
        RecordingServerAccessToken accessToken,
        long scoringVersion,
        IEnumerable<Period> periods,
        IEnumerable<ReportMetaData> reports)
        {
            _logger.Debug("Starting submit analysis");
            // Enumerates the reports once, reusing an existing array, so they can be tested for
            // emptiness and searched per upload without enumerating again.
            var reportEnumerated = reports as ReportMetaData[] ?? reports.ToArray();

            // With no reports the method returns before contacting the server, so the periods and
            // version are not submitted either.
            if (!reportEnumerated.Any())
            {
                return;
            }

            var channel = ChannelFactory.GetChannel(_serverUrl);
            var client = new ScoringService(channel);

            var headers = accessToken.GenerateMetadataFromAccessToken();

            _logger.Debug("Creating request");
            var request = new SubmitAnalysisRequest
            {
                RecordingId = recordingId,
                ScoringId = scoringId,
                FinalVersion = scoringVersion,
                Reports = new ReportsSubmission()
            };

            request.AnalysisPeriods.AddRange(periods);

            foreach (var reportMetaData in reportEnumerated)
            {
                _logger.Debug("Adding report " + reportMetaData.Name + " to request");
                // Each report is announced by its file name with size and SHA-256 only; two
                // reports with the same NameWithExtension would clash as map keys.
                request.Reports.Files.Add(reportMetaData.NameWithExtension, new Report
                {
                    Size = reportMetaData.Size, Sha256 = reportMetaData.Sha256
                });
            }

            _logger.Debug("Sending request");
            var response = await client.SubmitAnalysisAsync(request, headers, cancellationToken: channel.ShutdownToken);
            _logger.Debug("Request finished");
            // Maps each upload id from the response to the name and hash needed to finalize that
            // upload once its bytes are sent.
            var importMapping = new Dictionary<string, ReportToComplete>();

            using (var httpClient = new HttpClient())
            {
                _logger.Debug("Initialized httpClient");

                // Each upload entry the server returns is matched back to a local report by file
                // name.
                foreach (var kvp in response.Reports.Uploads)
                {
                    var fileToUpload = reportEnumerated.FirstOrDefault(l => l.NameWithExtension == kvp.Value.Name);
                    if (fileToUpload == null)
                    {
                        // An upload naming a file that was not announced stops the whole method
                        // before any upload is finalized.
                        throw new Exception("Imported file does not exists");
                    }

                    _logger.Debug("Sending file " + fileToUpload.NameWithExtension);
                    foreach (var chunk in kvp.Value.Chunks)
                    {
                        var copiedChunk = new byte[chunk.ByteCount];
                        // Each chunk is a slice of the report's Data: with offset 100 and count 50
                        // it copies bytes 100 to 149 and PUTs them to that chunk's URL. A failed
                        // PUT throws through EnsureSuccessStatusCode and ends the method.
                        Array.Copy(fileToUpload.Data, (long)chunk.ByteOffset, copiedChunk, 0, (long)chunk.ByteCount);
                        (await httpClient.PutAsync(chunk.PutUrl, new ByteArrayContent(copiedChunk), channel.ShutdownToken)).EnsureSuccessStatusCode();
                    }

                    _logger.Debug("Sent file " + fileToUpload.NameWithExtension);
                    // An upload is recorded for finalization only after all of its chunks were
                    // sent successfully.
                    importMapping.Add(kvp.Key, new ReportToComplete
                        {
                            Hash = fileToUpload.Sha256, Name = fileToUpload.NameWithExtension
                        }
                    );
                }
            }

            _logger.Debug("Sent");
            // Finalization starts only after every upload has finished, with one call per upload
            // id carrying that single file's name and hash.
            foreach (var finalizeImport in importMapping)
            {
                var completeMsg = new CompleteAnalysisUploadRequest
                {
                    Id = finalizeImport.Key, Files = {finalizeImport.Value}
                };
                _logger.Debug("Sending finalize " + completeMsg.Id);
                await client.CompleteAnalysisUploadAsync(completeMsg, headers,cancellationToken: channel.ShutdownToken);
            }
        }
    }
}
