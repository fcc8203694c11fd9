/*
 * Static file-system helpers: testing whether paths are directories, in use, empty or writable,
 * building valid and non-colliding file names, opening files and folders through the shell, and
 * checking directory existence with a time limit. Most checks turn failures into false or an empty
 * result, and every shell launcher swallows all exceptions, so a caller gets no signal when a
 * launch fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using Lorvitor.SystemUtilities.Extensions;
using log4net;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvitor.SystemUtilities
{
    public sealed class FileSystemUtils
    {
        private static readonly ILog Logger = LogManager.GetLogger("FileSystemUtils");

        public static bool IsDirectory(string path) {
            if (string.IsNullOrWhiteSpace(path))
                return false;

            // Path.GetDirectoryName gives null for a root such as C:\ and an empty string for a
            // bare name like data, so both are reported as not directories even when they exist.
            if (Path.GetDirectoryName(path).IsNullOrWhiteSpace())
                return false;

            return Directory.Exists(path);
        }

        public static bool IsDirectoryInUse(string path) {

            if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
                return false;

            // Only files directly inside the directory are tested; subdirectories are not
            // examined.
            return Directory.GetFiles(path).Any(IsFileInUse);
        }

        public static bool IsDirectoryEmpty(string path)
        {
            // Counts files and subdirectories alike; a path that does not exist throws rather than
            // returning a result.
            return !Directory.EnumerateFileSystemEntries(path).Any();
        }

        public static bool IsFileInUse(string path)
        {
            if (!File.Exists(path))
                return false;

            try
            {
                // Opening with FileShare.None fails if any other handle is open, and any
                // IOException counts as in use; other exceptions, such as
                // UnauthorizedAccessException, propagate to the caller.
                File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None).Close();
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }
        
        /// <summary>
        /// Tests to see if we can write to a certain directory by creating
        /// and deleting a test file in it.
        /// </summary>
        public static bool CanWriteToLocation(string path)
        {
            // *** create a test file
            string filepath = Path.Combine(path, "test.tmpslt");

            try
            {
                // CreateNew fails if test.tmpslt already exists there, so a leftover test file
                // makes the result false.
                var fs = new FileStream(filepath, FileMode.CreateNew, FileAccess.Write);
                fs.Close();
                File.Delete(filepath);
                return true;
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static string GetValidFileName(string filename, string replace)
        {
            if (filename.IsNullOrWhiteSpace())
                return string.Empty;

            var invalidchars = Path.GetInvalidFileNameChars();

            // Each invalid character is replaced by the whole replace string, which may be longer
            // than one character; for example a:b with "_" becomes a_b.
            foreach (var charstr in invalidchars)
                filename = filename.Replace(new string(charstr, 1), replace);

            return filename;
        }


        public static void BrowseToFileInFolder(string filePath)
        {
            try
            {
                // The /select switch opens an Explorer window with the file highlighted; the
                // quotes keep paths with spaces as one argument.
                Process.Start("explorer.exe", $"/select, \"{filePath}\"");
            }
            catch
            {
                // ignored
            }
        }

        public static void BrowseToFolder(string folder)
        {
            try
            {
                // Shell execution with the open verb lets the system pick the handler for the
                // path.
                Process.Start(new ProcessStartInfo()
                {
                    FileName = folder,
                    UseShellExecute = true,
                    Verb = "open"
                });
            }
            catch
            {
                // ignored
            }
        }

        public static void BrowseToFile(string filePath)
        {
            try
            {
                Process.Start(new ProcessStartInfo()
                {
                    FileName = filePath,
                    UseShellExecute = true,
                    Verb = "open"
                });
            }
            catch
            {
                // ignored
            }
        }

        public static void OpenFile(string filePath)
        {
            try
            {
                Process.Start(filePath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the name unchanged if no file has it; otherwise tries -1, -2 and so on before
        /// the extension. Example: with report.txt and report-1.txt present, report-2.txt is
        /// returned. Each suffix replaces the previous one rather than accumulating.
        /// </summary>
        public static string GetNextFileName(string fullFileName)
        {
            if (!File.Exists(fullFileName))
                return fullFileName;

            string fullPath = fullFileName;
            string dirName = Path.GetDirectoryName(fullPath);
            string fileName = Path.GetFileName(fullPath);
            string modified = fullPath;
            var i = 1;


            while (File.Exists(modified))
            {
                modified = Path.Combine(dirName, $"{Path.GetFileNameWithoutExtension(fileName)}-{i}{Path.GetExtension(fileName)}");
                i++;
            }

            return modified;
        }

        public static bool DirectoryExistsWithTimeout(string path, int milliSecondsTimeout)
        {
            Logger.Info($"Checking if {path} exists (Timeout = {milliSecondsTimeout}ms)");
            // Directory.Exists runs on a pool thread so a slow or unreachable path cannot block
            // the caller longer than the timeout.
            var task = Task.Run(() => Directory.Exists(path));

            // On timeout false is returned while the check keeps running in the background; a
            // timeout of -1 waits without limit.
            if (task.Wait(milliSecondsTimeout))
            {
                return task.Result;
            }
            Logger.Info($"Timeout when checking {path}");
            return false;
        }
    }
}
