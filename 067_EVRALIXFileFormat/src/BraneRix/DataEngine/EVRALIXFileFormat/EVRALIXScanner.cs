/*
 * Finds EVRALIX recordings in one folder by grouping its matching files by base name and building
 * an EVRALIXScanResult for each group that passes the checks. A license is validated on
 * construction and released by Dispose. Groups with more than five files are accepted on count
 * alone, while smaller groups must pass EVRALIXScanResult.IsEVRALIXRecording.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

using BraneRix.Licensing;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    /// <summary>Provides methods to scan a path for EVRALIX recordings.</summary>
    [LicenseProvider(typeof(BasicLicenseProvider))]
    [PluginComponent(typeof(EVRALIXScanner))]
    public class EVRALIXScanner : IScanner, IDisposable
    {
        System.ComponentModel.License _license;

        /// <summary>Constructor.</summary>
        public EVRALIXScanner()
        {
            // LicenseManager.Validate throws a LicenseException when no valid license is granted,
            // so the scanner cannot be created without one.
            _license = LicenseManager.Validate(typeof(EVRALIXScanner), this);
        }


        /// <summary>
        /// Scans the current path and return any recordings in that path.
        /// </summary>
        /// <param name="path">Path to scan.</param>
        /// <returns>Any found recordings.</returns>
        public IScanResult[] ScanPath(string path)
        {
            string name;
            SortedList<string, string> recordings;
            SortedList<string, int> counts;
            List<IScanResult> found = new List<IScanResult>();
            List<string> filenames = new List<string>();
            //
            // get all the files in this folder.
            //
            filenames.AddRange(FileReader.FindFiles(path, Strings.EVRALIX_FULLDESCPTION));
            // Sorting makes the file kept for each name in the recordings list the alphabetically
            // first one.
            filenames.Sort();

            List<string> recordingNames = new List<string>();

            recordings = new SortedList<string, string>();
            counts = new SortedList<string, int>();

            foreach (string filename in filenames)
            {
                try
                {
                    name = Path.GetFileNameWithoutExtension(filename);
                    // Files with no base name, or whose name starts with Strings.EVRALIX_SOUND,
                    // are left out of every group.
                    if (!string.IsNullOrEmpty(name) && 
                        !name.StartsWith(Strings.EVRALIX_SOUND))
                    {
                        // Names are grouped case-sensitively here, while GetZNumFiles later
                        // collects files ignoring case.
                        if (!recordingNames.Contains(name))
                            recordingNames.Add(name);

                        if (!recordings.ContainsKey(name))
                            recordings.Add(name, filename);

                        if (counts.ContainsKey(name))
                            counts[name] = counts[name] + 1;
                        else 
                            counts.Add(name, 1);
                    }
                }
                catch { }
            }

            EVRALIXScanResult r1, r2;
            string[] zfilenames;

            foreach (string recName in recordingNames)
            {
                if (counts[recName] > 0)
                {
                    //
                    // If we have more than 5 files, that's presumed DGBR or DGBT
                    //  or EVRALIX360.
                    //
                    if (counts[recName] > 5)
                    {
                        if (recordings.ContainsKey(recName))
                        {
                            zfilenames = GetZNumFiles(recName, filenames);
                            r1 = new EVRALIXScanResult(new RecordingStorage(path, recName),
                                recordings[recName], zfilenames);
                            if (r1.Info.RecordingStart != null)
                                found.Add(r1);
                        }
                    }
                    else if (recordings.ContainsKey(recName) && 
                        EVRALIXScanResult.IsEVRALIXRecording(path, recName))
                    {
                        zfilenames = GetZNumFiles(recName, filenames);
                        r2 = new EVRALIXScanResult(
                            new RecordingStorage(path, recName),
                            recordings[recName], 
                            zfilenames);

                        if (r2.Info.RecordingStart != null)
                            found.Add(r2);
                    }
                }
            }

            return found.ToArray();
        }

        /// <summary>
        /// Returns every file in the list whose name without extension equals recName, ignoring
        /// case, in the list's sorted order.
        /// </summary>
        private string[] GetZNumFiles(string recName, List<string> allfiles)
        {
            List<string> results = new List<string>();
            foreach (string filename in allfiles)
            {
                 if (string.Compare(Path.GetFileNameWithoutExtension(filename),
                     recName, StringComparison.CurrentCultureIgnoreCase) == 0)
                     results.Add(filename);
            }
            return results.ToArray();
        }

        #region IDisposable Members

        /// <summary>
        /// Implement the dispose method of the IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            // A second call does nothing because the license reference is cleared after the first.
            if (_license != null)
            {
                _license.Dispose();
                _license = null;
            }
        }

        #endregion
    }
}
