using Constants = Lorvitor.ComponentModel.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine.Sqlite;
using BraneRix.Data.Sqlite;
using BraneRix.DataEngine;

namespace BraneRix.DataEngine.SqliteFileFormat
{
    /// <summary>
    /// SQLite file plugin class.
    /// </summary>
    public sealed class SqlitePlugin : FileFormatPlugin
    {
        /// <summary>
        /// The Guid that identifies this plugin to the application.
        /// </summary>
        public sealed override string ID { get { return "B907384B-3BED-4E1D-AC4A-AAC096049B95"; } }

        /// <summary>
        /// The display name of this extension.
        /// </summary>
        public sealed override string Name { get { return Strings.SqlitePluginName; } }

        /// <summary>
        /// The version of this plugin
        /// </summary>
        public sealed override Version Version
        {
            // Notes for versions
            // 2.0 - Add data source information to recording information
            get { return new Version(2, 0, 0); }
        }

        /// <summary>
        /// Returns the scanner used by this file format plugin to locate SQLite recordings
        /// </summary>
        /// <returns>A scanner for this file format plugin</returns>
        public sealed override IScanner CreateScanner()
        {
            // Each call returns a new scanner, so callers never share scanner state.
            return new SqliteScanner();
        }

        /// <summary>
        /// The file type extension handled by this plugin, ".sqlite"
        /// </summary>
        public sealed override string FileType
        {
            // The extension comes from the shared workspace constants, so this plugin claims the
            // same files the scanner filters for.
            get { return Constants.Files.WorkspaceDataExtension; }
        }
    }

    /// <summary>
    /// Class that identifies and returns identified SQLite based recordings from a directory.
    /// </summary>
    public class SqliteScanner : IWorkspaceDataScanner
    {
        /// <summary>
        /// Keeps only main workspace files ("name.ndb"), not backup or temporary copies ("name.ndb.bak", "name.ndb.tmp").
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex WorkspaceDataFileRegex =
            new System.Text.RegularExpressions.Regex(@"\.ndb$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        /// <summary>
        /// The scanner holds no state, so one instance can scan any number of paths.
        /// </summary>
        public SqliteScanner()
        {
        }

        #region IScanner Members

        /// <summary>
        /// Look for all workspace files in a path.
        /// </summary>
        /// <param name="path">The path to search for files in.</param>
        /// <returns>Files found in this path that can be imported from, or empty array.</returns>
        public IScanResult[] ScanPath(string path)
        {
            // List of recordings found
            List<IScanResult> results = new List<IScanResult>();

            // First see what workspace files that match the search pattern for .sqlite files are in the folder
            List<string> filteredFiles = Directory.GetFiles(path, Constants.Files.WorkspaceDataFilePattern).ToList();

            // Next we need to filter out any sqlite files we don't want to include
            // This will filter out .back up workspace files and .tmp processing files
            // This is needed because multiple files will appear in the directory when exporting or using a temp workspace
            // Only the main .sqlite files should be scanned
            filteredFiles.RemoveAll(filePath => !WorkspaceDataFileRegex.IsMatch(filePath));
            // Each remaining file becomes its own recording, keyed by the scanned folder and the
            // file name without extension.
            foreach (string file in filteredFiles)
            {
                // The file name is the recording name
                string name = Path.GetFileNameWithoutExtension(file);
                // The folder passed in is reused as the storage directory, so recordings stay tied
                // to where they were found.
                results.Add(new SqliteRecording(new RecordingStorage(path, name)));
            }

            // An empty array, never null, is returned when no file matches.
            return results.ToArray();
        }

        /// <summary>
        /// Lookup any files that are associated with a selected recording file.
        /// </summary>
        /// <param name="path">Full path to the file to check.</param>
        /// <returns>Files associated with this recording.</returns>
        public IScanResult[] ScanForData(string path)
        {
            // Empty or whitespace input is answered with an empty array rather than an exception
            // from the file system calls below.
            if (path.IsNullOrWhiteSpace())
                return new IScanResult[0];

            // Must be a file, not a directory, to lookup data for it
            if (FileSystemUtils.IsDirectory(path))
                return new IScanResult[0];

            // First determine the directory the recording should be in, if anything else is needed
            string directory = Path.GetDirectoryName(path);
            // A root path has no parent directory, so there is nowhere to search and nothing is
            // returned.
            if (directory.IsNullOrWhiteSpace())
                return new IScanResult[0];

            // The recording name drives the search pattern, so a path with no name part cannot
            // match anything.
            string name = Path.GetFileNameWithoutExtension(path);
            // An empty name would widen the pattern to every workspace file in the folder, so it
            // is rejected here.
            if (name.IsNullOrWhiteSpace())
                return new IScanResult[0];

            // Now find the files that map to this recording name as best as possible
            List<string> filteredFiles = Directory.GetFiles(directory, name + Constants.Files.WorkspaceDataExtension + "*").ToList();
            // The trailing wildcard also picks up backup and temp copies of the same recording,
            // and this drops them again.
            filteredFiles.RemoveAll(filePath => !WorkspaceDataFileRegex.IsMatch(filePath));

            // The file name is the recording name
            List<IScanResult> results = new List<IScanResult>();
            // Declared outside the loop and overwritten on each pass.
            string fileName;
            foreach (string file in filteredFiles)
            {
                // Each match uses its own name instead of the selected file's, since the match may
                // differ in case or suffix.
                fileName = Path.GetFileNameWithoutExtension(file);
                results.Add(new SqliteRecording(new RecordingStorage(directory, fileName)));
            }

            // Zero, one or several recordings can come back for a single selected file.
            return results.ToArray();
        }

        #endregion
    }
}
