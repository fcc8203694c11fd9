extern alias server;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Lorvitor.RecordingServerCore;
using Xunit;

namespace Tests
{
    // A recording written by the program's own writer (111) is uploaded through 116's connection (009's GrpcImportClient:
    // import, chunk PUTs, completion with the files' hashes) to the recording server's stand-in, and comes back through
    // the connection's signal downloader (009's GrpcSignalClient) into a local folder, which 116's scan result of a
    // server recording loads with the same signals and samples.
    public class CloudRecordingTests
    {
        [Fact]
        public async Task A_written_recording_uploaded_to_the_server_is_downloaded_with_the_same_signals_and_samples()
        {
            var dir = RecordingServerCertificate.Folder;
            var recordingServer = new server::RecordingServer.Server(File.ReadAllText(Path.Combine(dir, "cert.pem")), File.ReadAllText(Path.Combine(dir, "key.pem")));
            var written = Path.Combine(Path.GetTempPath(), "cloud-up-" + Guid.NewGuid().ToString("N"));
            var local = Path.Combine(Path.GetTempPath(), "cloud-down-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(written);
            try
            {
                var samples = Enumerable.Range(0, 40000).Select(i => (double)(i % 3000)).ToArray(); // several upload chunks
                foreach (var (type, label) in new[] { (SignalTypes.ThoraxBeltAC, "Thorax"), (SignalTypes.AbdomenBeltAC, "Abdomen") })
                {
                    var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = 10, Format = DataFormat.Int16, Scale = 1, HASH = "rec-c1" };
                    var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(written, template, true, false);
                    signal.CreateSession(new DateTime(2024, 3, 1, 22, 0, 0));
                    Assert.True(signal.ActiveSession.Write(samples));
                    signal.ActiveSession.Close();
                    signal.Dispose();
                }
                var connection = new RecordingServerConnection("localhost:" + recordingServer.Port, "rec-c1", "sc-1");
                await connection.UpdateAccessTokenAsync();

                Assert.True(await connection.UploadRecordingAsync(written, null));
                Assert.True(await connection.UploadRecordingAsync(written, null)); // the same import again: already there

                var downloader = await connection.GetDownloader(local);
                downloader.Download();
                Assert.True(await downloader.SignalDownloadTask);

                Assert.Equal(2, Directory.GetFiles(local, "*.ndf").Length);
                var scan = new RecordingServerInLabScanResult(connection, local);
                var manager = new Lorvitor.DataManagement.LoadManager(scan, null, new LorvitorFileFormat(), null, false);
                await manager.Load(System.Threading.CancellationToken.None);
                var signals = manager.Recording.Signals;
                Assert.Equal(new[] { "Abdomen", "Thorax" }, signals.Select(s => s.Info.Label).OrderBy(l => l));
                foreach (var s in signals) Assert.Equal(samples, s.Sessions.Items.Single().ReadSamples(0, samples.Length, ReadOptions.None));
                foreach (var s in signals.OfType<IDisposable>()) s.Dispose();
            }
            finally
            {
                await recordingServer.StopAsync();
            }
        }
    }
}
