/*
 * Writes two signals with the shared signal writer and an S1 XML scoring into a <name>.ngen folder
 * beside them. It then checks that a composite scanner built from the JaltaLia and NGen plugins
 * returns one composite result, whose loaded recording carries both signals and only the included
 * markers. WriteSession is the setup every scanning test starts from. It returns the folder and
 * the recording name the JaltaLia scanner reports, and that name has to be known before the
 * session folder can be named. Open loads a folder and Markers reads one scoring back by its key.
 * The write-back test reopens the same folder to see what the writer saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BraneRix.DataEngine;
using BraneRix.DataEngine.LorvitorFileFormat;
using BraneRix.DataEngine.NGenFileFormat;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Core;
using Xunit;

namespace Tests
{
    // The NGen session folders: the session's <name>.ngen folder (its S1 XML scoring) beside the recording's signal
    // files, joined by the composite scanner.
    [Collection("PluginLoader")]
    public class NGenFileFormatTests
    {
        /// <summary>
        /// The start shared by the markers and the scoring key; it equals the start that the shared
        /// signal writer gives every session, which the reading test checks on the abdomen.
        /// </summary>
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);
        static readonly double[] Thorax = Enumerable.Range(0, 50).Select(i => (double)i).ToArray();
        /// <summary>
        /// 50 samples at 10 Hz and 25 samples at 5 Hz both last 5 s. Being whole numbers, they come
        /// back unchanged through the writer's Int16 format with a scale of 1.
        /// </summary>
        static readonly double[] Abdomen = Enumerable.Range(0, 25).Select(i => (double)-i).ToArray();
        /// <summary>
        /// The one scoring WriteSession writes; the write-back test checks it still holds its two
        /// markers after a second scoring is saved.
        /// </summary>
        static readonly ScoringKey Key = new ScoringKey("tech", "night", ScoringType.Manual, Start);

        // Two signals of one recording, and its session folder holding one scoring written by the S1 writer: a present
        // N2 epoch with a comment, an arousal on the thorax, and a removed (excluded) S1 epoch.
        static (string dir, string name) WriteSession()
        {
            // A fresh folder per call, so tests never share files.
            var dir = Path.Combine(Path.GetTempPath(), "ngen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            NativeSqliteFileFormatTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, Thorax);
            NativeSqliteFileFormatTests.WriteSignal(dir, SignalTypes.AbdomenBeltAC, "Abdomen", 5, Abdomen);
            // The JaltaLia scanner over the signal files just written reports the recording name,
            // and the session folder below is named <name>.ngen after it.
            var name = new JaltaLia().CreateScanner().ScanPath(dir).Single().Info.Storage.RecordingName;
            var markers = new MarkerContainer();
            var n2 = new Marker(new Period(Start, TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2);
            // The comment that the reading test expects back on the N2 epoch.
            n2.Properties.Add(MarkerProperties.LegacyNotesKey, "spindles");
            markers.Add(n2);
            markers.Add(new Marker(new Period(Start.AddSeconds(2), TimeSpan.FromSeconds(3)), FullTypes.Arousal.Default, SignalTypes.ThoraxBeltAC));
            // The S1 epoch goes through Remove, not Add; after loading, only the N2 epoch and the
            // arousal come back, so it must not appear.
            markers.Remove(new Marker(new Period(Start.AddSeconds(30), TimeSpan.FromSeconds(30)), FullTypes.Sleep.S1), false);
            // The writer's storage is the session folder; Add must report success for the setup to
            // go on.
            Assert.True(new S1XmlScoringWriter(new RecordingStorage(dir, name + ".ngen")).Add(Key, markers));
            return (dir, name);
        }

        /// <summary>
        /// Requires exactly one scan result, and that it is a CompositeScanResult, then blocks on
        /// loading signals and markers.
        /// </summary>
        static IRecording Open(string dir) =>
            Assert.IsType<CompositeScanResult>(Assert.Single(CompositeScanner.CreateNew(new IPlugin[] { new JaltaLia(), new NGenPlugin() }).ScanPath(dir)))
                .LoadRecording(LoadOptions.Signals | LoadOptions.Markers, CancellationToken.None).Result;

        /// <summary>
        /// Sorted by start, so index 0 is the N2 epoch at Start and index 1 is the arousal 2 s
        /// later.
        /// </summary>
        static Marker[] Markers(IRecording recording, ScoringKey key) =>
            recording.Scorings.Queries.Open(key).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers().OrderBy(m => m.Period.From).ToArray();

        [Fact]
        public void The_loader_lists_the_NGen_plugin()
        {
            var plugins = NativeSqliteFileFormatTests.LoadPlugins(typeof(NGenPlugin));
            // Matching on the full type name holds even if the loader's plugin type is not the
            // same Type object as typeof(NGenPlugin).
            Assert.Contains(plugins, p => p.GetType().FullName == typeof(NGenPlugin).FullName && p.Type == PluginType.FileFormat);
        }

        [Fact]
        public void A_session_folder_opens_through_the_composite_scanner_with_its_signals_and_S1_scoring()
        {
            var (dir, _) = WriteSession();
            var recording = Open(dir);

            Assert.Equal(2, recording.Signals.Count);
            var thorax = recording.Signals[SignalTypes.ThoraxBeltAC].Sessions.Items.Single();
            var abdomen = recording.Signals[SignalTypes.AbdomenBeltAC].Sessions.Items.Single();
            // Both rates and the abdomen's session start are compared in one tuple.
            Assert.Equal((10.0, 5.0, Start), (thorax.SamplingRate, abdomen.SamplingRate, abdomen.StartTime));
            Assert.Equal(Thorax, thorax.ReadSamples(0, 50, ReadOptions.None));
            Assert.Equal(Abdomen, abdomen.ReadSamples(0, 25, ReadOptions.None));
            // the included markers are present (type, period, location, comment); the excluded epoch is not
            var markers = Markers(recording, Key);
            Assert.Equal(new[] { (FullTypes.Sleep.S2, Start, TimeSpan.FromSeconds(30)), (FullTypes.Arousal.Default, Start.AddSeconds(2), TimeSpan.FromSeconds(3)) },
                markers.Select(m => (m.Key.Type, m.Period.From, m.Period.Duration)));
            Assert.Equal(SignalTypes.ThoraxBeltAC, markers[1].Key.Location);
            Assert.Equal("spindles", markers[0].Properties[MarkerProperties.LegacyNotesKey].Value);
            // Disposable signals are disposed to release their files.
            foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();
        }

        [Fact]
        public void A_marker_added_to_the_scoring_is_written_back_by_the_S1_writer_and_read_again()
        {
            var (dir, name) = WriteSession();
            var recording = Open(dir);
            // The controller works on the loaded scorings and writes through a writer into the
            // same session folder.
            var controller = new ScoringsController((Scorings)recording.Scorings, new S1XmlScoringWriter(new RecordingStorage(dir, name + ".ngen")), name);
            var added = new ScoringKey("tech", "added", ScoringType.Manual, Start.AddMinutes(1));
            // A second scoring a minute after the first; its REM epoch is added through
            // IAddMarkers on the controller's scoring for that key.
            controller.New(added);
            ((IAddMarkers)controller.Scorings[added]).Add(new Marker(new Period(Start.AddSeconds(60), TimeSpan.FromSeconds(30)), FullTypes.Sleep.REM));
            // Saving the active group as "second" must succeed before the folder is reopened.
            Assert.True(controller.SaveActiveGroupAs("second"));
            // Signals are released before the second Open reads the same files.
            foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();

            var again = Open(dir);
            // The added scoring reads back with its single REM epoch at 60 s, and the first
            // scoring keeps its two markers.
            Assert.Equal((FullTypes.Sleep.REM, Start.AddSeconds(60)), Markers(again, added).Select(m => (m.Key.Type, m.Period.From)).Single());
            Assert.Equal(2, Markers(again, Key).Length);
            // the group file the writer wrote for the saved group reads back as its revision
            Assert.True(again.Scorings.Groups.Contains("second"));
            foreach (var s in again.Signals.OfType<IDisposable>()) s.Dispose();
        }

        [Fact]
        public void A_session_folder_without_recording_xml_or_scoring_files_is_refused()
        {
            // A session folder holding only an empty notes.txt, with no signal or scoring files
            // beside it.
            var dir = Path.Combine(Path.GetTempPath(), "ngen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "night.ngen"));
            File.WriteAllText(Path.Combine(dir, "night.ngen", "notes.txt"), "");
            // With only the NGen plugin, such a folder yields no scan result at all.
            Assert.Empty(CompositeScanner.CreateNew(new IPlugin[] { new NGenPlugin() }).ScanPath(dir));
        }
    }
}
