/*
 * Wraps a FileSystemWatcher that is configured from a WatcherInfo, and re-raises its events as
 * WatcherEx events. Start builds the watcher and subscribes only to the change kinds the info asks
 * for. Stop takes the watcher down, and Dispose just calls Stop.
 */
using System;
using System.IO;

namespace BraneRix.UI.Core.FolderWatcher
{
    /// <summary>
    /// What a WatcherEx watches (FolderWatcher fills it for one library folder).
    /// </summary>
    public class WatcherInfo
    {
        public NotifyFilters ChangesFilters { get; set; }
        public bool IncludeSubFolders { get; set; }
        public WatcherChangeTypes WatchesFilters { get; set; }
        public string WatchPath { get; set; }
        /// <summary>Size of the watcher's buffer in KB (FileSystemWatcher takes 4 to 64).</summary>
        public int BufferKBytes { get; set; }
        /// <summary>
        /// Only when this is true does Start subscribe to the watcher's Error event, so EventError
        /// never fires otherwise.
        /// </summary>
        public bool WatchForError { get; set; }
    }

    /// <summary>
    /// A FileSystemWatcher over WatcherInfo that hands every change on as WatcherExEventArgs, whose Arguments
    /// carry the watcher's own event args (FileSystemEventArgs, RenamedEventArgs, ErrorEventArgs), as
    /// FolderWatcher's handlers read them.
    /// </summary>
    public class WatcherEx : IDisposable
    {
        private readonly WatcherInfo _info;
        private FileSystemWatcher _watcher;

        public event WatcherExEventHandler EventChangedLastWrite;
        public event WatcherExEventHandler EventCreated;
        public event WatcherExEventHandler EventDeleted;
        public event WatcherExEventHandler EventRenamed;
        public event WatcherExEventHandler EventError;

        public WatcherEx(WatcherInfo info)
        {
            _info = info;
        }

        public void Start()
        {
            // A second Start while running is ignored, even if the WatcherInfo has changed since;
            // call Stop first to apply new settings.
            if (_watcher != null) return;
            // The buffer size is clamped to 4..64 KB before converting to bytes: BufferKBytes 100
            // gives 64 * 1024 = 65536, and 0 or negative gives 4096.
            var watcher = new FileSystemWatcher(_info.WatchPath)
            {
                IncludeSubdirectories = _info.IncludeSubFolders,
                NotifyFilter = _info.ChangesFilters,
                InternalBufferSize = Math.Max(4, Math.Min(64, _info.BufferKBytes)) * 1024
            };
            // WatchesFilters is a flags value, so each kind is tested on its own; kinds left out
            // get no handler and their events are never raised.
            var types = _info.WatchesFilters;
            if ((types & WatcherChangeTypes.Changed) != 0)
                watcher.Changed += (s, e) => EventChangedLastWrite?.Invoke(this, new WatcherExEventArgs(watcher, e, ArgumentType.FileSystem, NotifyFilters.LastWrite));
            if ((types & WatcherChangeTypes.Created) != 0)
                watcher.Created += (s, e) => EventCreated?.Invoke(this, new WatcherExEventArgs(watcher, e, ArgumentType.FileSystem));
            if ((types & WatcherChangeTypes.Deleted) != 0)
                watcher.Deleted += (s, e) => EventDeleted?.Invoke(this, new WatcherExEventArgs(watcher, e, ArgumentType.FileSystem));
            if ((types & WatcherChangeTypes.Renamed) != 0)
                watcher.Renamed += (s, e) => EventRenamed?.Invoke(this, new WatcherExEventArgs(watcher, e, ArgumentType.Renamed));
            if (_info.WatchForError)
                watcher.Error += (s, e) => EventError?.Invoke(this, new WatcherExEventArgs(watcher, e, ArgumentType.Error));
            // The watcher is stored before raising is enabled, so Stop can find and dispose it
            // once events start arriving.
            _watcher = watcher;
            watcher.EnableRaisingEvents = true;
        }

        public void Stop()
        {
            // Stop before Start, or a second Stop, does nothing; after Stop, Start builds a new
            // watcher with fresh subscriptions.
            if (_watcher == null) return;
            _watcher.EnableRaisingEvents = false;
            _watcher.Dispose();
            _watcher = null;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
