/*
 * Puts the file-system existence, timestamp and in-use checks behind IAccessHelper, so callers can
 * depend on the interface. AccessHelper passes each call straight on to System.IO or to
 * FileSystemUtils.
 */
using System;
using System.IO;
using Lorvitor.SystemUtilities;

namespace SystemUtilities {
    public interface IAccessHelper
    {
        bool DirectoryExists(string path);
        bool FileExists(string path);
        DateTime GetDirectoryLastWriteTime(string path);        
        DateTime GetDirectoryCreationTime(string path);
        bool IsDirectoryInUse(string path);
    }

    public class AccessHelper : IAccessHelper
    {
        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public DateTime GetDirectoryLastWriteTime(string path)
        {
            // Directory.GetLastWriteTime and GetCreationTime report local time, not UTC.
            return Directory.GetLastWriteTime(path);
        }

        public DateTime GetDirectoryCreationTime(string path)
        {
            return Directory.GetCreationTime(path);
        }

        public bool IsDirectoryInUse(string path)
        {
            return FileSystemUtils.IsDirectoryInUse(path);
        }
    }
}
