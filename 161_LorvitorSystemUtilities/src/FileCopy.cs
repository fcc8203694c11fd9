/*
 * Copies one or several files in 64000-byte blocks while raising Progress events with the
 * percentage of all bytes copied across the whole batch. Each public Copy overload locks a
 * per-instance object, resets the shared counters, checks its inputs and then calls InternalCopy
 * per file with the batch's total size, so the percentage climbs from 0 to 100 over all files, not
 * per file. A handler can set Cancel on the event arguments; the partial destination is then
 * deleted and false returned. Errors during the copy come back as false rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Lorvitor.SystemUtilities
{
    public class FileCopy
    {
        public FileCopy()
        {
        }

        public event EventHandler<FileCopyArgs> Progress;

        /// <summary>
        /// Last percentage reported; reset by each Copy overload and carried across InternalCopy
        /// calls within one batch.
        /// </summary>
        private double _progress;
        /// <summary>
        /// Bytes copied so far in the current batch, the numerator of the percentage.
        /// </summary>
        private long _totalBytesCopied;


        /// <summary>
        /// totalBytes is the size of the whole batch and serves only as the percentage denominator;
        /// returns true when this file has been copied completely.
        /// </summary>
        private bool InternalCopy(string source, string destination, long totalBytes)
        {
            FileStream reader = null;
            FileStream writer = null;

            try
            {
                reader = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read);
                // FileMode.Create overwrites an existing destination, and FileShare.None keeps
                // other openers out while it is written.
                writer = new FileStream(destination, FileMode.Create, FileAccess.Write, FileShare.None);

                reader.Seek(0, SeekOrigin.Begin);
                long total = reader.Length;
                long totalRead = 0;
                int bufferSize = 64000;
                byte[] buffer = new byte[bufferSize];

                // Runs until the bytes read reach the length read when the file was opened; a
                // zero-length file skips the loop and raises no event.
                while (totalRead < total)
                {
                    int bytesRead = reader.Read(buffer, 0, bufferSize);
                    writer.Write(buffer, 0, bytesRead);
                    totalRead += bytesRead;
                    _totalBytesCopied += bytesRead;

                    // Example: with a 1,000,000-byte batch and 128000 bytes copied, completed is
                    // 12.8.
                    double completed = ((double) _totalBytesCopied/(double) totalBytes)*100;

                    if (Progress != null)
                    {
                        // Events are raised only when the percentage has moved at least 0.01
                        // points since the last report; for a 1,000,000-byte batch that is 100
                        // bytes, so each 64000-byte block reports once.
                        if (Math.Abs(completed - _progress) >= 0.01)
                        {
                            _progress = completed;
                            var args = new FileCopyArgs(_progress, source);
                            Progress(this, args);

                            if (args.Cancel)
                            {
                                // The writer is closed and set to null first so the handle is
                                // released before File.Delete and the finally block does not close
                                // it again; the reader is still closed there.
                                writer.Close();
                                writer = null;

                                File.Delete(destination);
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
            catch
            {
                // Any exception while opening, reading or writing becomes false; a destination
                // already created keeps whatever was written before the failure.
                return false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();

                if (writer != null)
                    writer.Close();
            }
        }


        /// <summary>
        /// Copy calls on one instance share the progress fields, so they are serialised on this
        /// object.
        /// </summary>
        private readonly object _syncRoot = new object();

        public bool Copy(string source, string destination)
        {
            lock (_syncRoot)
            {
                var fi = new FileInfo(source);

                _progress = 0;
                _totalBytesCopied = 0;

                // A missing source returns false without creating the destination.
                if (fi.Exists)
                    return InternalCopy(source, destination, fi.Length);

                return false;
            }
        }

        /// <summary>
        /// Copies each source into the destination directory under its own file name. A missing
        /// directory or any missing source returns false before any byte is copied, and the summed
        /// length becomes the progress denominator. Copying stops at the first file that fails or
        /// is cancelled, leaving earlier files in place.
        /// </summary>
        public bool Copy(string[] sourceFiles, string destination)
        {
            lock (_syncRoot)
            {
                if (!Directory.Exists(destination))
                    return false;

                long totalLength = 0;
                var fileInfos = new List<FileInfo>();
                foreach (var t in sourceFiles)
                {
                    var fi = new FileInfo(t);

                    if (fi.Exists)
                    {
                        totalLength += fi.Length;
                        fileInfos.Add(fi);
                    }
                    else
                        return false;
                }

                _progress = 0;
                _totalBytesCopied = 0;

                foreach (var fi in fileInfos)
                {
                    if (!InternalCopy(fi.FullName, Path.Combine(destination, fi.Name), totalLength))
                        return false;
                }
                return true;
            }
        }

        public bool Copy(string[] sourceFiles, string[] destinationFiles)
        {
            lock (_syncRoot)
            {
                // Sources and destinations pair by index; differing lengths return false at once.
                // Only sources are checked for existence beforehand.
                if (sourceFiles.Length != destinationFiles.Length)
                    return false;

                long totalLength = 0;
                var fileInfos = new List<FileInfo>();
                foreach (string s in sourceFiles)
                {
                    var fi = new FileInfo(s);

                    if (fi.Exists)
                    {
                        totalLength += fi.Length;
                        fileInfos.Add(fi);
                    }
                    else
                        return false;
                }

                _progress = 0;
                _totalBytesCopied = 0;

                // Copies from the original arrays by index; the FileInfo list serves only the
                // existence check and the total length.
                for (int i = 0; i < sourceFiles.Length; ++i)
                {
                    if (!InternalCopy(sourceFiles[i], destinationFiles[i], totalLength))
                        return false;
                }
                return true;
            }
        }
    }



    /// <summary>
    /// Progress carries the batch-wide percentage computed in InternalCopy and FileName the source
    /// path; Cancel is read back after the handler returns.
    /// </summary>
    public class FileCopyArgs : EventArgs
    {
        public FileCopyArgs(double progress, string fileName)
        {
            Progress = progress;
            FileName = fileName;
        }

        /// <summary>
        /// Progress of each file being copied in percentages
        /// </summary>
        public double Progress { get; }

        /// <summary>
        /// Name of the file currently being copied
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// Allows the user to cancel out of the copy operation
        /// </summary>
        public bool Cancel { get; set; }
    }
}
