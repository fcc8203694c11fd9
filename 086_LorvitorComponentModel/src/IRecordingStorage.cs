using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Where a recording and its workspace files are stored. Storages can be compared for equality
    /// and sorted.
    /// </summary>
    public interface IRecordingStorage : IEquatable<IRecordingStorage>, IComparable<IRecordingStorage>
    {
        /// <summary>
        /// Folder that holds the recording.
        /// </summary>
        string Directory { get; }
        string DisplayPath { get; }
        string RecordingName { get; }
        string OriginalPath { get; }
        /// <summary>
        /// Full path of the recording.
        /// </summary>
        string FullPath { get; }      
        /// <summary>
        /// Path of the current workspace file.
        /// </summary>
        string WorkspacePath { get; }
        
        /// <summary>
        /// Gets the previous workspace path.
        /// </summary>
        /// <value>The workspace path.</value>
        string ObsoleteWorkspacePath { get; }
        
        /// <summary>
        /// Gets the Storage Path
        /// </summary>
        string StoragePath { get; }

        /// <summary>
        /// Gets the device events path.
        /// </summary>
        string DeviceEventsPath { get; }

        /// <summary>
        /// Gets the legacy device events path.
        /// </summary>
        string LegacyDeviceEventsPath { get; }

        /// <summary>
        /// Gets or sets the temporary workspace path.
        /// </summary>
        string TempWorkspacePath { get; set; }

        /// <summary>
        /// Gets the original workspace path.
        /// </summary>
        string OriginalWorkspacePath { get; }

        /// <summary>
        /// Creates the temp workspace path.
        /// </summary>
        string CreateTempWorkspacePath();

        /// <summary>
        /// True when a temporary workspace file exists.
        /// </summary>
        bool TempWorkspaceExists { get; }

        /// <summary>
        /// Path used for a backup copy of the workspace.
        /// </summary>
        string BackupWorkspacePath { get; }
    }
}
