/*
 * Writes signal files and a SQLite workspace database beside them. It checks that the program's
 * plugin loader lists SqlitePlugin, and that the composite scanner, given SqlitePlugin and
 * JaltaLia, returns one native composite result that takes its details from the database and whose
 * loaded signals read back exactly. A second test writes a database whose property table lacks its
 * columns. The SQLite scanner must still list that file, without loaded info, log the soft loading
 * error and leave the .bak copy out. NewFolder, LoadPlugins and WriteSignal are also called from
 * other test classes.
 */
using System;
using System.IO;
using System.Linq;
using BraneRix.Data.Sqlite;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // The SqlitePlugin (build/DataEngine): the native SQLite recording (the workspace database beside the signal files),
    // found by the program's loader and opened through the CompositeScanner together with JaltaLia.
    [Collection("PluginLoader")]
    public class NativeSqliteFileFormatTests
    {
        /// <summary>
        /// Every session WriteSignal creates starts here, whichever class calls it.
        /// </summary>
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        static string NewFolder(string name)
        {
            // A unique folder with a named subfolder inside, so the last part of the path is the
            // given name: "night", "broken" or "Plugins".
            var dir = Path.Combine(Path.GetTempPath(), "sqlite-" + Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Copies the assembly of each given type into a fresh Plugins folder and has the program's
        /// loader load from that folder.
        /// </summary>
        internal static IPlugin[] LoadPlugins(params Type[] pluginTypes)
        {
            var plugins = NewFolder("Plugins");
            foreach (var t in pluginTypes)
            {
                // CodeBase is a file URI; LocalPath turns it into a path File.Copy accepts.
                var dll = new Uri(t.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }
            // The loader's private static _plugins field is set to null before loading and again
            // afterwards, so each call starts from an empty field and leaves one behind. The
            // shared PluginLoader collection keeps these test classes from running at the same
            // time.
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            try { return PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins); }
            finally { typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null); }
        }

        /// <summary>
        /// One session at Start holding the samples as Int16 with a scale of 1, so whole-number
        /// samples read back exactly. HASH is "rec-1", the same value as the RecID saved in the
        /// first test's database.
        /// </summary>
        internal static void WriteSignal(string dir, SignalType type, string label, double rate, double[] samples)
        {
            var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = DataFormat.Int16, Scale = 1, HASH = "rec-1" };
            var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
            signal.CreateSession(Start);
            // The write must succeed; closing the session and disposing the signal release the
            // files before any scanner reads them.
            Assert.True(signal.ActiveSession.Write(samples));
            signal.ActiveSession.Close();
            signal.Dispose();
        }

        [Fact]
        public void The_loader_lists_SqlitePlugin_and_the_composite_scanner_joins_the_workspace_to_the_signals()
        {
            var dir = NewFolder("night");
            var thorax = Enumerable.Range(0, 50).Select(i => (double)i).ToArray();
            var abdomen = Enumerable.Range(0, 25).Select(i => (double)-i).ToArray();
            WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, thorax);
            WriteSignal(dir, SignalTypes.AbdomenBeltAC, "Abdomen", 5, abdomen);
            // Both plugins are loaded from copies of their assemblies, as the program finds them.
            var plugins = LoadPlugins(typeof(BraneRix.DataEngine.LorvitorFileFormat.JaltaLia), typeof(BraneRix.DataEngine.SqliteFileFormat.SqlitePlugin));
            Assert.Contains(plugins, p => p.GetType().FullName == "BraneRix.DataEngine.SqliteFileFormat.SqlitePlugin" && p.Type == PluginType.FileFormat);
            // The database file is named <name>.ndb after the name the JaltaLia scanner reports
            // for these signals.
            var name = new BraneRix.DataEngine.LorvitorFileFormat.JaltaLia().CreateScanner().ScanPath(dir).Single().Info.Storage.RecordingName;
            // the workspace database, as the program saves a recording's details
            var info = new RecordingInfo(new RecordingStorage(dir, name)) { RecID = "rec-1", RecordingStart = Start };
            info.SubjectInfo.FirstName = "Anna";
            // The wrapper over a newly created database writes all of info's properties, and using
            // disposes it before scanning.
            using (var wrapper = new LocalRecordingDataWrapper(DefaultData.Create(Path.Combine(dir, name + ".ndb")), false))
                wrapper.SaveAllProperties(info);

            // Exactly one result is allowed, and it must be composite: the database and the signal
            // files land in one scan.
            var scan = Assert.IsType<CompositeScanResult>(Assert.Single(CompositeScanner.CreateNew(plugins).ScanPath(dir)));

            Assert.True(scan.ContainsNativeFormat);
            // The subject's first name can only come from the database, so this shows the native
            // part was read.
            Assert.Equal("Anna", scan.Single(r => r.IsNativeFormat).Info.SubjectInfo.FirstName);
            // The loader is given the composite scan and a LorvitorFileFormat; the test blocks
            // until Load finishes.
            var manager = new Lorvitor.DataManagement.LoadManager(scan, null, new LorvitorFileFormat(), null, false);
            manager.Load(System.Threading.CancellationToken.None).Wait();
            var signals = manager.Recording.Signals;
            Assert.Equal(2, signals.Count);
            var abd = signals[SignalTypes.AbdomenBeltAC].Sessions.Items.Single();
            Assert.Equal(5, abd.SamplingRate);
            Assert.Equal(Start, abd.StartTime);
            // The rates, the start and every sample match what WriteSignal wrote.
            Assert.Equal(abdomen, abd.ReadSamples(0, 25, ReadOptions.None));
            Assert.Equal(thorax, signals[SignalTypes.ThoraxBeltAC].Sessions.Items.Single().ReadSamples(0, 50, ReadOptions.None));
            foreach (var s in signals.OfType<IDisposable>()) s.Dispose();
        }

        [Fact]
        public void A_workspace_whose_properties_table_lacks_its_columns_is_refused_with_the_soft_loading_error_and_backups_are_not_scanned()
        {
            var dir = NewFolder("broken");
            var file = Path.Combine(dir, "night.ndb");
            using (var data = DefaultData.Create(file))
                // the properties table without its columns
                data.RunNonQuery("CREATE TABLE internal_property (other TEXT)");
            // An empty backup beside the database; the scan must list only the .ndb file.
            File.WriteAllText(file + ".bak", "");
            // A memory appender on the log4net repository of the plugin's assembly catches what
            // the scanner logs; marking the hierarchy as configured lets events reach it.
            var log = new log4net.Appender.MemoryAppender();
            var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(typeof(BraneRix.DataEngine.SqliteFileFormat.SqlitePlugin).Assembly);
            hierarchy.Root.AddAppender(log);
            hierarchy.Configured = true;
            IScanResult[] found;
            // The appender is removed in finally, so later tests never add events to it.
            try { found = new BraneRix.DataEngine.SqliteFileFormat.SqlitePlugin().CreateScanner().ScanPath(dir); }
            finally { hierarchy.Root.RemoveAppender(log); }

            var scan = Assert.Single(found);
            // The broken database is still listed as a result, and its only file is the .ndb, not
            // the .bak.
            Assert.Equal(file, Assert.Single(scan.Files));
            Assert.False(scan.IsInfoLoaded);
            // The error must come from the "SqliteRecording" logger with exactly the soft loading
            // message string.
            Assert.Contains(log.GetEvents(), e => e.Level == log4net.Core.Level.Error && e.LoggerName == "SqliteRecording" && (string)e.MessageObject == Lorvitor.CommonStrings.Strings.Events_SoftError_LoadingRecordingData);
        }
    }
}
