/*
 * Finds the .edf files in a single directory and turns them into recordings. Files named like
 * prefix_N.edf, where N parses as an integer, share one group keyed by the prefix. Any other file
 * gets a group of its own, keyed by its full path. A group with several files becomes one
 * EDFScanResult named by the prefix, with its parts in numeric order. A group with a single file
 * is named by that file's name without extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public class EDFScanner : IScanner
    {

        public EDFScanner()
        {
        }

        /// <summary>
        /// Scans the selected path with the *.edf filter
        /// </summary>
        /// <param name="path">Directory path</param>
        /// <returns>IScanResult[]</returns>
        public IScanResult[] ScanPath(string path)
        {
            var results = new List<IScanResult>();
            var filenames = new List<string>();


            // Only the given directory is searched; subdirectories are not.
            var files = Directory.GetFiles(path, "*.edf");
            filenames.AddRange(files);

            if (filenames.Count > 0)
            {
                // Groups are keyed in sorted order; the parts of a multi-part group are ordered by
                // their numeric suffix.
                var sorted = CombineMultiFiles(filenames);
                if (sorted.Count > 0)
                {
                    foreach (var pair in sorted)
                    {
                        if (pair.Value.Count > 1)
                        {
                            // Numeric order, so "rec_2" comes before "rec_10", unlike ordinal
                            // string order. The first part after sorting supplies the storage's
                            // file.
                            pair.Value.Sort((a, b) => PartNumber(a).CompareTo(PartNumber(b)));
                            EDFScanResult scan = new EDFScanResult(pair.Value.ToArray(), new RecordingStorage(path, pair.Value[0], pair.Key));
                            results.Add(scan);
                        }
                        else if (pair.Value.Count == 1)
                        {
                            // Example: a lone "rec_1.edf" is keyed "rec" but named "rec_1",
                            // because this uses the file name rather than the key.
                            EDFScanResult scan = new EDFScanResult(pair.Value.ToArray(), new RecordingStorage(path, pair.Value[0], Path.GetFileNameWithoutExtension(pair.Value[0])));
                            results.Add(scan);
                        }
                    }
                }
            }

            return results.ToArray();
        }

        private static int PartNumber(string file)
        {
            var fname = Path.GetFileNameWithoutExtension(file);
            // Only reached for files in multi-file groups, and every name there passed the
            // int.TryParse check, so Parse succeeds.
            return int.Parse(fname.Substring(fname.LastIndexOf("_", StringComparison.Ordinal) + 1));
        }

        private static SortedList<string, List<string>> CombineMultiFiles(IEnumerable<string> files)
        {
            var sorted = new SortedList<string, List<string>>();

            foreach (var file in files)
            {
                var fname = Path.GetFileNameWithoutExtension(file);
                if (fname == null)
                    continue;
                var underscoreIndex = fname.LastIndexOf("_", StringComparison.Ordinal);
                // An index of 0, as in "_3.edf", has no prefix, so such a file stands alone.
                if (underscoreIndex > 0)
                {
                    // The suffix has to parse as an int. Example: "rec_a" falls through to a group
                    // of its own.
                    if (int.TryParse(fname.Substring(underscoreIndex + 1), out _))
                    {
                        var key = fname.Substring(0, underscoreIndex);
                        if (sorted.ContainsKey(key))
                        {
                            sorted[key].Add(file);
                        }
                        else
                        {
                            var list = new List<string> {file};
                            sorted.Add(key, list);
                        }
                    }
                    else
                    {
                        // Full paths are unique within one directory listing, so this Add cannot
                        // hit an existing key.
                        var list = new List<string> {file};
                        sorted.Add(file, list);
                    }
                }
                else
                {
                    var list = new List<string> { file };
                    sorted.Add(file, list);
                }
            }

            return sorted;
        }
    }
}
