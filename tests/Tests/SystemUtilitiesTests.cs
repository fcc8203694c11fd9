/*
 * Checks three utilities. FormatTickLabel is tested at a fine zoom step. IsASubDirectoryOf is
 * tested on real folders created under a random temp folder. FileCopy is tested for copied bytes,
 * for its Progress event, and for cancellation from a Progress handler. Each test makes its own
 * folder, so the file tests share no paths.
 */
using System.Collections.Generic;
using System.IO;
using Lorvitor.SystemUtilities;
using Xunit;

namespace Tests
{
    public class SystemUtilitiesTests
    {
        // the signal sheet's time axis at a fine zoom: 50 ms and 500 ms get different labels
        [Fact]
        public void FormatTickLabel_shows_50_ms_as_05_and_500_ms_as_5()
        {
            var t = new System.DateTime(2024, 1, 1, 22, 0, 1);
            // The 0.01 step keeps hundredths, so 50 ms shows as ".05". The second check only needs
            // ":01.5" to appear in the label.
            Assert.Contains(":01.05", DateTimeUtils.FormatTickLabel(t.AddMilliseconds(50), 0.01));
            Assert.Contains(":01.5", DateTimeUtils.FormatTickLabel(t.AddMilliseconds(500), 0.01));
        }

        [Fact]
        public void IsASubDirectoryOf_takes_a_child_but_not_a_sibling_with_the_same_start_nor_the_folder_itself()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // "ab" begins with the same characters as "a", so a plain string prefix test would
            // accept it; the assertion needs a path-segment boundary.
            string a = Path.Combine(dir, "a"), ab = Path.Combine(dir, "ab"), child = Path.Combine(a, "c");
            // Creating ab and a/c also creates dir and a.
            Directory.CreateDirectory(ab);
            Directory.CreateDirectory(child);
            Assert.True(Lorvitor.SystemUtilities.Extensions.StringExtensions.IsASubDirectoryOf(child, a));
            Assert.False(Lorvitor.SystemUtilities.Extensions.StringExtensions.IsASubDirectoryOf(ab, a));
            // A folder is not counted as a subdirectory of itself.
            Assert.False(Lorvitor.SystemUtilities.Extensions.StringExtensions.IsASubDirectoryOf(a, a));
        }

        [Fact]
        public void FileCopy_copies_the_bytes_and_reports_progress_up_to_100()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "a.bin"), target = Path.Combine(dir, "b.bin");
            var data = new byte[200000];
            // The byte pattern (i * 7, truncated to a byte) makes an offset slip in the copy
            // change the content.
            for (int i = 0; i < data.Length; i++) data[i] = (byte)(i * 7);
            File.WriteAllBytes(source, data);

            var copy = new FileCopy();
            var seen = new List<double>();
            copy.Progress += (s, e) => seen.Add(e.Progress);

            Assert.True(copy.Copy(source, target));
            Assert.Equal(data, File.ReadAllBytes(target));
            // Only the last progress report is checked, and only to 3 decimal places.
            Assert.Equal(100.0, seen[seen.Count - 1], 3);
        }

        [Fact]
        public void FileCopy_cancelled_by_a_handler_deletes_the_target()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "a.bin"), target = Path.Combine(dir, "b.bin");
            File.WriteAllBytes(source, new byte[200000]);

            var copy = new FileCopy();
            // Every Progress report asks to cancel, so the copy stops at its first report, Copy
            // returns false and no target file is left behind.
            copy.Progress += (s, e) => e.Cancel = true;

            Assert.False(copy.Copy(source, target));
            Assert.False(File.Exists(target));
        }
    }
}
