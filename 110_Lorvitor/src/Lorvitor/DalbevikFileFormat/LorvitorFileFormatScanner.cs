/*
 * Scans one directory for recordings and turns what it finds into scan results of a chosen type.
 * ScanPath first collects data files by name patterns. If none of those files is a
 * host-application file, it looks for study archives instead. Otherwise, the data files are
 * grouped by MergeIntoGroups, or kept as one "ExternalData" set when only the simplified fallback
 * patterns matched. A successful data pass returns early, so the archive search runs only when
 * that pass is skipped or throws. An IOException carries a locked flag onto the archive result.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.PriraRa;
using Lorvitor.SystemUtilities;

using log4net;

using BraneRix.DataEngine.LorvitorFileFormat;

using Constants = Lorvitor.ComponentModel.Constants;


namespace Lorvitor.DalbevikFileFormat
{
    /// <summary>
    /// The attribute ties this closed type to the JaltaLia plugin, whose CreateScanner creates it,
    /// and fixes the result type to LorvitorScanResult.
    /// </summary>
    [PluginComponent(typeof(JaltaLia))]
    public class LorvitorFileFormatScanner : LorvitorFileFormatScanner<LorvitorScanResult>
    {

    }


    /// <summary>
    /// The new() constraint is required because ScanPath builds every result with new TScanResult()
    /// before calling Init.
    /// </summary>
    public class LorvitorFileFormatScanner<TScanResult> : IScanner
        where TScanResult : LorvitorScanResult, new()
    {
        /// <summary>
        /// The logger is keyed on the non-generic type, so every closed generic variant logs under
        /// the same name.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(typeof(LorvitorFileFormatScanner));

        public LorvitorFileFormatScanner()
        {

        }
        
        public IScanResult[] ScanPath(string path)
        {
            var results = new List<IScanResult>();
            var files = new List<string>();

            files.AddRange(FileReader.FindFiles(path, Constants.Plugins.Dalbevik.HostApplicationDataFilePattern));
            files.AddRange(FileReader.FindFiles(path, Constants.Plugins.Dalbevik.StreamingSampleStoreFilePattern));
            files.AddRange(FileReader.FindFiles(path, Constants.Plugins.Dalbevik.StreamingSampleStoreFileSimplifiedPattern));

            var hasDataFiles = true;
            var isLocked = false;

            // The simplified patterns are tried only when the primary patterns match nothing.
            // hasDataFiles then turns false, so those files stay in one set instead of being
            // grouped.
            if (files.Count == 0)
            {
                files.AddRange(FileReader.FindFiles(path, Constants.Plugins.Dalbevik.HostApplicationDataFileSimplifiedPattern));
                files.AddRange(FileReader.FindFiles(path, Constants.Plugins.Dalbevik.StreamingSampleStoreFileSimplifiedFilePattern));

                hasDataFiles = false;
            }

            // At least one file must have a host-application extension. Otherwise this branch is
            // skipped and only the study-archive search below runs.
            if ((files.Count > 0) && HasDataFiles(files))
            {
                BinaryReader br = null;

                try
                {
                    br = FileReader.GetFileReader(files[0], false);

                    var fileSets = hasDataFiles ? MergeIntoGroups(files.ToArray()) : new SortedList<string, List<string>>() { { "ExternalData", files.ToList() } };

                    if (fileSets.Count > 0)
                    {
                        foreach (var fileSet in fileSets)
                        {
                            // Groups of two or more files also take in the directory's Pradition
                            // and SignalII files, while a single-file group gets none.
                            if (fileSet.Value.Count > 1)
                            {
                                fileSet.Value.AddRange(Directory.GetFiles(path, Constants.Plugins.Dalbevik.PraditionDataFilePattern));
                                fileSet.Value.AddRange(Directory.GetFiles(path, Constants.Plugins.Dalbevik.SignalIIDataFilePattern));

                                var nsr = new TScanResult();
                                nsr.Init(fileSet.Value.ToArray(), new RecordingStorage(path, path, fileSet.Key));

                                results.Add(nsr);
                            }
                            else if (fileSet.Value.Count == 1)
                            {
                                var nsr = new TScanResult();
                                nsr.Init(fileSet.Value.ToArray(), new RecordingStorage(path, path, fileSet.Key));

                                results.Add(nsr);
                            }
                        }
                    }

                    // Returning here skips the study-archive search, even if no group produced a
                    // result.
                    return results.ToArray();
                }
                catch (IOException e)
                {
                    // The flag is read only by the archive result below. Any results built before
                    // the exception are dropped.
                    isLocked = true;
                    log.Debug("IOException - Possibly Locked - Directory: " + path, e);
                }
                catch (Exception e)
                {
                    log.Error("Exception - Could not read data streams files - Directory: " + path, e);
                }
                finally
                {
                    if (br != null)
                    {
                        br.Close();
                    }
                }
            }

            files.Clear();
            files.AddRange(Directory.GetFiles(path, "*" + Constants.Files.StudyArchive));

            if (files.Count > 0)
            {
                var sessionName = "Not Selected";

                var header = Directory.GetFiles(path, Constants.Files.WorkspaceDataFilePattern).ToList();
                // The workspace state file is excluded so only header files are counted. Exactly
                // one header gives the session name, and zero or several leave "Not Selected".
                header.RemoveAll(x => x.EndsWith(Constants.Files.WorkspaceStateFile, StringComparison.CurrentCultureIgnoreCase));

                if (header.Count == 1)
                {
                    sessionName = Path.GetFileNameWithoutExtension(header[0]);
                }

                var nsr = new TScanResult();

                nsr.IsLocked = isLocked;

                // Unlike the data results, this storage gets no group key.
                nsr.Init(files.ToArray(), new RecordingStorage(path, sessionName));

                results.Add(nsr);
            }

            return results.ToArray();
        }

        protected bool HasDataFiles(List<string> lorvitorFiles)
        {
            // The comparison ignores case using the current culture, so ".EXT" and ".ext" both
            // match.
            return lorvitorFiles.Any(x => string.Compare(Path.GetExtension(x), Constants.Files.HostApplicationFileExtension, StringComparison.CurrentCultureIgnoreCase) == 0
                                   || string.Compare(Path.GetExtension(x), Constants.Files.HostApplicationFileWoutR2Extension, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        /// <summary>
        /// Files are grouped by the part of their name before the last underscore when either side
        /// of it parses as an int. For example, rec_1 and rec_2 share the group "rec". A name like
        /// a_b, or one with no underscore or a leading underscore, gets its own group keyed by the
        /// full path. SortedList keeps the keys ordered, so ScanPath emits results in key order.
        /// </summary>
        protected static SortedList<string, List<string>> MergeIntoGroups(string[] files)
        {
            var groups = new SortedList<string, List<string>>();

            foreach (var f in files)
            {
                var fileName = Path.GetFileNameWithoutExtension(f);
                var indexOfUnderscore = fileName.LastIndexOf('_');

                if (indexOfUnderscore > 0)
                {
                    int dummy;

                    if (int.TryParse(fileName.Substring(indexOfUnderscore + 1), out dummy) || int.TryParse(fileName.Substring(0, indexOfUnderscore), out dummy))
                    {
                        var groupName = fileName.Substring(0, indexOfUnderscore);

                        if (groups.ContainsKey(groupName))
                        {
                            groups[groupName].Add(f);
                        }
                        else
                        {
                            var group = new List<string>() { f };

                            groups.Add(groupName, group);
                        }
                    }
                    else
                    {
                        var group = new List<string>() { f };

                        groups.Add(f, group);
                    }
                }
                else
                {
                    var group = new List<string>() { f };

                    groups.Add(f, group);
                }
            }

            return groups;
        }

    }
}
