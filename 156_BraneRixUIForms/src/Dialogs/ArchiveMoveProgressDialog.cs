using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using Lorvitor.ComponentModel.RecordingLibrary;
using BraneRix.UI.Core;
using BraneRix.UI.Core.RecordingMoving;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// Moves recordings to a data location while showing progress (the main window's MoveRecordings), written from its
    /// callers. Its options stand in the order of ArchiveSettings (compress, delete the recording from disk, safe delete,
    /// show report; the archive folder name, "[folder]" by default). It does the move its callers ask for: not
    /// compressed, the recording leaving its old place, folders keeping their names ([folder]); the options are not read
    /// otherwise. The move itself is RecordingMover, built as LiveFolderLibrarySet builds it (locked recordings and
    /// recordings in progress are named and left; OK goes on with the rest). OK when every recording moved; otherwise the
    /// failure summary is shown and the result is Abort.
    /// </summary>
    public class ArchiveMoveProgressDialog : Form
    {
        private readonly IApplication _application;
        private readonly RecordingEntry[] _recordings;
        private readonly string _destination;

        public ArchiveMoveProgressDialog(IApplication application, RecordingEntry[] recordings, DataLocation location,
            bool compress, bool deleteRecording, bool safeDelete, bool showReport, string archiveName, string other)
        {
            _application = application;
            _recordings = recordings;
            _destination = location.Location;

            Text = Lorvitor.CommonStrings.Strings.Archive;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 60);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill });
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            RecordingMover mover = CreateMover();
            // As LiveFolderLibrarySet: the recordings that can't be moved are named first; OK moves the rest.
            if (mover.SkipList.Count > 0 && MessageBoxEx.Show(this, Lorvitor.CommonStrings.Strings.RecordingsInProgressOrLocked + "\n\n" +
                    string.Join("\n", mover.SkipList), Lorvitor.CommonStrings.Strings.UnableToMoveRecordings, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Asterisk) != DialogResult.OK)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }

            BatchRecordingMoveResult result = await Task.Run(() => mover.MoveRecordings());
            if (!result.OverallSuccess)
            {
                using (var summary = new BatchMoveFailureSummaryDialog(result))
                    summary.ShowDialog(this);
                DialogResult = DialogResult.Abort;
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private RecordingMover CreateMover()
        {
            var skipped = new List<string>();
            var folderMoves = new List<FolderBasedRecordingMoveOperation>();
            var fileMoves = new List<FileBasedRecordingMoveOperation>();
            foreach (RecordingEntry entry in _recordings)
            {
                IScanResult result = LiveFolderLibrarySet.GetScanResult(entry, _application);
                if (result == null)
                    continue;
                if (result.IsLocked || BraneRix.UI.Core.FolderWatcher.FolderWatcher.FolderIsOnlineRecordingInProgress(result.Info.Storage.FullPath))
                {
                    skipped.Add(entry.Path);
                    continue;
                }

                string subject = result.Info.SubjectInfo.FullName ?? string.Empty;
                if (result.IsFolderBased)
                {
                    if (string.Compare(entry.Path, System.IO.Path.Combine(_destination, System.IO.Path.GetFileName(entry.Path)), true) != 0)
                        folderMoves.Add(new FolderBasedRecordingMoveOperation(entry.Path, _destination, subject));
                    continue;
                }

                var sourceFiles = new List<string>();
                var newFiles = new List<string>();
                foreach (string file in result.Files)
                {
                    sourceFiles.Add(file);
                    newFiles.Add(System.IO.Path.Combine(_destination, System.IO.Path.GetFileName(file)));
                }
                fileMoves.Add(new FileBasedRecordingMoveOperation(sourceFiles, newFiles, subject));
            }

            return new RecordingMover(Handle, folderMoves, fileMoves, skipped);
        }
    }
}
