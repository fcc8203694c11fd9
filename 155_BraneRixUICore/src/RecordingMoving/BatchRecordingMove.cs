/*
 * Tracks recordings being moved, either as paired lists of files or as one whole folder, and
 * gathers per-recording results into a batch result. Each operation checks a finished copy by
 * comparing file sizes. If the check passes, it queues the sources in a private list of paths to
 * delete. DeleteTrash then removes them and keeps only the paths it could not remove. Status,
 * IsInError and the stored exception are set by SetError or by DeleteTrash, and the message
 * methods report from that state.
 */
using Lorvitor.CommonStrings;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace BraneRix.UI.Core.RecordingMoving
{
    public class BatchRecordingMoveResult
    {
        public List<RecordingMoveResult> Results { get; set; }
        /// <summary>
        /// True only when every result succeeded, so an empty list counts as success; a null
        /// Results makes All throw.
        /// </summary>
        public bool OverallSuccess => Results.All(r => r.Success);

        public BatchRecordingMoveResult()
        {
            Results = new List<RecordingMoveResult>();
        }
    }

    public class FileBasedRecordingMoveOperation
    {
        /// <summary>
        /// Set only by SetError; GetErrorMessage reads only its Message.
        /// </summary>
        private Exception CaughtException { get; set; }

        public List<string> SourceFiles { get; }
        public List<string> DestinationFiles { get; }
        public string SubjectName { get; }
        public MoveOperationStatus Status { get; set; }
        public bool IsInError { get; private set; }

        /// <summary>
        /// Empty until ValidateCopy passes; after DeleteTrash it holds just the paths that still
        /// exist.
        /// </summary>
        private readonly List<string> _trashCan = new List<string>(); //Misnomer for 'Files to delete'

        public FileBasedRecordingMoveOperation(
            List<string> sourceFiles,
            List<string> destinationFiles,
            string subjectName)
        {

            SourceFiles = sourceFiles;
            DestinationFiles = destinationFiles;
            SubjectName = subjectName;
        }

        /// <summary>
        /// Before ValidateCopy runs, the list is empty and no error is set, so this is already
        /// true.
        /// </summary>
        public bool Successful => !IsInError && !_trashCan.Any();
        public string GetErrorMessage()
        {
            var builder = new StringBuilder();
            if (CaughtException != null)
            {
                builder.AppendLine("Error occurred during file-based move operation:");
                builder.AppendLine(CaughtException.Message);
            }

            if (_trashCan.Any())
            {
                builder.AppendLine("The following files could not be deleted:");
                foreach (var trash in _trashCan)
                {
                    builder.AppendLine(trash);
                }
            }

            return builder.ToString().TrimEnd();
        }

        public void ValidateCopy()
        {
            // Pairs are matched by index, so DestinationFiles needs at least as many entries as
            // SourceFiles or the indexer throws, and that exception is not caught here.
            for (var i = 0; i < SourceFiles.Count; i++)
            {
                var file = new FileInfo(SourceFiles[i]);
                var destination = new FileInfo(DestinationFiles[i]);
                // Only existence and byte length are compared, not content: a 1024-byte source
                // against a 1000-byte copy fails. The first mismatch stops the check, and nothing
                // is queued.
                if (!destination.Exists || file.Length != destination.Length)
                {
                    SetError(new IOException($"File validation failed: {file.FullName} vs {destination.FullName}"));
                    return;
                }
            }
            // Reached only when every pair matched, so sources are queued all together or not at
            // all.
            _trashCan.AddRange(SourceFiles);
        }

        public void DeleteTrash()
        {
            var failedDeletions = new List<string>();
            foreach (var file in _trashCan)
            {
                // Up to three passes per file, with a break after a successful delete; a file that
                // is already gone simply runs out the passes and counts as removed.
                for (var attempt = 0; attempt < 3; attempt++)
                {
                    try
                    {
                        if (File.Exists(file))
                        {
                            File.Delete(file);
                            break;
                        }
                    }
                    catch
                    {
                        // The one-second pause happens only after a thrown exception, so a locked
                        // file costs at most about three seconds.
                        Thread.Sleep(1000);
                    }
                }
                if (File.Exists(file))
                {
                    failedDeletions.Add(file);
                }
            }
            // The list is rebuilt from the failures, so a later DeleteTrash call retries only
            // those.
            _trashCan.Clear();
            _trashCan.AddRange(failedDeletions);
            if (_trashCan.Any())
            {
                // No exception is stored here, so GetErrorMessage lists only the leftover files.
                IsInError = true;
                Status = MoveOperationStatus.UnableToRemoveAllFiles;
            }
        }

        public string GetFailedDelete()
        {
            if (!_trashCan.Any())
            {
                return string.Empty; //Not really needed since we don't log these
            }
            // Gives only the folder of the first leftover file.
            return Path.GetDirectoryName(_trashCan.First());
        }

        private void SetError(Exception ex)
        {
            Status = MoveOperationStatus.Failure;
            IsInError = true;
            CaughtException = ex;
        }
    }

    public class FolderBasedRecordingMoveOperation
    {
        public string SourcePath { get; }
        public string Destination { get; }
        public string SubjectName { get; }
        public string TemporaryDestination { get; }
        public MoveOperationStatus Status { get; set; }
        public bool IsInError { get; set; }
        private Exception CaughtException { get; set; }

        private readonly List<string> _trashCan = new List<string>();

        public FolderBasedRecordingMoveOperation(
            string sourcePath,
            string destinationRootPath,
            string subjectName)
        {

            SourcePath = sourcePath;
            var dirName = Path.GetFileName(sourcePath);
            // With source D:\rec\Sub01 and root E:\archive, Destination becomes E:\archive\Sub01;
            // a source ending in a separator yields an empty name, so Destination would be the
            // root itself.
            Destination = Path.Combine(destinationRootPath, dirName);
            TemporaryDestination = Path.Combine(destinationRootPath, RecordingMoveUtilities.CreateTempFolderName());
            SubjectName = subjectName;
        }

        public string GetErrorMessage()
        {
            var builder = new StringBuilder();
            if (CaughtException != null)
            {
                // The exception message is appended straight after the formatted
                // source/destination text, with no separator.
                builder.AppendLine(
                    string.Format(Strings.UnableToMoveRecording_0_1, SourcePath, Destination) +
                    CaughtException.Message);
            }

            if (!_trashCan.Any())
            {
                return builder.ToString();
            }
            builder.AppendLine(Strings.UnableToRemovePaths);
            foreach (var trash in _trashCan)
            {
                builder.AppendLine(trash);
            }
            return builder.ToString();
        }

        public string GetErrorLog()
        {
            // Empty unless an error was flagged by SetError or DeleteTrash.
            if (!IsInError) return string.Empty;
            var builder = new StringBuilder();
            builder.AppendLine();
            builder.AppendLine("Source: " + SourcePath);
            builder.AppendLine("Destination: " + Destination);
            if (CaughtException != null)
                builder.AppendLine($"Exception while processing: {CaughtException}");
            
            builder.AppendLine($"Paths still in trash count: ({_trashCan.Count})");
            try
            {
                // Lists only top-level files of each leftover path; a path that no longer exists
                // throws, and the lines already appended stay in the log.
                var files = _trashCan.SelectMany(Directory.GetFiles);
                foreach (var file in files)
                {
                    builder.AppendLine(file);
                }
            }
            catch (Exception ex)
            {
                builder.AppendLine($"Caught exception while looping through left over files {ex}");
            }

            return builder.ToString();
        }

        public void RenameFolder()
        {
            try
            {
                // On failure, both the temporary folder and the final folder are queued, so
                // DeleteTrash will try to remove both.
                Directory.Move(TemporaryDestination, Destination);
            }
            catch (Exception ex)
            {
                SetError(ex);
                _trashCan.AddRange(new List<string> { TemporaryDestination, Destination });
            }
        }

        public void ValidateCopy()
        {
            try
            {
                // Only top-level files of the source are checked. A missing destination file makes
                // Length throw, which the catch turns into an error.
                foreach (var file in Directory.GetFiles(SourcePath))
                {
                    var sourceInfo = new FileInfo(file);
                    var destInfo = new FileInfo(Path.Combine(Destination, Path.GetFileName(file)));
                    if (sourceInfo.Length != destInfo.Length)
                    {
                        SetError(new Exception($"Unable to verify {sourceInfo} against {destInfo}"));
                        return;
                    }
                }
                // The whole source folder is queued as one entry, not its single files.
                _trashCan.Add(SourcePath); //Source has been validated. File(s) are ready for deletetion
            }
            catch (Exception e)
            {
                SetError(e);
            }
        }

        public void DeleteTrash()
        {
            List<string> failedDeletions = new List<string>();
            foreach (var trash in _trashCan)
            {
                // Each path gets its own call, so a failure is tied to exactly that path.
                if (!RecordingMoveUtilities.DeleteDirectories(new List<string> { trash }))
                {
                    failedDeletions.Add(trash);
                }
            }
            _trashCan.Clear();
            _trashCan.AddRange(failedDeletions);
            if (_trashCan.Any())
            {
                IsInError = true;
                Status = MoveOperationStatus.UnableToRemoveAllFiles;
            }
        }

        public string GetFailedDelete()
        {
            if (!_trashCan.Any())
            {
                return string.Empty; //Not really needed since we don't log these
            }
            // Returns the leftover path itself, while the file-based version returns the folder of
            // its first file.
            return _trashCan.First();
        }

        private void SetError(Exception ex)
        {
            Status = MoveOperationStatus.Failure;
            IsInError = true;
            CaughtException = ex;
        }
    }
}
