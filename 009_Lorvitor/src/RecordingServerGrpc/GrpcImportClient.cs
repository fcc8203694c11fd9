using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using log4net;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ComponentModel.Mode;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording;
using ImportService = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import.ImportService.ImportServiceClient;

namespace Lorvitor.RecordingServerGrpc
{
    public class GrpcImportClient
    {
        private readonly string _serverUrl;
        /// <summary>
        /// 5 GiB, that is 5 * 1024^3 bytes. A single file at or above this size stops the whole
        /// import before anything is created on the server.
        /// </summary>
        private const long FiveGbLimit = 5368709120L;
        private static readonly ILog Logger = LogManager.GetLogger("GrpcImportClient");

        public GrpcImportClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        public async Task<bool> ImportFiles(
            string recordingId,
            RecordingServerAccessToken accessToken,
            string directory,
            IProgress<double> progress,
            Func<Task<RecordingServerAccessToken>> getRefreshedToken,
            HttpMessageHandler retryHandler)
        {
            var channel = ChannelFactory.GetChannel(_serverUrl);

            var importService = new ImportService(channel);

            var headers = accessToken.GenerateMetadataFromAccessToken();

            // Files ending in .bak, in any case, are never uploaded. They are also left out of the
            // import id and the size checks.
            var files = Directory.GetFiles(directory)
                                 .Where(f => !f.EndsWith(".bak", StringComparison.InvariantCultureIgnoreCase))
                                 .Select(f => new FileImportModel(f))
                                 .ToArray();

            var filesOverLimit = files.Where(f => f.Length >= FiveGbLimit).ToList();
            if (filesOverLimit.Any())
            {
                Logger.Error($"Upload failed, files exceed upload limit: {string.Join(", ", filesOverLimit.Select(f => f.Name))}");
                return false;
            }

            var importRequest = new CreateImportRequest
            {
                RecordingId = recordingId,
                ImportId = GenerateImportId(recordingId, directory, files), // importId must be idempotent so a repeated import maps to the same Import resource
                Files =
                {
                    files.Select(f => new FileToImport {Name = f.Name, LongSize = f.Length})
                }
            };

            // The streaming call has a 60 minute deadline. It stays open for the whole upload so
            // that status messages can be read from it later.
            using var call = importService.CreateImport(importRequest, headers, DateTime.UtcNow.Add(TimeSpan.FromMinutes(60)));

            // The first message carries the server's import id and status. A reused import id can
            // come back as Succeeded straight away.
            await call.ResponseStream.MoveNext();
            var importData = call.ResponseStream.Current;

            // If status is Succeeded, the import data already exists in the cloud (duplicated import) - no need to upload the files and wait for completion
            if (importData.Status == CreateImportResponse.Types.ImportStatus.Succeeded)
            {
                return true;
            }

            // Each file is registered first, and the reply lists the chunk URLs to upload. Files
            // are registered one after another, in directory order.
            var filesToUpload = new List<(string, StartFileUploadResponse)>();
            foreach (var file in files)
            {
                var startUploadResponse = await importService.StartFileUploadAsync(new StartFileUploadRequest
                {
                    ImportId = importData.ImportId,
                    File = file.Name
                }, headers);

                filesToUpload.Add((file.FullPath, startUploadResponse));
            }

            //Upload the files
            var totalBytes = importRequest.Files.Sum(f => f.LongSize);
            await UploadFiles(totalBytes, filesToUpload, progress, retryHandler);

            //Notify the files where completed to server
            var completeRequest = new CompleteUploadRequest
            {
                ImportId = importData.ImportId,
                Files =
                {
                    files.Select(f => new FileToComplete {Name = f.Name, Hash = f.Hash})
                }
            };

            // The upload can take long enough for the token to expire. The shared token object is
            // updated in place, so the caller also sees the new string.
            accessToken.String = (await getRefreshedToken()).String; // Refresh the access token to ensure it is valid
            headers = accessToken.GenerateMetadataFromAccessToken(); // This does not update the headers variable supplied to grpc, so we need to do this manually
            await importService.CompleteUploadAsync(completeRequest, headers);

            //Wait for the import to complete - due to latency we may not receive the final message if we are finished processing before the messages are sent,
            // so we need to have a timeout ready.
            var idleTimeout = totalBytes < FiveGbLimit
                                  ? TimeSpan.FromMinutes(5)
                                  : TimeSpan.FromMinutes(10);

            var sw = Stopwatch.StartNew();
            var success = await WaitForImportCompletion(call.ResponseStream, idleTimeout);
            Logger.Debug($"Time to wait for import completion = {sw.Elapsed.TotalSeconds} sec");
            return success;
        }

        /// <summary>
        /// Reads status messages until Succeeded or Failed. If no message arrives within
        /// idleTimeout, it stops waiting and makes one final read after a 5 second grace period.
        /// Any other status keeps the loop going.
        /// </summary>
        private static async Task<bool> WaitForImportCompletion(IAsyncStreamReader<CreateImportResponse> stream, TimeSpan idleTimeout)
        {
            while (true)
            {
                using var cts = new CancellationTokenSource();
                var moveNextTask = stream.MoveNext(cts.Token);
                var delayTask = Task.Delay(idleTimeout);

                // Wait for either MoveNextAsync or Task.Delay to complete
                if (await Task.WhenAny(moveNextTask, delayTask) != delayTask) // moveNextTask completed
                {
                    if (!await moveNextTask)
                    {
                        Logger.Error("Grpc stream has disposed, import status is unknown.");
                        return false;
                    }
                    var response = stream.Current;

                    if (response.Status == CreateImportResponse.Types.ImportStatus.Succeeded)
                        return true;
                    if (response.Status == CreateImportResponse.Types.ImportStatus.Failed)
                        return false;
                }
                else // Task.Delay completed, implying server message(s) did not arrive before idleTimeout logic
                {
                    // Notify gRPC to get the final state from the server
                    Logger.Error("No recording-server message received before timeout logic.");
                    // Cancelling the token cancels the pending MoveNext, which can end the stream.
                    // The final read below then returns false or throws.
                    cts.Cancel();
                    break;
                }
            }

            // If we have reached this point the server has gone idle. Ask the server for the latest status, after a grace period (to allow for latency)
            await Task.Delay(TimeSpan.FromSeconds(5));
            try
            {
                // A stream that has ended returns false here and is reported as an unknown status.
                // An RpcException, including cancellation, is treated as a failure.
                if (await stream.MoveNext())
                {
                    return stream.Current.Status == CreateImportResponse.Types.ImportStatus.Succeeded;
                }
            }
            catch (RpcException)
            {
                return false;
            }

            Logger.Error("Grpc stream has disposed, import status is unknown.");
            return false;
        }

        private static async Task UploadFiles(long totalBytes, IEnumerable<(string fullPath, StartFileUploadResponse)> filesToUpload, IProgress<double> progress, HttpMessageHandler retryHandler)
        {
            // Bytes the server did not ask for are counted as already uploaded, so progress starts
            // above zero when resuming. For example, with 100 bytes in total and 40 bytes in
            // chunks, progress starts at 0.6.
            var totalbytesToUpload = filesToUpload.SelectMany(f => f.Item2.Chunks).Sum(c => c.ByteCount);
            long uploadedBytes = totalBytes - totalbytesToUpload;

            using var httpClient = new HttpClient(retryHandler);
            foreach (var (fullPath, upload) in filesToUpload)
            {
                using (var openFile = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    foreach (var chunk in upload.Chunks)
                    {
                        // Chunks can come in any order, so the stream is positioned at each
                        // chunk's own offset.
                        openFile.Seek(chunk.LongByteOffset, SeekOrigin.Begin);
                        var buffer = new byte[chunk.ByteCount];
                        // The cast assumes a chunk fits in an int. Only one read call is made per
                        // chunk.
                        await openFile.ReadAsync(buffer, 0, (int) chunk.ByteCount);

                        // The PUT goes straight to the chunk URL, not through gRPC. The response
                        // status is not checked here, and retries are left to retryHandler.
                        await httpClient.PutAsync(chunk.PutUrl, new ByteArrayContent(buffer));
                        uploadedBytes += chunk.ByteCount;
                        progress?.Report((double) uploadedBytes / totalBytes);
                    }
                }
            }
        }

        //Files must be ordered so the hash will be the same on the next attempt
        private static string GenerateImportId(string guid, string directory, FileImportModel[] files)
        {
            // Sorting by length makes the id independent of the order in which the directory lists
            // its files. Files of equal length keep their relative order.
            var hashValues = string.Join(",", files.OrderBy(f => f.Length).Select(f => f.Hash));

            var input = $"{guid}:{directory}:{hashValues}";
            using var md5 = MD5.Create();
            var safeFormat = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
            // An MD5 digest is 16 bytes, which is exactly the size Guid needs, so the same inputs
            // always give the same GUID text.
            var newGuid = new Guid(safeFormat);
            return newGuid.ToString();
        }
    }
}
