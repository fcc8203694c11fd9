/*
 * Scans a single folder for waveform data files and groups them by the experiment and animal names
 * taken from each file name. It then attaches the matching marks, results, experiment and log
 * database paths to each group. ScanPath creates one Garrezo2ScanResult per group that has data
 * files. A group's recording start is the earliest start time parsed from its file names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Lorvitor.ComponentModel;
using System.Linq;
using System.IO;
using BraneRix.Licensing;
using System.Globalization;

namespace BraneRix.DataEngine.Garrezo2FileFormat
{
    [LicenseProvider(typeof(BasicLicenseProvider))]
    [PluginComponent(typeof(Garrezo2Plugin))]
    public class Garrezo2Scanner : IScanner, IDisposable
    {
        public Garrezo2Scanner()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Groups without data files are dropped. Each remaining group gets a storage location
        /// built from the scanned path and its recording name.
        /// </summary>
        public IScanResult[] ScanPath(string path)
        {
            var fileGroups = FindAndParseFileGroups(path);

            var scanResults = new List<IScanResult>();

            foreach (var group in fileGroups)
            {
                if (group.HasDataFiles())
                {
                    var recordingLocation = new RecordingStorage(path, group.RecordingName);

                    scanResults.Add(new Garrezo2ScanResult(group, recordingLocation));
                }
            }

            return scanResults.ToArray();
        }

        private IEnumerable<Garrezo2FileGroup> FindAndParseFileGroups(string parentPath)
        {
            var fileGroups = new List<Garrezo2FileGroup>();
            
            var files = new List<string>();
            // Only the top level of parentPath is searched, for names containing ".WFD_" followed
            // by any suffix.
            files.AddRange(Directory.GetFiles(parentPath, "*.WFD_*"));

            foreach (var filePath in files)
            {
                if (CheckIsWaveformFile(filePath))
                {
                    var fileName = Path.GetFileNameWithoutExtension(filePath);
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        // The name without its last extension is split on dots. For example,
                        // "E.A.x.WFD_1" gives E, A and x, and a name with fewer than two parts is
                        // ignored.
                        var parts = fileName.Split('.');
                        if (parts.Length > 1)
                        {
                            // Groups are keyed by the exact pair of experiment and animal name.
                            var fileGroup = fileGroups.FirstOrDefault(group =>
                                group.Experiment == parts[0] &&
                                group.AnimalName == parts[1]);
                            if (fileGroup == null)
                            {
                                fileGroup = new Garrezo2FileGroup()
                                {
                                    Experiment = parts[0],
                                    AnimalName = parts[1]
                                };
                                fileGroups.Add(fileGroup);
                            }
                            DateTime fileStart;
                            // The third part must match yyMMdd_HHmmss exactly. An earlier parsed
                            // start replaces the group's start, and an unparsable or absent part
                            // leaves it unchanged.
                            if (parts.Length > 2 && DateTime.TryParseExact(parts[2].Trim(),
                                "yyMMdd'_'HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out fileStart))
                            {
                                if (fileStart < fileGroup.RecordingStart)
                                {
                                    fileGroup.RecordingStart = fileStart;
                                }
                            }
                            fileGroup.AddDataFile(filePath);
                        }
                    }
                }
            }

            foreach (var group in fileGroups)
            {
                // The first matching marks file found is used, and the path is empty when there is
                // none. The results database below follows the same rule.
                var marks = Directory.GetFiles(parentPath, string.Format("{0}.{1}_MarksDB.*", group.Experiment, group.AnimalName));
                group.MarksDatabasePath = marks.Length > 0 ? marks[0] : string.Empty;
                var results = Directory.GetFiles(parentPath, string.Format("{0}.{1}_ResultsDB.*", group.Experiment, group.AnimalName));
                group.ResultsDatabasePath = results.Length > 0 ? results[0] : string.Empty;
                // The experiment database path is built directly. For experiment "E" it becomes
                // "E.ExperimentDB.RF_Experiment", and the path is left empty when that file does
                // not exist.
                var experimentDatabasePath = Path.Combine(parentPath, string.Format("{0}.ExperimentDB.{1}", group.Experiment, "RF_Experiment"));
                group.ExperimentDatabasePath = File.Exists(experimentDatabasePath) ? experimentDatabasePath : string.Empty;
                var experimentLogDatabasePath = Path.Combine(parentPath, string.Format("{0}.ExperimentDB.{1}", group.Experiment, "RF_Log"));
                group.ExperimentLogDatabasePath = File.Exists(experimentLogDatabasePath) ? experimentLogDatabasePath : string.Empty;
            }

            return fileGroups;
        }

        /// <summary>
        /// Opens the file read-only and compares its first four bytes, read little-endian, with the
        /// waveform signature. A file shorter than four bytes is not a waveform file.
        /// </summary>
        private static bool CheckIsWaveformFile(string filePath)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                var reader = new BinaryReader(stream);
                var id = reader.ReadUInt32();
                return id == 0xaa5555af;
            }
            catch (EndOfStreamException)
            {
                return false;
            }
            finally
            {
                // The stream is closed on every path. Exceptions other than EndOfStreamException,
                // such as a file that cannot be opened, propagate to the caller.
                if (stream != null) stream.Close();
            }
        }

    }
}
