/*
 * Runs the logging library's loggers, formatters and filters against real output. Each logger test
 * builds a logger, sends events through Open, the level methods and Close, and then reads back
 * what landed in a temporary file or an in-memory database. The formatter and filter tests call
 * Format or Accepts directly on hand-made events. Output is read only after Close returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.Logging;
using BraneRix.Logging.DataFormatters;
using BraneRix.Logging.EventFormatters;
using BraneRix.Logging.Filters;
using BraneRix.Logging.Loggers;
using Xunit;

namespace Tests
{
    public class LoggingTests
    {
        [Fact]
        public void File_logger_writes_a_formatted_event_and_its_filter_drops_a_category()
        {
            // A random name under the temp folder keeps each run from sharing or appending to an
            // earlier file.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Passing false selects exclusive mode: events in category "noise" are dropped and
            // every other category is kept.
            var logger = new FileLogger(path) { Filter = new CategoryFilter("noise", false) };
            logger.Open();
            logger.Warning("disk low", "io");
            logger.Info("chatter", "noise");
            logger.Close();

            string text = File.ReadAllText(path);
            // FileLogger's line: "{ts}{z}  [{ln:1w}]  {msg}  {data}", one line per event.
            Assert.Contains("]  disk low", text);
            // The line begins with the local timestamp, so the file's text begins with the current
            // year and a dash.
            Assert.StartsWith(DateTime.Now.Year + "-", text);
            // Empty entries are removed before counting, so a trailing newline is not counted. A
            // single entry shows that only the "io" warning was written.
            Assert.Single(text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            Assert.DoesNotContain("chatter", text);
        }

        [Fact]
        public void File_logger_moves_its_file_to_the_archive_once_past_the_maximum_size()
        {
            // Neither folder is created here. The final assertions enumerate the archive folder,
            // so the logger must have created it.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string archive = Path.Combine(dir, "archive");
            // Buffered by default: the events reach the file as one batch.
            var logger = new FileLogger(Path.Combine(dir, "app.log")) { IsArchivingEnabled = true, ArchiveDirectoryPath = archive, MaximumFileSize = 5 * 1024 };
            logger.Open();
            // The fifty events exceed the limit on their own: 50 × 100 padding characters is 5000,
            // and each event adds the "event n " text and the line prefix, which passes 5 × 1024 =
            // 5120 bytes.
            for (int i = 0; i < 50; i++)
                logger.Info("event " + i + " " + new string('x', 100));
            logger.Close();

            // One archived file and no live app.log means the batch was moved once and no new file
            // was started afterwards.
            Assert.Single(Directory.GetFiles(archive));
            Assert.False(File.Exists(Path.Combine(dir, "app.log")));
        }

        [Fact]
        public void Pattern_formatter_ends_each_event_with_its_suffix_once()
        {
            var formatter = new PatternEventFormatter("{msg}");
            formatter.Suffix = "|";
            // Only the level and the message are given; the other three arguments are null.
            var ev = new Event(Level.Info, "a", null, null, null);
            Assert.Equal("a|", formatter.Format(ev));

            // Replacing the pattern after Suffix is set must still append "|" exactly once, not a
            // second time.
            formatter.Pattern = "[{msg}]";
            Assert.Equal("[a]|", formatter.Format(ev));
        }

        [Fact]
        public void Db_logger_stores_events_as_log_entries()
        {
            // The in-memory database lives only inside this using block, so every read happens
            // before it is disposed.
            using (var data = BraneRix.Data.Sqlite.DefaultData.CreateInMemory())
            {
                var logger = new DbLogger(data, null);
                logger.Open();
                logger.Error("disk failed", "io");
                logger.Close();

                // Reads every stored LogEntry row, so the single assertion also proves no extra
                // rows were written.
                var entries = Lorvitor.ComponentModel.Extensions.DataExtensions.ConvertTo<LogEntry>(data.All<LogEntry>());
                var entry = Assert.Single(entries);
                Assert.Equal("disk failed", entry.Message);
                Assert.Equal("io", entry.Category);
                // An Error call is stored with Level.Exception's ID.
                Assert.Equal(Level.Exception.ID, entry.Level);
                // No user is set, and the user column holds an empty string rather than null.
                Assert.Equal("", entry.User);
            }
        }

        [Fact]
        public void Category_filter_in_exclusive_mode_drops_its_category_only()
        {
            var filter = new CategoryFilter("noise", false);
            // Exclusive mode rejects an event whose category matches exactly.
            Assert.False(filter.Accepts(new Event(Level.Info, "a", null, "noise", null)));
            // Any other category passes.
            Assert.True(filter.Accepts(new Event(Level.Info, "b", null, "io", null)));
        }

        [Fact]
        public void Level_filter_accepts_only_its_levels()
        {
            // The filter accepts only the listed levels, so Debug, which is not in the list, is
            // rejected.
            var filter = new LevelFilter(new[] { Level.Warning, Level.Exception });
            Assert.True(filter.Accepts(new Event(Level.Exception, "x", null, null, null)));
            Assert.False(filter.Accepts(new Event(Level.Debug, "y", null, null, null)));
        }

        [Fact]
        public void Simple_file_logger_appends_its_events_encrypted_for_the_user()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var logger = new SimpleFileLogger(path);
            logger.Open();
            logger.Warning("disk low", "io");
            logger.Close();

            // The file holds records, each a 4-byte length followed by that many protected bytes.
            byte[] file = File.ReadAllBytes(path);
            // Decoding the raw bytes as UTF-16 must not reveal the message, which shows the
            // payload is not stored as plain text.
            Assert.DoesNotContain("disk low", System.Text.Encoding.Unicode.GetString(file));
            var plain = new List<byte>();
            // Steps from record to record: a record whose length prefix reads 200 moves the cursor
            // from 0 to 204.
            for (int at = 0; at < file.Length; at += 4 + BitConverter.ToInt32(file, at))
                plain.AddRange(System.Security.Cryptography.ProtectedData.Unprotect(file.Skip(at + 4).Take(BitConverter.ToInt32(file, at)).ToArray(), null, System.Security.Cryptography.DataProtectionScope.CurrentUser));
            // The decrypted text is UTF-16, with the category in brackets before the message.
            Assert.Contains("[io] disk low", System.Text.Encoding.Unicode.GetString(plain.ToArray()));
        }
    }
}
