/*
 * Compression helpers: gzip a string in memory, zip one file, bundle the log files into LOG.ZIP,
 * and copy a list of files into a zip with progress reporting and cancellation. The log bundler
 * picks ZipSingleFile when one log exists and CompressFiles when both do, and only logs failures;
 * CompressFiles rethrows its errors after closing the archive and file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using log4net;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class ZipUtilities
    {

        private static ILog _logger = LogManager.GetLogger(typeof(ZipUtilities));

        public static byte[] CreateZipBuffer(string data)
        {
            using (var outStream = new MemoryStream())
            {
                using (var gZipStream = new GZipStream(outStream, CompressionMode.Compress))
                {
                    var converted = Encoding.UTF8.GetBytes(data);
                    gZipStream.Write(converted, 0, converted.Length);
                    gZipStream.Flush();
                }
                // ToArray runs after the gzip stream is disposed, because disposal writes the gzip
                // trailer; MemoryStream.ToArray still works on a closed stream.
                return outStream.ToArray();
            }
        }

        public static void ZipSingleFile(string filePath, string destinationPath)
        {
            // Create mode throws if the destination already exists, which is why callers delete it
            // first.
            using (var zip = ZipFile.Open(destinationPath, ZipArchiveMode.Create))
            {
                    var fileName = Path.GetFileName(filePath);
                    zip.CreateEntryFromFile(filePath, fileName);
            }
        }
        public static void TryZipLogFilesToDestination(string logFileLocation, string destinationPath)
        {
            var destinationFile = Path.Combine(destinationPath, "LOG.ZIP");


            var filesToZip = new[]
                             {
                               Path.Combine(logFileLocation, "LOG.TXT"),
                               Path.Combine(logFileLocation, "DEBUGLOG.TXT")
                             }.Where(File.Exists).ToList();

            // With neither log present, any existing LOG.ZIP is left untouched.
            if (!filesToZip.Any()) return;

            try
            {
                if (File.Exists(destinationFile))
                {
                    File.Delete(destinationFile);
                }
              
                if (filesToZip.Count == 1)
                {
                    ZipSingleFile(filesToZip.First(), destinationFile);
                }
                else
                {
                    // The progress object has no handler and the token never cancels, so reports
                    // are discarded and the copy always runs to the end.
                    CompressFiles(filesToZip.Select(f => new FileInfo(f)).ToList(),destinationFile, new Progress<double>(), CancellationToken.None);
                }
                
            }
            catch(Exception ex)
            {
                _logger.Error("Error zipping log files from "+logFileLocation + " to destination "+ destinationFile,ex);
            }
        }


        public static void CompressFiles(List<FileInfo> files, string targetFilename, IProgress<double> progress, CancellationToken token)
        {
            // An empty list returns before an existing target is deleted.
            if (files.Count == 0) return;
            
            if (File.Exists(targetFilename))
            {
                File.Delete(targetFilename);
            }

            var fileStream = new FileStream(targetFilename, FileMode.CreateNew, FileAccess.ReadWrite);
            var archive = new ZipArchive(fileStream, ZipArchiveMode.Create);
            try
            {
                long sizeProcessed = 0;
                // Progress is only reported after a read of more than zero bytes, so an all-empty
                // list never divides by zero. For files of 6000 and 2000 bytes, reports are
                // 4096/8000 = 0.512, 6000/8000 = 0.75, then 1.0.
                long sizeTotal = files.Sum(f => f.Length);

                foreach (var file in files)
                {
                    // Cancellation stops without throwing; entries already written, including a
                    // partly copied one, stay in the archive.
                    if (token.IsCancellationRequested) break;

                    // Entries are stored without compression, so the zip is about the size of its
                    // inputs.
                    var entry = archive.CreateEntry(file.Name, CompressionLevel.NoCompression);
                    var block = new byte[4096];
                    using (var f = File.OpenRead(file.FullName))
                    {
                        using (var s = entry.Open())
                        {
                            bool bRun = true;
                            while (bRun)
                            {
                                if (token.IsCancellationRequested)
                                {
                                    s.Flush();
                                    break;
                                }
                                int bytesRead = f.Read(block, 0, block.Length);
                                if (bytesRead > 0)
                                {
                                    s.Write(block, 0, bytesRead);
                                    sizeProcessed += bytesRead;
                                    progress.Report(sizeProcessed / (double)sizeTotal);
                                }
                                else
                                {
                                    s.Flush();
                                    bRun = false;
                                }
                            }
                        }
                    }
                }

                // The archive must be disposed before the file closes, because disposal writes the
                // zip central directory into the stream.
                archive.Dispose();
                fileStream.Close();
            }
            catch (Exception)
            {
                // Closes the archive and file on failure as well before the exception is rethrown
                // to the caller.
                archive.Dispose();
                fileStream.Close();
                throw;
            }
            finally
            {
                fileStream.Dispose();
            }
        }

  
    }
}
