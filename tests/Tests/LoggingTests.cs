using System;
using System.Collections.Generic;
using System.IO;
using BraneRix.Logging;
using BraneRix.Logging.DataFormatters;
using BraneRix.Logging.EventFormatters;
using BraneRix.Logging.Filters;
using Xunit;

namespace Tests
{
    public class LoggingTests
    {
        [Fact]
        public void Pattern_formatter_writes_a_formatted_event_to_a_file()
        {
            // FileLogger's own line layout (FileLogger itself waits for part 028).
            var formatter = new PatternEventFormatter("{date} [{cat}] {msg}  {data}") { Suffix = "\n" };
            formatter.DataFormatter = new FlatDataFormatter { Prefix = "(", Suffix = ")" };
            var ev = new Event(new DateTime(2024, 3, 5, 7, 4, 9), Level.Warning, "disk low", new Dictionary<string, int> { { "free", 12 } }, "io", null, null);

            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(path, formatter.Format(ev));

            string line = File.ReadAllText(path);
            Assert.Contains("[io] disk low  ({free=12})", line);
            Assert.Contains("2024", line);
            Assert.EndsWith("\n", line);
            Assert.False(line.EndsWith("\n\n"));
        }

        [Fact]
        public void Category_filter_in_exclusive_mode_drops_its_category_only()
        {
            var filter = new CategoryFilter("noise", false);
            Assert.False(filter.Accepts(new Event(Level.Info, "a", null, "noise", null)));
            Assert.True(filter.Accepts(new Event(Level.Info, "b", null, "io", null)));
        }

        [Fact]
        public void Level_filter_accepts_only_its_levels()
        {
            var filter = new LevelFilter(new[] { Level.Warning, Level.Exception });
            Assert.True(filter.Accepts(new Event(Level.Exception, "x", null, null, null)));
            Assert.False(filter.Accepts(new Event(Level.Debug, "y", null, null, null)));
        }
    }
}
