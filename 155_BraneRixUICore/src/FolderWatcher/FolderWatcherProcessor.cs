/*
 * Turns file change notifications into one delayed scan request per folder. Enqueue maps each path
 * to its folder, then creates or pokes a FolderEventProcessingTask for it. When that task reports,
 * CompleteProcessingTask adds a FileCreated or EventWriteTimeChanged result to the shared blocking
 * queue. It then removes the folder's entry, so a later change starts a new task.
 */
using BraneRix.UI.Core.Models;
using System;
using System.Collections.Concurrent;
using System.IO;
using log4net;
using SystemUtilities;

namespace BraneRix.UI.Core.FolderWatcher
{
    public class FolderWatcherProcessor
    {
        private readonly IAccessHelper _accessHelper;
        private readonly BlockingCollection<IFolderChangeResult> _folderChangesQueue;
        /// <summary>
        /// Keyed by folder path, with one pending task per folder; an entry is removed when its
        /// task completes or aborts.
        /// </summary>
        private readonly ConcurrentDictionary<string, FolderEventProcessingTask> _processingTasks = new ConcurrentDictionary<string, FolderEventProcessingTask>();
        private readonly LiveFolderLibrarySet _group;
        private readonly object _lock = new object();

        private static readonly ILog Logger = LogManager.GetLogger(typeof(FolderWatcherProcessor));

        public FolderWatcherProcessor(IAccessHelper accessHelper, BlockingCollection<IFolderChangeResult> folderChangesQueue, LiveFolderLibrarySet group)
        {
            _accessHelper = accessHelper;
            _folderChangesQueue = folderChangesQueue;
            _group = group;
        }

        /// <summary>
        /// True while any folder is still waiting for its task to report.
        /// </summary>
        public bool HasPendingTasks => !_processingTasks.IsEmpty;

        public void Enqueue(string fullPath, ChangeType changeType)
        {
            lock (_lock)
            {
                if (string.IsNullOrWhiteSpace(fullPath))
                {
                    return;
                }

                // Example: Enqueue("lib/a/rec.dat", WriteTimeChanged) with the file present keys
                // the task on "lib/a". A deleted file no longer exists, so it is mapped to its
                // folder by its change type instead.
                if (File.Exists(fullPath) || changeType == ChangeType.Deleted)
                    fullPath = Path.GetDirectoryName(fullPath) ?? fullPath;

                // The change type of the first enqueue for a folder is kept, except that a
                // deletion switches it to Created.
                var task = _processingTasks.GetOrAdd(fullPath, path =>
                    new FolderEventProcessingTask(CompleteProcessingTask, path, changeType, _accessHelper));

                if (changeType == ChangeType.Deleted)
                    task.ChangeType = ChangeType.Created;

                task.Poke();
            }
        }

        /// <summary>
        /// Invoked from the task's timer thread. The finally block removes the entry on every path,
        /// including abort and folders that have vanished, and nothing is queued for those.
        /// </summary>
        private void CompleteProcessingTask(string folderPath, bool shouldProcess)
        {
            try
            {
                if (!shouldProcess)
                    return;

                if (!_accessHelper.FileExists(folderPath) && !_accessHelper.DirectoryExists(folderPath))
                    return;

                if (File.Exists(folderPath))
                    folderPath = Path.GetDirectoryName(folderPath);

                if (folderPath != null && _processingTasks.TryGetValue(folderPath, out var task))
                {
                    switch (task.ChangeType)
                    {
                        case ChangeType.Created:
                            _folderChangesQueue.Add(new FileCreated(_group, folderPath));
                            break;
                        case ChangeType.WriteTimeChanged:
                            _folderChangesQueue.Add(new EventWriteTimeChanged(_group, folderPath));
                            break;
                        // Other change types are dropped without a queued result.
                        default:
                            break;
                    }
                }
                else
                {
                    Logger.Debug("Already processed " + folderPath);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error processing folder " + folderPath, e);
            }
            finally
            {
                if (folderPath != null)
                    _processingTasks.TryRemove(folderPath, out _);
            }
        }
    }
}
