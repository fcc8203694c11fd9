/*
 * Runs a batch of recording moves in two groups, folder-based operations first and file-based ones
 * second, and gathers the results into a BatchRecordingMoveResult. Each group is copied by a
 * single shell copy call; if that call reports failure, the copied targets are deleted and the
 * group yields one cancelled result. Otherwise the folder steps rename, validate and delete trash,
 * and the file steps validate and delete trash. Each step runs in parallel over all operations
 * before the next step starts, and later steps read each operation's error state to decide what to
 * do.
 */
using log4net;
using Lorvitor.CommonStrings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BraneRix.UI.Core.RecordingMoving
{
    public class RecordingMover
    {
        /// <summary>
        /// Owner window for the shell copy operations.
        /// </summary>
        private readonly IntPtr _handle;
        private readonly List<FolderBasedRecordingMoveOperation> _folderMoveOperations;
        private readonly List<FileBasedRecordingMoveOperation> _fileBasedOperations;
        /// <summary>
        /// The operation lists are kept by reference, not copied.
        /// </summary>
        public RecordingMover(IntPtr handle, List<FolderBasedRecordingMoveOperation> folderMoveOperations, List<FileBasedRecordingMoveOperation>fileBasedOperations, List<string> skipList)
        {
            _handle = handle;
            _folderMoveOperations = folderMoveOperations;
            _fileBasedOperations = fileBasedOperations;
            SkipList = skipList;
        }

        public List<string> SkipList { get; }

        /// <summary>
        /// An empty group is skipped entirely, so no shell call is made with empty arrays. Both
        /// groups run even if the first one fails.
        /// </summary>
        public BatchRecordingMoveResult MoveRecordings()
        {
            LogStart();

            var batchResult = new BatchRecordingMoveResult();
            if (_folderMoveOperations.Any())
            {
                batchResult.Results.AddRange(MoveFolderBasedRecordings());
            }

            if (_fileBasedOperations.Any())
            {
                batchResult.Results.AddRange(MoveFileBasedRecordings());
            }

            LogEnd(batchResult);
            return batchResult;
        }

        private void LogStart()
        {
            Logger.Debug("Move Operation starting");
            Logger.Debug("Folder based operations:");
            foreach (var folderMoveOperation in _folderMoveOperations)
            {
                Logger.Debug($"{folderMoveOperation.SourcePath} to {folderMoveOperation.Destination}");
            }

            if (!_fileBasedOperations.Any()) return;
            Logger.Debug("File based operations:");
            foreach (var fileBasedOperation in _fileBasedOperations)
            {
                // SourceFiles and DestinationFiles are read by the same index, so each file
                // operation must keep them paired and of equal length.
                for(var i = 0; i < fileBasedOperation.SourceFiles.Count; i++)
                    Logger.Debug($"{fileBasedOperation.SourceFiles[i]} to {fileBasedOperation.DestinationFiles[i]}");
            }
        }

        private static void LogEnd(BatchRecordingMoveResult result)
        {
            // An empty result list counts as successful, since All is true when there are no
            // elements.
            if (result.Results.All(r => r.Success))
            {
                Logger.Debug("Move Operation successful");
                return;
            }

            Logger.Debug("Move Operation failed");
            foreach (var operation in result.Results.Where(operation => !operation.Success))
            {
                Logger.Debug(operation.ErrorLog);
            }
        }

        private IEnumerable<RecordingMoveResult> MoveFolderBasedRecordings()
        {
            // A failed or cancelled shell copy yields a single result marked Success with the
            // cancelled message, not one result per operation.
            if (!MoveAllFolders())
            {
                return new List<RecordingMoveResult>
                {
                    new RecordingMoveResult
                    {
                        Success = true,
                        ErrorDetailed = Strings.OperationCancelled
                    }
                };
            }
            // Order matters: renaming runs only after every copy has finished, validation skips
            // operations already in error, and trash deletion runs for every operation.
            RenameAllFolders();
            ValidateFolderCopies();
            DeleteAllFolderTrash();
            return GetFolderBasedSummary();
        }

        public bool MoveAllFolders()
        {
            var sources = new List<string>();
            var destinations = new List<string>();
            foreach (var operation in _folderMoveOperations)
            {
                sources.Add(operation.SourcePath);
                // Each operation is copied to its temporary destination; the renaming step runs
                // afterwards.
                destinations.Add(operation.TemporaryDestination);
            }

            var shellOperation = RecordingMoveUtilities.CreateShellFileOperation(sources.ToArray(), destinations.ToArray(), _handle); ;
            var result = shellOperation.DoOperation();
            if (result) return true;

            // On failure the temporary destinations are removed; the return value of this cleanup
            // is not checked.
            RecordingMoveUtilities.DeleteDirectories(destinations);

            return false;
        }

        public void RenameAllFolders()
        {
            RunParallel(_folderMoveOperations, operation => { operation.RenameFolder(); });
        }

        public void ValidateFolderCopies()
        {
            RunParallel(_folderMoveOperations, operation =>
            {
                if (!operation.IsInError)
                {
                    operation.ValidateCopy();
                }
            });
        }

        public void DeleteAllFolderTrash()
        {
            RunParallel(_folderMoveOperations, operation => { operation.DeleteTrash(); });
        }

        public List<RecordingMoveResult> GetFolderBasedSummary()
        {
            var summary = new List<RecordingMoveResult>();
            // One result is produced per operation, in list order; a failed operation's leftover
            // path becomes empty when GetFailedDelete returns null or empty.
            foreach (var operation in _folderMoveOperations)
            {
                if (operation.IsInError)
                {
                    summary.Add(new RecordingMoveResult
                    {
                        Success = false,
                        ErrorDetailed = operation.GetErrorMessage(),
                        Status = operation.Status,
                        ErrorLog = operation.GetErrorLog(),
                        SubjectName = operation.SubjectName,
                        LeftOverFilePath = !string.IsNullOrEmpty(operation.GetFailedDelete()) ? operation.GetFailedDelete() : string.Empty
                    });
                    continue;
                }

                summary.Add(new RecordingMoveResult
                {
                    Success = true,
                    ErrorDetailed = string.Empty,
                    Status = operation.Status,
                    ErrorLog = string.Empty,
                    SubjectName = operation.SubjectName,
                    LeftOverFilePath = string.Empty
                });
            }

            return summary;
        }

        /// <summary>
        /// At most four actions run at once by default. Parallel.ForEach blocks until all actions
        /// finish and wraps their exceptions in an AggregateException, so the operation methods
        /// must tolerate concurrent calls on different operations.
        /// </summary>
        private static void RunParallel<T>(IEnumerable<T> items, Action<T> action, int maxDegreeOfParallelism = 4)
        {
            var options = new ParallelOptions {MaxDegreeOfParallelism = maxDegreeOfParallelism};
            Parallel.ForEach(items, options, action);
        }

        private List<RecordingMoveResult> MoveFileBasedRecordings()
        {
            if (!MoveAllFiles())
            {
                return new List<RecordingMoveResult>
                {
                    new RecordingMoveResult
                    {
                        Success = true,
                        ErrorDetailed = Strings.OperationCancelled
                    }
                };
            }
            ValidateFileCopies();
            DeleteAllFileTrash();
            return GetFileBasedSummary();
        }

        private bool MoveAllFiles()

        {
            // All operations' files go into one shell call, flattened in operation order so that
            // sources and destinations stay paired.
            var sources = _fileBasedOperations.SelectMany(op => op.SourceFiles).ToList();
            var destinations = _fileBasedOperations.SelectMany(op => op.DestinationFiles).ToList();

            var shellOperation = RecordingMoveUtilities.CreateShellFileOperation(sources.ToArray(), destinations.ToArray(), _handle); ;
            var result = shellOperation.DoOperation();
            if (result) return true;

            // Only destination files that exist are deleted.
            RecordingMoveUtilities.DeleteFiles(destinations);

            return false;
        }

        private void ValidateFileCopies()
        {
            RunParallel(_fileBasedOperations, operation =>
            {
                if (!operation.IsInError)
                {
                    operation.ValidateCopy();
                }
            });
        }

        private void DeleteAllFileTrash()
        {
            RunParallel(_fileBasedOperations, operation => { operation.DeleteTrash(); });
        }

        private List<RecordingMoveResult> GetFileBasedSummary()
        {
            var summary = new List<RecordingMoveResult>();
            foreach (var operation in _fileBasedOperations)
            {
                if (operation.IsInError)
                {
                    // Here ErrorLog repeats the error message and LeftOverFilePath is taken as
                    // GetFailedDelete returns it; on success ErrorLog is left unset.
                    summary.Add(new RecordingMoveResult
                    {
                        Success = false,
                        ErrorDetailed = operation.GetErrorMessage(),
                        SubjectName = operation.SubjectName,
                        Status = operation.Status,
                        LeftOverFilePath = operation.GetFailedDelete(),
                        ErrorLog = operation.GetErrorMessage()
                    });
                    continue;
                }

                summary.Add(new RecordingMoveResult
                {
                    Success = true,
                    ErrorDetailed = string.Empty,
                    SubjectName = operation.SubjectName,
                    Status = operation.Status,
                    LeftOverFilePath =string.Empty
                });
            }

            return summary;
        }


        /// <summary>
        /// Shared debug logger for the move steps.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RecordingMover));
    }
}
