/*
 * Helpers for recording moves: building a shell copy operation, naming temporary folders, and
 * best-effort removal of directories and files. The delete helpers clear file attributes first,
 * log each failure at debug level and keep going, then report overall success as a bool instead of
 * throwing.
 */
using log4net;
using ShellLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BraneRix.UI.Core.RecordingMoving
{
    public static class RecordingMoveUtilities
    {
        /// <summary>
        /// Source and destination arrays are paired by position. FO_COPY leaves the sources in
        /// place, and the no-confirmation flag keeps the shell from prompting during the copy.
        /// </summary>
        public static ShellFileOperation CreateShellFileOperation(string[] source, string[] destination,
            IntPtr handle)
        {
            var op = new ShellFileOperation
            {
                Operation = ShellFileOperation.FileOperations.FO_COPY,
                OwnerWindow = handle,
                SourceFiles = source,
                DestFiles = destination
            };

            op.OperationFlags |= ShellFileOperation.ShellFileOperationFlags.FOF_NOCONFIRMATION;

            return op;
        }
        
        public static string CreateTempFolderName()
        {
            // GetRandomFileName returns an 8.3-style name; taking the first 8 characters drops the
            // dot and extension.
            var randPart = Path.GetRandomFileName().Substring(0, 8);
            return ".lorvitorTemp." + randPart;
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(RecordingMoveUtilities));

        public static bool DeleteDirectories(IEnumerable<string> names)
        {
            var status = true;
            // Missing directories are skipped. Only files directly inside each directory get their
            // attributes reset, so a read-only file in a subfolder can still make the recursive
            // delete fail.
            foreach (var dir in names.Where(Directory.Exists))
            {
                foreach (var file in Directory.GetFiles(dir))
                {
                    try
                    {
                        File.SetAttributes(file, FileAttributes.Normal);
                    }
                    catch (Exception e)
                    {
                        status = false;
                        Logger.Debug($"Caught exception while setting attributes for {file} ,Message: {e.Message}");
                    }
                }
                try
                {
                    Directory.Delete(dir, true);
                }
                catch (Exception e)
                {
                    status = false;
                    Logger.Debug($"Caught exception while deleting directory {dir}, Message: {e.Message}");
                }
            }
            return status;
        }

        public static bool DeleteFiles(IEnumerable<string> fileNames)
        {
            var allFilesDeleted = true;
            foreach (var fileName in fileNames)
            {
                // Missing files are skipped and do not count as failures.
                if (!File.Exists(fileName)) continue;

                try
                {
                    File.SetAttributes(fileName, FileAttributes.Normal);
                    File.Delete(fileName);
                }
                catch (Exception e)
                {
                    allFilesDeleted = false;
                    Logger.Debug($"Caught exception while removing file {fileName}", e);
                }
            }
            return allFilesDeleted;
        }
    }
}
