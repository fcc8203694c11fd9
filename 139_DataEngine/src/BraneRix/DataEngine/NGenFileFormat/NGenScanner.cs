/*
 * Finds recordings in this format one level below a given folder. Each subfolder holding scoring
 * (.scr) or temporary (.add) marker files, or failing those group (.grp) files or a recording.xml,
 * becomes one NGenScanResult. The result's storage pairs the scanned path with the subfolder name
 * stripped of its ".ngen" suffix.
 */
namespace BraneRix.DataEngine.NGenFileFormat
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Lorvitor.ComponentModel;

    public class NGenScanner : IScanner
    {
        public NGenScanner()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Checks the given path for a Ngen file format session
        /// </summary>
        public IScanResult[] ScanPath(string path)
        {
            List<IScanResult> locations = new List<IScanResult>();
            // Only immediate subfolders are examined; files directly in the given path are not.
            foreach (var item in Directory.EnumerateDirectories(path))
            {
                DirectoryInfo directory = new DirectoryInfo(item);
                string name = getRecordName(directory.Name);
                // An error while reading one subfolder skips that folder, and scanning continues
                // with the next.
                try
                {
                    List<string> files = new List<string>();
                    files.AddRange(Directory.GetFiles(item, string.Format("*.{0}", S1Xml.ScoringFileExtension)));
                    files.AddRange(Directory.GetFiles(item, string.Format("*.{0}", "add")));

                    // A folder that has marker files lists only those.
                    if (files.Count == 0)
                    {
                        files.AddRange(Directory.GetFiles(item, string.Format("*.{0}", S1Xml.GroupFileExtension)));
                        files.AddRange(Directory.GetFiles(item, "recording.xml"));
                    }

                    if (files.Count > 0)
                        locations.Add(new NGenScanResult(new RecordingStorage(path, name), files.ToArray()));
                }
                catch
                {
                }
            }
            return locations.ToArray();
        }

        private static string getRecordName(string directory)
        {
            if (directory == "record")
                return directory;
            if (!directory.EndsWith(".ngen"))
                return directory;

            // Removes the five characters of ".ngen", so "run1.ngen" gives "run1".
            return directory.Remove(directory.Length - 5, 5);
        }
    }
}
