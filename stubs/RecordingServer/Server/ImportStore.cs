// Part of the recording server's stand-in (see RecordingServer.cs): the import of a recording's files and the signal service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Signals;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Signals.V2;
using ImportStatus = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Import.CreateImportResponse.Types.ImportStatus;

namespace RecordingServer
{
    /// <summary>
    /// Runs an import over two channels: gRPC calls open and settle it, and an HttpListener on a
    /// loopback port takes the file bytes and serves the kept files and screenshots. The port is
    /// found by briefly binding a TcpListener to port 0. CreateImport registers an import id once,
    /// with a zero-filled buffer for each declared file, reports Created, and waits until
    /// CompleteUpload settles it; a repeat call after success answers Succeeded at once.
    /// StartFileUpload splits a file into 64 KiB PUT URLs, so a 150,000-byte file gets offsets 0,
    /// 65536 and 131072, and the last chunk carries 18,928 bytes. CompleteUpload succeeds only when
    /// the file count matches and the base64 SHA-256 of each received file equals its given hash.
    /// On success it copies the file map under the recording id, which the signal and recording
    /// services read. Any failure while handling an HTTP request answers 404.
    /// </summary>
    public class ImportStore : ImportService.ImportServiceBase
    {
        private const int ChunkSize = 64 * 1024;

        private class Import
        {
            public string RecordingId;
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
            public readonly TaskCompletionSource<bool> Done = new TaskCompletionSource<bool>();
        }

        private readonly Dictionary<string, Import> _imports = new Dictionary<string, Import>();
        private readonly Dictionary<string, Dictionary<string, byte[]>> _recordings = new Dictionary<string, Dictionary<string, byte[]>>();
        private readonly Dictionary<string, byte[]> _screenshots = new Dictionary<string, byte[]>();
        private readonly HttpListener _http = new HttpListener();
        private readonly string _baseUrl;

        public ImportStore()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _baseUrl = $"http://127.0.0.1:{port}/";
            _http.Prefixes.Add(_baseUrl);
            _http.Start();
            Task.Run(Serve);
        }

        public SignalImpl Signals => new SignalImpl(this);

        /// <summary>The files of each recording whose import succeeded.</summary>
        public Dictionary<string, Dictionary<string, byte[]>> Recordings => _recordings;

        public void Stop() => _http.Close();

        /// <summary>Keeps a bookmark's screenshot and gives the URL it is downloaded from.</summary>
        public string KeepScreenshot(string recordingId, string bookmarkId, byte[] image)
        {
            var key = $"{Uri.EscapeDataString(recordingId)}/{Uri.EscapeDataString(bookmarkId)}";
            lock (_screenshots) _screenshots[key] = image;
            return $"{_baseUrl}screenshots/{key}";
        }

        public override async Task CreateImport(CreateImportRequest request, IServerStreamWriter<CreateImportResponse> responseStream, ServerCallContext context)
        {
            Import import;
            bool known;
            lock (_imports)
            {
                known = _imports.TryGetValue(request.ImportId, out import);
                if (!known)
                {
                    import = new Import { RecordingId = request.RecordingId };
                    foreach (var f in request.Files) import.Files[f.Name] = new byte[f.LongSize];
                    _imports[request.ImportId] = import;
                }
            }
            if (known && import.Done.Task.IsCompleted && import.Done.Task.Result)
            {
                await responseStream.WriteAsync(new CreateImportResponse { ImportId = request.ImportId, Status = ImportStatus.Succeeded });
                return;
            }
            await responseStream.WriteAsync(new CreateImportResponse { ImportId = request.ImportId, Status = ImportStatus.Created });
            var ok = await import.Done.Task;
            await responseStream.WriteAsync(new CreateImportResponse { ImportId = request.ImportId, Status = ok ? ImportStatus.Succeeded : ImportStatus.Failed });
        }

        public override Task<StartFileUploadResponse> StartFileUpload(StartFileUploadRequest request, ServerCallContext context)
        {
            var size = Find(request.ImportId).Files[request.File].LongLength;
            var response = new StartFileUploadResponse();
            for (long offset = 0; offset < size; offset += ChunkSize)
                response.Chunks.Add(new UploadChunk
                {
                    PutUrl = $"{_baseUrl}imports/{request.ImportId}/{Uri.EscapeDataString(request.File)}?offset={offset}",
                    LongByteOffset = offset,
                    ByteCount = Math.Min(ChunkSize, size - offset)
                });
            return Task.FromResult(response);
        }

        public override Task<Empty> CompleteUpload(CompleteUploadRequest request, ServerCallContext context)
        {
            var import = Find(request.ImportId);
            bool ok;
            using (var sha = SHA256.Create())
                ok = request.Files.Count == import.Files.Count &&
                     request.Files.All(f => import.Files.TryGetValue(f.Name, out var bytes) && Convert.ToBase64String(sha.ComputeHash(bytes)) == f.Hash);
            if (ok)
                lock (_recordings) _recordings[import.RecordingId] = new Dictionary<string, byte[]>(import.Files);
            import.Done.TrySetResult(ok);
            return Task.FromResult(new Empty());
        }

        private Import Find(string importId)
        {
            lock (_imports)
                return _imports.TryGetValue(importId, out var import) ? import : throw new RpcException(new Status(StatusCode.NotFound, $"No import {importId}"));
        }

        private async Task Serve()
        {
            while (_http.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await _http.GetContextAsync(); } catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception) { ctx.Response.StatusCode = 404; }
                try { ctx.Response.Close(); } catch (Exception) { }
            }
        }

        // PUT imports/<import>/<file>?offset=N: a chunk of an import's file; GET recordings/<recording>/<file>: a kept file;
        // GET screenshots/<recording>/<bookmark>: a bookmark's screenshot.
        private void Handle(HttpListenerContext ctx)
        {
            var parts = ctx.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            if (ctx.Request.HttpMethod == "PUT" && parts[0] == "imports")
            {
                var file = Find(parts[1]).Files[parts[2]];
                var body = new MemoryStream();
                ctx.Request.InputStream.CopyTo(body);
                Buffer.BlockCopy(body.ToArray(), 0, file, int.Parse(ctx.Request.QueryString["offset"]), (int)body.Length);
            }
            else if (ctx.Request.HttpMethod == "GET" && parts[0] == "recordings")
            {
                byte[] bytes;
                lock (_recordings) bytes = _recordings[parts[1]][parts[2]];
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else if (ctx.Request.HttpMethod == "GET" && parts[0] == "screenshots")
            {
                byte[] bytes;
                lock (_screenshots) bytes = _screenshots[$"{Uri.EscapeDataString(parts[1])}/{Uri.EscapeDataString(parts[2])}"];
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else throw new InvalidOperationException();
        }

        public class SignalImpl : SignalService.SignalServiceBase
        {
            private readonly ImportStore _store;
            public SignalImpl(ImportStore store) { _store = store; }

            public override Task<GetSignalsResponse> GetSignals(GetSignalsRequest request, ServerCallContext context)
            {
                Dictionary<string, byte[]> files;
                lock (_store._recordings)
                    if (!_store._recordings.TryGetValue(request.RecordingId, out files))
                        throw new RpcException(new Status(StatusCode.NotFound, $"No recording {request.RecordingId}"));
                var response = new GetSignalsResponse { VideoSignals = new VideoSignals() };
                // the imported signal files (the program's data files, .ndf, or its desktop writer's .bin) are served as .ndf
                foreach (var f in files.Where(f => new[] { ".ndf", ".bin" }.Contains(Path.GetExtension(f.Key).ToLowerInvariant())))
                    response.NdfSignals.Add(new NdfSignal { Name = Path.ChangeExtension(f.Key, ".ndf"), Size = f.Value.LongLength, DownloadUrl = $"{_store._baseUrl}recordings/{Uri.EscapeDataString(request.RecordingId)}/{Uri.EscapeDataString(f.Key)}" });
                return Task.FromResult(response);
            }
        }

        /// <summary>The recording service: a recording is Uploaded once an import of it has succeeded.</summary>
        internal class RecordingStatusService : Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.RecordingService.RecordingServiceBase
        {
            private readonly ImportStore _store;
            private readonly DeviceConfigStore _deviceConfigs;
            public RecordingStatusService(ImportStore store, DeviceConfigStore deviceConfigs) { _store = store; _deviceConfigs = deviceConfigs; }

            public override Task<Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.Recording> GetRecording(
                Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.GetRecordingRequest request, ServerCallContext context)
            {
                Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.Recording recording;
                lock (_store._recordings)
                    recording = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.Recording
                    {
                        RecordingId = request.RecordingId,
                        RecordingStatus = _store._recordings.ContainsKey(request.RecordingId)
                            ? Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.RecordingStatus.Uploaded : Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.RecordingStatus.Unknown
                    };
                _deviceConfigs.Describe(request.RecordingId, recording);
                return Task.FromResult(recording);
            }
        }
    }
}
