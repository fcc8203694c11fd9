using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Devices
{
    // The merge of a device's study into a library recording, written from DeviceUIHandler.StartDownloadAsync
    // (DeviceUIActions.MergeRecording has given the device a recording in a temporary folder): the study is downloaded into
    // it, and each signal file it wrote whose signal the library recording lacks (a file of that name) and that is not a
    // derived signal (the recording computes those itself) is copied into the library recording's folder. OK when done;
    // on a failure the message is shown and the dialog ends with Abort.
    internal class DownloadAndMergeRecordingDialog : Form
    {
        private readonly IDownloadDevice _device;
        private readonly RecordingEntry _entry;
        private readonly List<string> _derivedSignalNames;
        private readonly Label _state = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };

        public DownloadAndMergeRecordingDialog(IDownloadDevice device, RecordingEntry entry, List<string> derivedSignalNames)
        {
            _device = device;
            _entry = entry;
            _derivedSignalNames = derivedSignalNames ?? new List<string>();
            Text = Strings.MergeRecordings;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ClientSize = new System.Drawing.Size(320, 80);
            _state.Text = "Downloading...";
            Controls.Add(_state);
            Shown += async (s, e) => await DownloadAndMerge();
        }

        /// <summary>The signal files copied into the library recording.</summary>
        public List<string> MergedFiles { get; } = new List<string>();

        private async Task DownloadAndMerge()
        {
            try
            {
                await Task.Run(() => _device.Download());
                var recording = _device.Recording;
                var files = recording.Signals.OfType<IWritableSignal>()
                    .Where(s => !_derivedSignalNames.Contains((s.Info.Label ?? string.Empty).ToLower()))
                    .Select(s => s.Path).Where(File.Exists).ToList();
                recording.Close();
                var folder = Directory.Exists(_entry.Path) ? _entry.Path : Path.GetDirectoryName(_entry.Path);
                foreach (var file in files)
                {
                    var target = Path.Combine(folder, Path.GetFileName(file));
                    if (File.Exists(target))
                        continue;
                    File.Copy(file, target);
                    MergedFiles.Add(target);
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Strings.MergeRecordings, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Abort;
            }
        }
    }
}
