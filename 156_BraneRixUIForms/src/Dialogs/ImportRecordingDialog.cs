using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// Imports a scanned recording into the program's recording library: copies it into the library's
    /// download folder (the folder the library's DownloadGroup watches, Settings.DownloadFolder), indexes
    /// the copy into that group, and shows the progress and the outcome. Written for this build (no part
    /// holds it); its caller is 130's ImportRecordingCommand.
    /// </summary>
    public class ImportRecordingDialog : Form
    {
        private readonly IWorkspace _workspace;
        private readonly IScanResult _result;
        private readonly Label _messageLabel;
        private readonly ProgressBar _progressBar;
        private readonly Button _closeButton;

        public ImportRecordingDialog(IWorkspace workspace, IScanResult result)
        {
            _workspace = workspace;
            _result = result;

            Text = Strings.ImportRecording;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(420, 110);

            _messageLabel = new Label { Left = 12, Top = 12, Width = 396, Height = 36, Text = result.Info.Storage.RecordingName };
            _progressBar = new ProgressBar { Left = 12, Top = 50, Width = 396, Height = 18, Minimum = 0, Maximum = 100 };
            _closeButton = new Button { Left = 333, Top = 78, Width = 75, Text = "OK", DialogResult = DialogResult.OK, Enabled = false };
            Controls.AddRange(new Control[] { _messageLabel, _progressBar, _closeButton });
            AcceptButton = _closeButton;
        }

        /// <summary>
        /// The import starts as soon as the dialog shows; the button closes it once the import is over.
        /// </summary>
        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            var progress = new Progress<int>(percent => _progressBar.Value = percent);
            try
            {
                var path = await Task.Run(() => Import(progress));
                _messageLabel.Text = "Imported to " + path;
            }
            catch (Exception ex)
            {
                _messageLabel.Text = ex.Message;
            }
            _closeButton.Enabled = true;
        }

        /// <summary>
        /// Copies the recording into the library's download folder and indexes the copy into the download group.
        /// </summary>
        private string Import(IProgress<int> progress)
        {
            var application = _workspace.Application;
            var path = CopyToLibrary(_result, application.Settings.DownloadFolder, progress);
            var indexer = application.RecordingIndexer;
            if (indexer != null)
            {
                foreach (var copy in application.Scan(path))
                {
                    indexer.Index(copy.Info, indexer.LibraryManager.DownloadGroup);
                }
            }
            return path;
        }

        /// <summary>
        /// Copies a scanned recording into libraryFolder and returns where the copy lies: a folder-based recording
        /// as a folder of its folder's name (with everything under it), a file-based one as its files. An existing
        /// file is not overwritten (File.Copy throws). progress gets the percentage of files copied.
        /// </summary>
        public static string CopyToLibrary(IScanResult result, string libraryFolder, IProgress<int> progress)
        {
            string[] files;
            string target;
            string source = null;
            if (result.IsFolderBased)
            {
                source = result.Info.Storage.Directory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                target = Path.Combine(libraryFolder, Path.GetFileName(source));
                files = Directory.GetFiles(source, "*", SearchOption.AllDirectories);
            }
            else
            {
                target = libraryFolder;
                files = result.Files;
            }

            for (int i = 0; i < files.Length; i++)
            {
                var destination = source != null
                    ? Path.Combine(target, files[i].Substring(source.Length + 1))
                    : Path.Combine(target, Path.GetFileName(files[i]));
                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                File.Copy(files[i], destination);
                progress?.Report((i + 1) * 100 / files.Length);
            }
            return target;
        }
    }
}
