/*
 * Finds files in a directory by regular expression and opens files as BinaryReader instances,
 * either over a ThreadSafeFileStream or over an in-memory copy of the whole file. Errors do not
 * reach callers: FindFiles returns an empty array and the reader methods return null, with
 * GetRawFileReader logging the exception through log4net.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using log4net;

namespace Lorvitor.SystemUtilities
{
    public class FileReader
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(FileReader));


        /// <summary>
        /// searchPattern is a regular expression matched case-insensitively anywhere in the file
        /// name, not the full path, and only the top directory is searched; \.txt$ matches names
        /// ending in .txt, while a wildcard like *.txt is not a valid pattern and leads to an empty
        /// result.
        /// </summary>
        public static string[] FindFiles(string path, string searchPattern)
        {
            try
            {
                List<string> temp = new List<string>();

                var files = Directory.GetFiles(path);
                foreach (var file in files)
                {
                    string fileName = Path.GetFileName(file);
                    if (fileName != null && Regex.Match(fileName, searchPattern, RegexOptions.IgnoreCase).Success)
                        temp.Add(file);
                }

                var res = new string[temp.Count];
                temp.CopyTo(res, 0);
                return res;
            }
            catch
            {
            }

            // Reached only after a swallowed exception, such as a missing directory or an invalid
            // pattern.
            return new string[0];
        }

        /// <summary>
        /// Gets a file reader for a given file
        /// </summary>
        /// <param name="file">File to read. Must exist or null is returned.</param>
        /// <returns>Binary Reader</returns>
        public static BinaryReader GetFileReader(string file, bool loadIntoMemory = false)
        {
            return GetRawFileReader(file, loadIntoMemory, FileShare.Read);
        }

        public static BinaryReader GetFileReader(string file, FileShare fileShare)
        {
            return GetRawFileReader(file, false, fileShare);
        }

        private static BinaryReader GetRawFileReader(string file, bool loadIntoMemory, FileShare fileShare = FileShare.Read)
        {
            try
            {
                Stream input;

                // Without loadIntoMemory the file stays open with the requested sharing for random
                // access, and the caller must dispose the reader to release it; with it,
                // File.ReadAllBytes reads the whole file up front, so the reader holds only
                // memory.
                if (!loadIntoMemory)
                    input = new ThreadSafeFileStream(file, FileMode.Open, FileAccess.Read, fileShare, 4096, FileOptions.RandomAccess);
                else
                    input = new MemoryStream(File.ReadAllBytes(file));

                return new BinaryReader(input);
            }
            catch(Exception ex)
            {
                // The exception is logged and the method falls through to return null.
                _logger.Error("Error getting file reader.", ex);
            }
            return null;
        }

        /// <summary>
        /// Differs from GetFileReader by opening for sequential scan and by returning null without
        /// logging on failure.
        /// </summary>
        [Obsolete("Just GetFileReader() method")]
        public static BinaryReader GetThreadSafeFileReader(string fileName)
        {
            try
            {
                return new BinaryReader(new ThreadSafeFileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.SequentialScan));
            }
            catch
            {
                return null;
            }
        }
    }
}
