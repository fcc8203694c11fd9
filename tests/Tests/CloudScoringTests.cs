/*
 * Uploads one written signal as a second scorer along with a marker and a patient note, and puts
 * patient info and a device event directly into the in-process server. It then opens the recording
 * as another user through the scan result and checks that the signal, patient, note, marker and
 * device event all arrived. A marker added locally must then appear on the server. A marker the
 * other scorer deletes must disappear locally. Short polling loops wait for these asynchronous
 * streams to deliver.
 */
extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using ScoringMarker = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.ScoringMarker;
using Deleted = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Deleted;
using Lorvitor.PriraRa;
using Lorvitor.RecordingServerCore;
using Xunit;
using ServerDeviceEvent = server::Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceEvents.DeviceEvent;
using ServerPatientInfo = server::Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo.PatientInfo;

namespace Tests
{
    // The /recording job (the OpenCloudRecordingHandler makes this connection and scan result): a recording written by
    // the program's own writer and uploaded to the recording server's stand-in opens through the RecordingServerScanResult
    // as a cloud recording with its signals, the patient, the notes, the device events and the scoring another scorer keeps
    // on the server (the scoring, notes and device-event streams and calls); a marker scored locally goes back to the server.
    public class CloudScoringTests
    {
        /// <summary>
        /// Builds a protobuf marker: the type name comes from MarkerType.ToString, the signal is
        /// empty, Deleted is left at its default, and it has a start timestamp and a length in
        /// seconds.
        /// </summary>
        static ScoringMarker Marker(MarkerType type, DateTime start, int seconds) => new ScoringMarker
        {
            EventType = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Type { Value = type.ToString() },
            Signal = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Signal { Value = "" }, Deleted = new Deleted(),
            Timestamp = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Timestamp { Value = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(start) },
            Duration = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Duration { Value = Google.Protobuf.WellKnownTypes.Duration.FromTimeSpan(TimeSpan.FromSeconds(seconds)) }
        };

        [Fact]
        public async Task A_cloud_recording_opens_with_the_servers_scoring_patient_notes_and_device_events_and_sends_a_local_marker_back()
        {
            var dir = RecordingServerCertificate.Folder;
            var recordingServer = new server::RecordingServer.Server(File.ReadAllText(Path.Combine(dir, "cert.pem")), File.ReadAllText(Path.Combine(dir, "key.pem")));
            var written = Path.Combine(Path.GetTempPath(), "cloud-rec-" + Guid.NewGuid().ToString("N"));
            var local = Path.Combine(Path.GetTempPath(), "cloud-open-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(written);
            try
            {
                // DateTimeKind.Utc is needed because Protobuf's Timestamp.FromDateTime rejects
                // DateTime values of any other kind.
                var start = new DateTime(2024, 3, 1, 22, 0, 0, DateTimeKind.Utc);
                // HASH is the same string as the recording id both connections use.
                var template = new ChannelTemplate { Type = SignalTypes.ThoraxBeltAC, Label = "Thorax", SamplingRate = 10, Format = DataFormat.Int16, Scale = 1, HASH = "rec-s1" };
                var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(written, template, true, false);
                signal.CreateSession(start);
                // 6000 samples cycling 0 to 99.
                Assert.True(signal.ActiveSession.Write(Enumerable.Range(0, 6000).Select(i => (double)(i % 100)).ToArray()));
                signal.ActiveSession.Close();
                signal.Dispose();
                var address = "localhost:" + recordingServer.Port;
                // Uploads as "scorer-2", while the recording is opened later as "user-1", so this
                // scorer's markers and notes come from another user.
                var otherScorer = new RecordingServerConnection(address, "rec-s1", "sc-1", "scorer-2");
                await otherScorer.UpdateAccessTokenAsync();
                Assert.True(await otherScorer.UploadRecordingAsync(written, null));
                // m-1 starts two minutes after the recording and lasts 15 s.
                await otherScorer.UploadMarkerChanges(new Dictionary<string, ScoringMarker> { ["m-1"] = Marker(FullTypes.Apnea.Obstructive, start.AddMinutes(2), 15) });
                // Stored under the patient category. It is read back below as SubjectInfo.Notes.
                await otherScorer.SetNote(RecordingNoteCategory.Patient, "snores loudly");
                recordingServer.PutPatientInfo(new ServerPatientInfo { RecordingId = "rec-s1", Id = "P-1", FirstName = "Ada", LastName = "Berg", SexAtBirth = "Female" });
                var deviceEvent = new ServerDeviceEvent { Type = "Technician-BodyPosition", Signal = "", Timestamp = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(start.AddMinutes(1)), Duration = Google.Protobuf.WellKnownTypes.Duration.FromTimeSpan(TimeSpan.FromSeconds(5)) };
                recordingServer.PutDeviceEvents("rec-s1", new[] { deviceEvent });

                // No UpdateAccessTokenAsync call is made on this connection before the scan result
                // uses it.
                var connection = new RecordingServerConnection(address, "rec-s1", "sc-1", "user-1");
                var scan = new RecordingServerScanResult(connection, local);
                // IsDataReady must complete with true before the load manager reads the folder.
                Assert.True(await scan.IsDataReady);
                var manager = new Lorvitor.DataManagement.LoadManager(scan, null, new LorvitorFileFormat(), null, false);
                await manager.Load(System.Threading.CancellationToken.None);
                var recording = manager.Recording;

                Assert.IsType<LorvitorCloudRecording>(recording);
                Assert.Equal("Thorax", recording.Signals.Single().Info.Label);
                Assert.Equal("Berg", recording.Info.SubjectInfo.LastName);
                Assert.Equal("snores loudly", recording.Info.SubjectInfo.Notes);
                // Looks over all time for overlapping obstructive apneas. Single requires that
                // exactly the server's marker is there.
                var apnea = recording.Scorings.Active.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Apnea.Obstructive).ToMarkers().Single();
                Assert.Equal("m-1", apnea.ID);
                // The period is rebuilt from the protobuf timestamp and duration: start plus two
                // minutes, 15 s long.
                Assert.Equal(new Period(start.AddMinutes(2), TimeSpan.FromSeconds(15)), apnea.Period);
                Assert.Single(recording.Scorings.DeviceEvents.Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers());

                // Add must return true for the new marker, which starts four minutes in and lasts
                // 20 s.
                Assert.True(recording.Scorings.Active.Add(new Marker(new Period(start.AddMinutes(4), TimeSpan.FromSeconds(20)), FullTypes.Apnea.Obstructive)));
                // Polls up to 100 times at 100 ms, about 10 s, until the server holds two markers.
                for (var i = 0; i < 100 && recordingServer.ScoringMarkers("rec-s1").Count < 2; i++) await Task.Delay(100);
                // Sorted start times must be 2 and 4 minutes after the start: the uploaded m-1 and
                // the local one.
                Assert.Equal(new[] { start.AddMinutes(2), start.AddMinutes(4) },
                    recordingServer.ScoringMarkers("rec-s1").Values.Select(m => m.Timestamp.Value.ToDateTime()).OrderBy(t => t));

                // The other scorer moves m-1 and deletes it in one upload: the local marker of that id goes.
                var removed = Marker(FullTypes.Apnea.Obstructive, start.AddMinutes(3), 15);
                // The same key with Deleted set marks m-1 as removed, even though this upload also
                // gives it a new start.
                removed.Deleted.Value = true;
                await otherScorer.UploadMarkerChanges(new Dictionary<string, ScoringMarker> { ["m-1"] = removed });
                Func<bool> hasM1 = () => recording.Scorings.Active.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Apnea.Obstructive).ToMarkers().Any(m => m.ID == "m-1");
                // Waits up to 50 × 100 ms, about 5 s, for the deletion to reach the local scoring.
                for (var i = 0; i < 50 && hasM1(); i++) await Task.Delay(100);
                Assert.False(hasM1());
                recording.Close();
            }
            finally
            {
                await recordingServer.StopAsync();
            }
        }
    }
}
