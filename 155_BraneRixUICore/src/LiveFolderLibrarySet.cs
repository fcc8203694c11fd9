/*
 * Represents a folder on disk registered as a recording location, persisted as a row of the
 * "location" table through GetSchema, WriteTo and ReadFrom. Its context menu offers rescan,
 * check-for-new and open-folder items, which hand the work to the library manager or the shell.
 * Moving recordings into the folder scans each entry, splits it into folder-based or file-based
 * move operations targeting this folder, and holds back recordings that are locked or still being
 * recorded online. Deletion is physical: files or whole recording folders are removed through
 * shell delete operations, and entries with nothing left on disk are only dropped from the index.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using ShellLib;
using BraneRix.UI.Core.FolderWatcher;
using BraneRix.UI.Core.RecordingMoving;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Library set that represents a folder within the database
    /// </summary>
    public class LiveFolderLibrarySet : StudyLibrarySet, IDbSerializable
    {
        //Path to folder
        private string _path;
        /// <summary>
        /// Starts at DateTime.MinValue unless supplied, and is stored in the database as ticks.
        /// </summary>
        private DateTime _lastScanTime;
        private readonly string _emptyLabel = Strings.NoRecordingsInLocation;

        private bool _canDeleteFolder = true;
        private bool _lockedGroup = false;
        private bool _isDownloadLocation = false;
        /// <summary>
        /// Static, so it is shared by every live folder; while true, each set's rescan menu item is
        /// disabled.
        /// </summary>
        static bool _isScanning = false;

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(LiveFolderLibrarySet));

        //Install some context menu items
        private ToolStripMenuItem _rescanLocationMenuItem = null;
        private ToolStripMenuItem _checkForNewRecordingsMenuItem = null;
        private ToolStripMenuItem _showInExplorerMenuItem = null;

        /// <summary>
        /// Failure means the entry could not be scanned or an exception was thrown; Abort means the
        /// shell operation reported it did not complete.
        /// </summary>
        public enum DeleteEntryResult
        {
            Failure = 0,
            Abort,
            Success
        }

        /// <summary>
        /// Create a live folder set
        /// </summary>
        public LiveFolderLibrarySet()
        { }

        /// <summary>
        /// Create a new Library Set
        /// </summary>
        /// <param name="id">ID of group</param>
        /// <param name="label">Group label</param>
        /// <param name="path">Folder path</param>
        /// <param name="canDeleteFolder">True if the folder can delete</param>
        public LiveFolderLibrarySet(Guid id, string label, string path, bool canDeleteFolder) : base(id, label)
        {
            _canDeleteFolder = canDeleteFolder;
            _path = path;
            _lastScanTime = DateTime.MinValue;
            // The default download location is recognized by its ID and sorts ahead of the other
            // locations.
            _isDownloadLocation = Lorvitor.ComponentModel.Constants.RecordingLibrary.DEFAULT_GROUP_ID.Equals(id);
        }

        /// <summary>
        /// Create a new library set
        /// </summary>
        /// <param name="id">ID of group</param>
        /// <param name="label">Group label</param>
        /// <param name="path">Folder path</param>
        /// <param name="canDeleteFolder">True if the folder can delete</param>
        /// <param name="lastScanTime">Last scan time</param>
        public LiveFolderLibrarySet(Guid id, string label, string path, bool canDeleteFolder, DateTime lastScanTime) : this(id,label,path,canDeleteFolder)
        {
            // The chained constructor first sets MinValue, and this overwrites it.
            _lastScanTime = lastScanTime;
        }

        /// <summary>
        /// Path to folder represented by this library set
        /// </summary>
        public override string Path
        {
            get
            {
                return _path;
            }
        }

        /// <summary>
        /// Last time this folder was scanned
        /// </summary>
        public DateTime LastScanTime
        {
            get
            {
                return _lastScanTime;
            }
        }

        /// <summary>
        /// Change the path of the library
        /// </summary>
        /// <param name="path">New path</param>
        protected void SetPath(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Not a system object
        /// </summary>
        public override bool IsSystem
        {
            get { return false; }
        }

        /// <summary>
        /// True since the contents of the folder can be deleted
        /// </summary>
        public override bool CanDeleteContent
        {
            get { return true; }
        }

        /// <summary>
        /// Tooltip
        /// </summary>
        public override string Tooltip
        {
            get
            {
                return _path;
            }
        }

        public override void GetContextMenuItems(List<ToolStripItem> items)
        {
            base.GetContextMenuItems(items);

            if (_rescanLocationMenuItem == null)
            {
                _rescanLocationMenuItem = new ToolStripMenuItem(Strings.RescanLocation);
                _showInExplorerMenuItem = new ToolStripMenuItem(Strings.ShowInWindowsExplorer);
                _checkForNewRecordingsMenuItem = new ToolStripMenuItem(Strings.CheckLocationForNewRecordings);
                _showInExplorerMenuItem.Click += OnShowPathInLocation;
                _rescanLocationMenuItem.Click += OnRescanLocation;
                _checkForNewRecordingsMenuItem.Click += OnCheckForNewRecordings;
            }

            // Only disables the item; it is not re-enabled here once scanning ends.
            if (_isScanning)
            {
                _rescanLocationMenuItem.Enabled = false;
            }

            items.Add(_rescanLocationMenuItem);
            items.Add(_checkForNewRecordingsMenuItem);
            items.Add(_showInExplorerMenuItem);
            
        }

        private void OnShowPathInLocation(object sender, EventArgs args)
        {
            try
            {
                // Shell-executing the folder path with the open verb shows the folder in the
                // system's file browser; any failure is ignored.
                ProcessStartInfo info = new ProcessStartInfo()
                {
                    FileName = Path,
                    UseShellExecute = true,
                    Verb = "open"
                };

                System.Diagnostics.Process.Start(info);
            }
            catch
            { }
        }

        private void OnCheckForNewRecordings(object sender,EventArgs e)
        {
            try
            {
                (_showInExplorerMenuItem.Tag as IRecordingLibraryUIServices).Indexer.LibraryManager.CheckGroupForNewRecordings(this);
            }
            catch
            { }
        }

        private void OnRescanLocation(object sender, EventArgs e)
        {
            try
            {
                (_showInExplorerMenuItem.Tag as IRecordingLibraryUIServices).Indexer.LibraryManager.ReScanLocation(this);
            }
            catch
            { }
        }

        /// <summary>
        /// Returns the folder can be edited
        /// </summary>
        public override bool CanEditFolder
        {
            get { return _canDeleteFolder; }
        }

        #region IDbSerializable Members

        public virtual DbSchema GetSchema()
        {
            // WriteTo and ReadFrom depend on these field names; IsWorking is declared but neither
            // written nor read here.
            DbSchema schema = new DbSchema("db", "location");
            schema.AddField("Guid", FieldType.Text, true);
            schema.AddField("Name", FieldType.Text);
            schema.AddField("Path", FieldType.Text, true);
            schema.AddField("DateModified", FieldType.Long);

            schema.AddField("ScannedNames", FieldType.Text);
            schema.AddField("CanDelete", FieldType.Bool);
            schema.AddField("IsWorking",FieldType.Bool);
            schema.AddField("Locked", FieldType.Bool);

            return schema;
        }

        public virtual void WriteTo(Record record)
        {
            record["Guid"] = ID.ToString();
            record["Name"] = Label;
            record["Path"] = _path;
            // Stored as ticks so ReadFrom can rebuild the exact DateTime.
            record["DateModified"] = _lastScanTime.Ticks;

            string nameList = string.Empty;

            // ScannedNames is always written as an empty string.
            record["ScannedNames"] = nameList;
            record["CanDelete"] = _canDeleteFolder;
            record["Locked"] = _lockedGroup;
        }

        public virtual void ReadFrom(Record record)
        {
            ID = new Guid(record["Guid"].ToString());
            Label = record["Name"].ToString();
            _path = record["Path"].ToString();
            _lastScanTime = new DateTime((long)record["DateModified"]);
            // Bool fields are read back as long and compared with zero, so the record must return
            // them as integers; any other boxed type makes the cast throw.
            _canDeleteFolder = (long)(record["CanDelete"]) != 0;
            _lockedGroup = (long)(record["Locked"]) != 0;
            // Not stored; it is derived again from the ID that was just read.
            _isDownloadLocation = Lorvitor.ComponentModel.Constants.RecordingLibrary.DEFAULT_GROUP_ID.Equals(ID);
        }

        #endregion

        /// <summary>
        /// Image
        /// </summary>
        public override Image Image
        {
            get
            {
                // The checks run in order, so a locked folder shows the web image even if it also
                // cannot be deleted.
                if (LockedGroup)
                    return Images.Folders_Web;
                else if (!_canDeleteFolder)
                    return Images.DownloadFolder;
                return Images.LibraryGroup;
            }
        }

        /// <summary>
        /// Label for empty group
        /// </summary>
        public override string EmptyGroupLabel
        {
            get
            {
                // _emptyLabel comes from a resource string, so the base label is used only if that
                // resource is null or empty.
                if (!string.IsNullOrEmpty(_emptyLabel))
                    return _emptyLabel;

                return base.EmptyGroupLabel;
            }
        }

        /// <summary>
        /// Category in library tree
        /// </summary>
        public override string Category
        {
            get { return Strings.StudyLocations; }
        }

        /// <summary>
        /// Sort order
        /// </summary>
        public override int CategoryTreePriority
        {
            get
            {
                // 100 versus 101 places the download location ahead of the other study locations.
                if (_isDownloadLocation)
                    return 100;
                return 101;
            }
        }

        /// <summary>
        /// Indicates this folder is locked
        /// </summary>
        public override bool LockedGroup
        {
            get
            {
                return _lockedGroup;
            }
            set
            {
                _lockedGroup = value;
            }
        }

        public override void MoveRecordings(IWorkspace workspace, List<RecordingEntry> entries, BaseLibrarySet fromSet)
        {
            if (fromSet != null)
            {
                // Moving within the same set is a no-op.
                if (fromSet.ID == this.ID)
                {
                    //Exit - no changes.
                    return;
                }
            }

            IRecordingLibraryUIServices uiServices = workspace.GetService(typeof(IRecordingLibraryUIServices)) as IRecordingLibraryUIServices;

            if (!RecordingIndexer.ConsoleMode)
            {
                // With a UI, a missing services object or a declined prompt cancels the move; in
                // console mode no prompt is shown.
                if (uiServices == null || !uiServices.AskUserWhetherToMoveRecordingsToLocation(this))
                {
                    return;
                }
            }

            RecordingMover mover = InitializeMover(workspace,entries);

            //Stop them if they are trying to move protected files.
            if (mover.SkipList.Any())
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine(Strings.RecordingsInProgressOrLocked).AppendLine();
                mover.SkipList.ForEach(s => builder.AppendLine(s));
                
                if (DialogResult.OK != MessageBoxEx.Show(builder.ToString(),
                    Strings.UnableToMoveRecordings,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Asterisk))
                {
                    return;
                }
            }

            BatchRecordingMoveResult result = mover.MoveRecordings();

            // Console mode gets no failure summary dialog.
            if (RecordingIndexer.ConsoleMode)
            {
                return;
            }

            if (!result.OverallSuccess)
            {
                IAppService AppSvc = (IAppService)workspace.GetService(typeof(IAppService));
                BatchMoveFailureSummaryDialog dialog = new BatchMoveFailureSummaryDialog(result);
                dialog.ShowDialog(AppSvc.MainForm);
            }
        }

        /// <summary>
        /// Builds one move operation per movable entry. Entries with no scan result are left out
        /// silently, and held-back entries are logged in console mode but listed in skippedNames
        /// otherwise.
        /// </summary>
        private RecordingMover InitializeMover(IWorkspace workspace, List<RecordingEntry> entries)
        {
            List<string> skippedNames = new List<string>();

            List<FolderBasedRecordingMoveOperation> folderMoves = new List<FolderBasedRecordingMoveOperation>();
                List<FileBasedRecordingMoveOperation> fileMoves = new List<FileBasedRecordingMoveOperation>();

                foreach (RecordingEntry entry in entries)
                {
                    IScanResult result = GetScanResult(entry, workspace.Application);

                    if (result != null)
                    {
                        // A recording that is locked or whose folder still has an online recording
                        // in progress must not be moved.
                        if (result.IsLocked || FolderWatcher.FolderWatcher.FolderIsOnlineRecordingInProgress(result.Info.Storage.FullPath))
                        {
                            // In console mode a protected recording is logged and left where it
                            // is, without being added to the skip list.
                            if (RecordingIndexer.ConsoleMode)
                            {
                                Console.WriteLine("LIVEFOLDERLIBRRARYSET;FAILURE;Moving:" + entry.Path + ";IsLocked");
                                continue;
                            }
                            else
                            {
                                skippedNames.Add(entry.Path);
                                continue;
                            }
                        }

                        if (result.IsFolderBased)
                        {
                            string folderName = System.IO.Path.GetFileName(entry.Path);
                            string oldPath = entry.Path;
                            string newPath = System.IO.Path.Combine(this.Path, folderName);

                            //Don't bother copying folder if old folder is the same as the new location
                            if (String.Compare(oldPath, newPath, true) != 0)
                            {
                                folderMoves.Add(new FolderBasedRecordingMoveOperation(oldPath,this.Path, result.Info.SubjectInfo.FullName ?? String.Empty ));
                            }
                        }
                        else
                        {
                            //List of source files
                            List<string> sourceFiles = new List<string>();
                            //List of target file locations
                            List<string> newFiles = new List<string>();

                            // Each file keeps its name under this folder; for example,
                            // D:\x\rec.dat becomes <Path>\rec.dat, and the two lists stay
                            // index-aligned.
                            foreach (string file in result.Files)
                            {
                                string justFilename = System.IO.Path.GetFileName(file);

                                sourceFiles.Add(file);

                                string newPath = System.IO.Path.Combine(this.Path, justFilename);
                                newFiles.Add(newPath);
                            }

                            fileMoves.Add(new FileBasedRecordingMoveOperation(sourceFiles, newFiles, result.Info.SubjectInfo.FullName ?? String.Empty));
                        }
                    }
                }

            
           
            // Console mode has no main form, so the mover gets a zero window handle.
            IntPtr wSupervisor = IntPtr.Zero;
            if (!RecordingIndexer.ConsoleMode)
            {
                IAppService AppSvc = (IAppService)workspace.GetService(typeof(IAppService));
                wSupervisor = AppSvc.MainForm.Handle;
            }
            RecordingMover mover = new RecordingMover(wSupervisor, folderMoves, fileMoves, skippedNames);
            return mover;
        }

        /// <summary>
        /// Appends otherFiles into the caller's names list before deleting.
        /// </summary>
        private static void RemoveOperationFiles(List<string> names, IEnumerable<string> otherFiles = null)
        {
            if (otherFiles != null)
                names.AddRange(otherFiles);

            foreach (string name in names)
            {
                if (Directory.Exists(name))
                {
                    // Clears attributes only on the folder's top-level files, so a read-only flag
                    // there does not block the recursive delete; each failure is logged and the
                    // loop continues.
                    foreach (string f in Directory.GetFiles(name))
                    {
                        try
                        {
                            File.SetAttributes(f, FileAttributes.Normal);
                        }
                        catch (Exception ex)
                        {
                            Logger.Warn("Could not deattribute " + f + " during recording library move operation", ex);
                        }
                    }

                    try
                    {
                        Directory.Delete(name, true);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Could not delete folder " + name + " during recording move in library.", ex);
                    }
                }
                else if (File.Exists(name))
                {
                    try
                    {
                        File.SetAttributes(name, FileAttributes.Normal);
                        File.Delete(name);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Could not delete file " + name + " during recording library move operation", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null without scanning unless entry.Path is an existing directory.
        /// </summary>
        public static IScanResult GetScanResult(RecordingEntry entry, IApplication application)
        {
            // we can quickly verify that directory's existence
            if (!Directory.Exists(entry.Path))
                return null;

            // Results are checked in scan order, and the first to match wins. A matching RecID,
            // compared case-insensitively with the entry's Guid, is checked before the recording
            // name.
            foreach (IScanResult result in application.Scan(entry.Path))
            {
                // first, we will look for how we wrote the entry out when we had target file...
                if (!String.IsNullOrEmpty(result.Info.RecID) && String.Compare(result.Info.RecID, entry.Guid, true) == 0)
                    return result;

                //We'll try matching by file name instead now - triggered when file is in the download location, but not recognized.
                if (entry.RecordingName == result.Info.Storage.RecordingName)
                    return result;
            }

            return null;//If we didn't find one returned above, then there is nothing to delete!
        }

        public static DeleteEntryResult DeleteEntry(IWorkspace workspace, RecordingEntry entry)
        {
            IAppService appService = (IAppService)workspace.GetService(typeof(IAppService));

            IScanResult result = GetScanResult(entry,workspace.Application);

            // Starts as Success and is lowered to Abort if the shell operation returns false, or
            // to Failure if nothing matched or an exception was thrown.
            DeleteEntryResult action = DeleteEntryResult.Success;

            if (result != null)
            {
                try
                {
                    // A folder-based recording is removed by deleting the entry's whole folder;
                    // otherwise only the files found by the scan are deleted.
                    if (result.IsFolderBased)
                    {
                        DirectoryInfo folder = new DirectoryInfo(entry.Path);

                        ShellFileOperation op = new ShellFileOperation();
                        op.Operation = ShellFileOperation.FileOperations.FO_DELETE;
                        op.OperationFlags |= ShellFileOperation.ShellFileOperationFlags.FOF_SIMPLEPROGRESS;
                        op.SourceFiles = new string[] { entry.Path };
                        op.OwnerWindow = appService.MainForm.Handle;

                        if (!op.DoOperation())
                            action = DeleteEntryResult.Abort;
                    }
                    else
                    {
                        ShellFileOperation op = new ShellFileOperation()
                        {
                            Operation = ShellFileOperation.FileOperations.FO_DELETE
                        };
                        op.OperationFlags |= ShellFileOperation.ShellFileOperationFlags.FOF_SIMPLEPROGRESS;
                        op.OwnerWindow = appService.MainForm.Handle;
                        op.SourceFiles = result.Files;

                        if (!op.DoOperation())
                            action = DeleteEntryResult.Abort;
                    }
                }
                catch
                {
                    action = DeleteEntryResult.Failure;
                }
            }
            else
                action = DeleteEntryResult.Failure;

            return action;
        }

        public override bool PhysicalDeletion
        {
            get { return true; }
        }
        public override Task<int> DeleteEntries(IWorkspace workspace, IEnumerable<RecordingEntry> entries)
        {
            int deleted = 0;
            IAppService AppService = (IAppService)workspace.GetService(typeof(IAppService));
            List<string> filesToDelete = new List<string>();
            foreach (var entry in entries)
            {
                var result = GetScanResult(entry, workspace.Application);

                // When nothing matching is found on disk, the entry is only removed from the index
                // and still counted.
                if (result == null)
                {
                    deleted++;
                    workspace.Application.RecordingIndexer.Remove(entry, this, false);
                    continue;
                }

                // The count includes entries queued for the shell delete, whatever DoOperation
                // later returns.
                deleted++;
                if (result.IsFolderBased)
                {
                    filesToDelete.Add(entry.Path);
                }
                else
                {
                    filesToDelete.AddRange(result.Files);
                }
            }

            // All paths go to a single shell operation, so the user sees one delete for the whole
            // batch.
            if (filesToDelete.Count > 0)
            {
                ShellFileOperation op = new ShellFileOperation()
                {
                    Operation = ShellFileOperation.FileOperations.FO_DELETE,
                    OwnerWindow = AppService.MainForm.Handle,
                    SourceFiles = filesToDelete.ToArray()
                };

                op.DoOperation();
            }
            return Task.FromResult(deleted);
        }


        /// <summary>
        /// Accepts items from anywhere by moving them
        /// </summary>
        public override AddItemsEffect AcceptItemsFromLocation(string[] locations)
        {
            // Unlike the all-recordings set, only Move is offered, and it is offered even when the
            // source set is locked.
            return AddItemsEffect.Move;
        }

        public override AddItemsEffect AcceptsItems(IEnumerable<RecordingEntry> entries, BaseLibrarySet fromSet)
        {
            return AddItemsEffect.Move;
        }
    }
}
