using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// Creates a "virtual" recording: the XML descriptor that VirtualFileFormatScanner reads, naming
    /// recordings the user picks as its sources. That scanner finds the sources by scanning the descriptor's
    /// own folder, so the user picks a folder, the recordings in it to combine, and a name; the descriptor
    /// is written as &lt;folder&gt;/&lt;name&gt;.xml. Written from its callers; its callers are
    /// the CreateVirtualRecordingCommands.
    /// </summary>
    public class VirtualFileFormatWizard : Form
    {
        private readonly IWorkspace _workspace;
        private readonly TextBox _folderTextBox;
        private readonly CheckedListBox _recordingsList;
        private readonly TextBox _nameTextBox;
        private readonly List<IScanResult> _results = new List<IScanResult>();

        public VirtualFileFormatWizard(IWorkspace workspace)
        {
            _workspace = workspace;

            Text = "Virtual Recording";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(420, 300);

            _folderTextBox = new TextBox { Left = 12, Top = 12, Width = 360, ReadOnly = true };
            var browseButton = new Button { Left = 378, Top = 11, Width = 30, Text = "..." };
            browseButton.Click += (s, e) => BrowseFolder();
            _recordingsList = new CheckedListBox { Left = 12, Top = 40, Width = 396, Height = 180, CheckOnClick = true };
            _nameTextBox = new TextBox { Left = 12, Top = 230, Width = 396 };
            var createButton = new Button { Left = 252, Top = 264, Width = 75, Text = "OK" };
            createButton.Click += (s, e) => Create();
            var cancelButton = new Button { Left = 333, Top = 264, Width = 75, Text = "Cancel", DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _folderTextBox, browseButton, _recordingsList, _nameTextBox, createButton, cancelButton });
            CancelButton = cancelButton;
        }

        private void BrowseFolder()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                _folderTextBox.Text = dialog.SelectedPath;
            }
            _results.Clear();
            _recordingsList.Items.Clear();
            foreach (var result in _workspace.Application.Scan(_folderTextBox.Text))
            {
                _results.Add(result);
                _recordingsList.Items.Add(SourceFolder(result));
            }
        }

        private void Create()
        {
            var sources = _recordingsList.CheckedIndices.Cast<int>().Select(i => _results[i]).ToList();
            if (sources.Count == 0 || _nameTextBox.Text.Trim().Length == 0) return;
            WriteDescriptor(Path.Combine(_folderTextBox.Text, _nameTextBox.Text.Trim() + ".xml"), sources);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The name the scanner matches a source by: a scanned recording's RecordingName, for a folder-based
        /// recording its folder's name.
        /// </summary>
        private static string SourceFolder(IScanResult result)
        {
            return result.IsFolderBased
                ? Path.GetFileName(result.Info.Storage.Directory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
                : result.Info.Storage.RecordingName;
        }

        /// <summary>
        /// Writes the descriptor in the form VirtualFileFormatScanResult reads: recid (a new id), started (the
        /// earliest start of the sources, compact ISO), and one recordingsource (filename, folder) per source.
        /// No information element: the subject comes from the sources.
        /// </summary>
        public static void WriteDescriptor(string path, IEnumerable<IScanResult> sources)
        {
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement("virtualrecording"));
            root.AppendChild(doc.CreateElement("recid")).InnerText = Guid.NewGuid().ToString();
            var starts = sources.Where(s => s.Info.RecordingStart.HasValue).Select(s => s.Info.RecordingStart.Value).ToList();
            if (starts.Count > 0)
            {
                root.AppendChild(doc.CreateElement("started")).InnerText = starts.Min().ToCompactISOString(false);
            }
            foreach (var source in sources)
            {
                var node = root.AppendChild(doc.CreateElement("recordingsource"));
                node.AppendChild(doc.CreateElement("filename")).InnerText = source.Files.Length > 0 ? Path.GetFileName(source.Files[0]) : string.Empty;
                node.AppendChild(doc.CreateElement("folder")).InnerText = SourceFolder(source);
            }
            doc.Save(path);
        }
    }
}
