/*
 * Describes where one recording lives on disk and derives every related file path from a
 * directory, a full path and a recording name. Constructors fix those values plus an optional
 * original location, and the path properties recombine them on every read. Nothing is cached
 * except the settable temporary workspace path. WorkspacePath switches to that temporary path once
 * it has content, and CreateTempWorkspacePath flattens the current workspace path into a single
 * file name inside the system temp folder. Equality and hashing ignore case, while ordering
 * compares the directory first and then the name.
 */
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.SystemUtilities;
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// As a struct, every assignment copies the value, so setting TempWorkspacePath on one copy
    /// leaves other copies unchanged.
    /// </summary>
    public struct RecordingStorage : IRecordingStorage, IEquatable<IRecordingStorage>, IComparable<IRecordingStorage>
    {
        // Private fields
        private readonly string _recordingName;
 
        /// <summary>
        /// Initializes a new instance of the <see cref="RecordingStorage"/> struct.
        /// </summary>
        /// <param name="path">The path.</param>
        public RecordingStorage(string path) : this(path, "Workspace Data")
        {
        }

        /// <summary>
        /// The name is read through RecordingName, so a null or empty source name becomes
        /// "Workspace Data" in the copy. OriginalPath and TempWorkspacePath are not carried over;
        /// they start empty and null.
        /// </summary>
        public RecordingStorage(RecordingStorage source)
        {
            Directory = source.Directory;
            FullPath = source.FullPath;
            _recordingName = source.RecordingName;
            OriginalPath = string.Empty;
            TempWorkspacePath = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordingStorage"/> struct.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="recordingName">Name of the recording.</param>
        public RecordingStorage(string directory, string recordingName)
        {
            Directory = directory;
            // With only a directory given, the full path is the directory itself.
            FullPath = directory;
            _recordingName = recordingName;
            OriginalPath = string.Empty;
            TempWorkspacePath = null;
        }

        public RecordingStorage(string directory, string fullpath, string recordingName)
        {
            Directory = directory;
            FullPath = fullpath;
            _recordingName = recordingName;
            OriginalPath = string.Empty;
            TempWorkspacePath = null;
        }

        /// <summary>
        /// Only this overload sets OriginalPath, which BackupWorkspacePath then prefers over
        /// Directory.
        /// </summary>
        public RecordingStorage(string directory, string fullpath, string recordingName, string originalDirectory)
            : this(directory, fullpath, recordingName)
        {
            OriginalPath = originalDirectory;
        }

        #region IRecordingStorage Members

        public string StoragePath
        {
            get
            {
                // This reads the raw field, not RecordingName, so there is no "Workspace Data"
                // fallback here. A null name yields null, and an empty name yields
                // Path.Combine(Directory, ""), which is just Directory.
                if (_recordingName != null)
                {
                    return Path.Combine(Directory, _recordingName);
                }
                else
                {
                    return null;
                }
            }
        }

        public string Directory { get; }

        public string DisplayPath
        {
            get
            {
                // Strips the long-path prefixes for display: the network prefix becomes a plain
                // leading double backslash, and the local prefix is removed entirely.
                return Directory.Replace(Constants.LongPathAlternatives.LongNetworkPathPrefix, "\\\\")
                    .Replace(Constants.LongPathAlternatives.LongLocalPathPrefix, "");
            }
        }

        public string FullPath { get; }

        public string DeviceEventsPath => Path.Combine(Directory, "DeviceEvents.nef");

        public string LegacyDeviceEventsPath => Path.Combine(Directory, "EventLog.txt");

        public string OriginalPath { get; private set; }

        public string RecordingName
        {
            get
            {
                if (!string.IsNullOrEmpty(_recordingName))
                {
                    return _recordingName;
                }

                // Any caller reading the name sees this fallback when the stored name is null or
                // empty, but the path properties below use the raw field instead.
                return "Workspace Data";
            }
        }

        /// <summary>
        /// Built from the raw field, so a null name gives a file named ".wsp" directly in
        /// Directory.
        /// </summary>
        public string ObsoleteWorkspacePath => Path.Combine(Directory, _recordingName + ".wsp");
        public string WorkspacePath
        {
            get
            {
                // Everything derived from WorkspacePath, including CreateTempWorkspacePath,
                // follows the temporary path once one is set.
                return TempWorkspacePath.HasContent() ? TempWorkspacePath : OriginalWorkspacePath;
            }
        }

        /// <summary>
        /// Built from the raw field: for directory "D:\R" and name "Rec" this is "D:\R\Rec.ndb",
        /// and a null name gives "D:\R\.ndb".
        /// </summary>
        public string OriginalWorkspacePath => Path.Combine(Directory, _recordingName + ".ndb");

        public string TempWorkspacePath { get; set; }

        public string BackupWorkspacePath
        {
            get
            {
                return OriginalPath.HasContent() ? Path.Combine(OriginalPath, Constants.Files.BackupDatabaseFileName) : Path.Combine(Directory, Constants.Files.BackupDatabaseFileName);
            }
        }

        /// <summary>
        /// Recomputes the temp path and queries the file system on every read.
        /// </summary>
        public bool TempWorkspaceExists => File.Exists(CreateTempWorkspacePath());

        public string CreateTempWorkspacePath()
        {
            // Each run of characters invalid in file names, including separators and the drive
            // colon, becomes one "_". For example, "C:\Data\Rec.ndb" becomes "C_Data_Rec.ndb".
            string uniqFileName = MakeValidFileName(WorkspacePath);
            string uniqFileNameTemp = uniqFileName + ".tmp";

            // Keeping the last 100 characters preserves the ".tmp" ending and the most specific
            // part of the path while bounding the length.
            if (uniqFileNameTemp.Length > 100)
            {
                uniqFileNameTemp = uniqFileNameTemp.Substring(uniqFileNameTemp.Length - 100);
            }

            return Path.Combine(Path.GetTempPath(), uniqFileNameTemp);
        }

        private static string MakeValidFileName(string name)
        {
            string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            // The "+" makes a run of consecutive invalid characters collapse into a single
            // underscore.
            string invalidRegStr = string.Format(@"[{0}]+", invalidChars);

            return Regex.Replace(name, invalidRegStr, "_");
        }

        #endregion

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals, so values that differ only in
            // letter case hash alike.
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(FullPath) ^ StringComparer.InvariantCultureIgnoreCase.GetHashCode(_recordingName);
        }

        /// <summary>
        /// Determines whether the specified 
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns></returns>
        public bool Equals(IRecordingStorage other)
        {
            // The local raw name is compared with the other side's RecordingName property, which
            // substitutes "Workspace Data" for an empty name. All three strings are compared
            // ignoring case.
            return other != null
                && string.Equals(Directory, other.Directory, StringComparison.InvariantCultureIgnoreCase)
                && string.Equals(_recordingName, other.RecordingName, StringComparison.InvariantCultureIgnoreCase)
           && string.Equals(FullPath, other.FullPath, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// true if obj and this instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Only a boxed RecordingStorage can match. Any other IRecordingStorage passed as
            // object returns false, even when Equals(IRecordingStorage) would return true.
            return (obj is RecordingStorage) && Equals((RecordingStorage)obj);
        }

        public int CompareTo(IRecordingStorage other)
        {
            int result = 0;

            // A null Directory leaves result at 0, so the name alone decides the order.
            if (Directory != null)
            {
                result = Directory.CompareTo(other.Directory);
            }

            // The name breaks ties only when the directories compare equal. A null name keeps the
            // directory result.
            if (result == 0 && _recordingName != null)
            {
                return _recordingName.CompareTo(other.RecordingName);
            }

            return result;
        }
    }
}
