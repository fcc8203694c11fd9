// Part of the recording server's stand-in (see RecordingServer.cs): the import (upload) and recording services. An import
// lists a recording's files; each file gets one chunk URL on this stand-in's HTTP listener (loopback), where its bytes
// are PUT; CompleteUpload checks each file's size and SHA-256 (Base64) against what arrived, and the import's stream
// then reports Succeeded (the files are kept for the recording, which GetRecording reports Uploaded) or Failed.
// A repeated import id of a succeeded import is answered Succeeded at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording;
using ImportStatus = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import.CreateImportResponse.Types.ImportStatus;

namespace RecordingServer
{
    internal class ImportStore : ImportService.ImportServiceBase
    {
        private class Import
        {
            public CreateImportRequest Request;
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
            public readonly TaskCompletionSource<bool> Done = new TaskCompletionSource<bool>();
        }

        private readonly Dictionary<string, Import> _imports = new Dictionary<string, Import>();
        private readonly HttpListener _http = new HttpListener();
        private readonly string _prefix;

        /// <summary>The files of each recording whose import succeeded.</summary>
        public Dictionary<string, Dictionary<string, byte[]>> Recordings { get; } = new Dictionary<string, Dictionary<string, byte[]>>();

        public ImportStore()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _prefix = $"http://127.0.0.1:{port}/";
            _http.Prefixes.Add(_prefix);
            _http.Start();
            Task.Run(ServeChunks);
        }

        private async Task ServeChunks()
        {
            while (_http.IsListening)
            {
                HttpListenerContext context;
                try { context = await _http.GetContextAsync(); }
                catch (Exception) { return; }
                // /<import id>/<file name>?offset=N
                var parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                var offset = int.Parse(context.Request.QueryString["offset"] ?? "0");
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                lock (_imports)
                {
                    if (context.Request.HttpMethod == "PUT" && parts.Length == 2 && _imports.TryGetValue(parts[0], out var import)
                        && import.Files.TryGetValue(Uri.UnescapeDataString(parts[1]), out var file) && offset + body.Length <= file.Length)
                    {
                        body.ToArray().CopyTo(file, offset);
                        context.Response.StatusCode = 200;
                    }
                    else
                        context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public override async Task CreateImport(CreateImportRequest request, IServerStreamWriter<CreateImportResponse> responseStream, ServerCallContext context)
        {
            Import import;
            lock (_imports)
            {
                if (_imports.TryGetValue(request.ImportId, out import) && import.Done.Task.IsCompleted && import.Done.Task.Result)
                    import = null;
                else
                {
                    _imports[request.ImportId] = import = new Import { Request = request };
                    foreach (var file in request.Files)
                        import.Files[file.Name] = new byte[file.LongSize];
                }
            }
            if (import == null)
            {
                await responseStream.WriteAsync(new CreateImportResponse { ImportId = request.ImportId, Status = ImportStatus.Succeeded });
                return;
            }
            await responseStream.WriteAsync(new CreateImportResponse { ImportId = request.ImportId, Status = ImportStatus.Created });
            var succeeded = await import.Done.Task;
            await responseStream.WriteAsync(new CreateImportResponse { ImportId = request.ImportId, Status = succeeded ? ImportStatus.Succeeded : ImportStatus.Failed });
        }

        public override Task<StartFileUploadResponse> StartFileUpload(StartFileUploadRequest request, ServerCallContext context)
        {
            lock (_imports)
            {
                if (!_imports.TryGetValue(request.ImportId, out var import) || !import.Files.TryGetValue(request.File, out var file))
                    throw new RpcException(new Status(StatusCode.NotFound, $"No file {request.File} in import {request.ImportId}"));
                var response = new StartFileUploadResponse();
                if (file.Length > 0)
                    response.Chunks.Add(new Chunk { LongByteOffset = 0, ByteCount = file.Length, PutUrl = $"{_prefix}{request.ImportId}/{Uri.EscapeDataString(request.File)}?offset=0" });
                return Task.FromResult(response);
            }
        }

        public override Task<CompleteUploadResponse> CompleteUpload(CompleteUploadRequest request, ServerCallContext context)
        {
            lock (_imports)
            {
                if (!_imports.TryGetValue(request.ImportId, out var import))
                    throw new RpcException(new Status(StatusCode.NotFound, $"No import {request.ImportId}"));
                using (var sha = SHA256.Create())
                {
                    var ok = request.Files.Count == import.Files.Count && request.Files.All(f =>
                        import.Files.TryGetValue(f.Name, out var bytes) && Convert.ToBase64String(sha.ComputeHash(bytes)) == f.Hash);
                    if (ok)
                        Recordings[import.Request.RecordingId] = new Dictionary<string, byte[]>(import.Files);
                    import.Done.TrySetResult(ok);
                }
                return Task.FromResult(new CompleteUploadResponse());
            }
        }

        public void Stop() => _http.Close();

        /// <summary>The recording service: a recording is Uploaded once an import of it has succeeded.</summary>
        internal class RecordingStatusService : RecordingService.RecordingServiceBase
        {
            private readonly ImportStore _store;
            public RecordingStatusService(ImportStore store) { _store = store; }

            public override Task<Recording> GetRecording(GetRecordingRequest request, ServerCallContext context)
            {
                lock (_store._imports)
                    return Task.FromResult(new Recording
                    {
                        RecordingId = request.RecordingId,
                        RecordingStatus = _store.Recordings.ContainsKey(request.RecordingId) ? RecordingStatus.Uploaded : RecordingStatus.Unknown
                    });
            }
        }
    }
}
