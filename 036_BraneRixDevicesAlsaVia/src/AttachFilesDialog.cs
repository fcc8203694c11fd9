/*
 * Dialog that edits a list of file paths to attach. Load fills the list from the FileTemplates
 * given to the constructor, and the attach button adds files chosen in a multi-select open dialog.
 * The remove button drops the selected rows, and the caller reads the full paths back through
 * FileNames once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.ComponentModel;

namespace BraneRix.Devices.AlsaVia
{
    public partial class AttachFilesDialog : Form
    {
        private FileTemplates _fileTemplates;
        public AttachFilesDialog(FileTemplates fileTemplates)
        {
            InitializeComponent();

            _fileTemplates = fileTemplates;
        }

        public string[] FileNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (ListViewItem item in _attachedFilesListView.Items)
                {
                    // Each row's Tag holds the full path set by AddItem, while its visible columns
                    // show only the file name and directory.
                    if (item.Tag is string)
                    {
                        names.Add(item.Tag as string);
                    }
                }

                return names.ToArray();
            }
        }

        private void _attachFileButton_Click(object sender, EventArgs e)
        {
            // The using block disposes the open dialog even when the user cancels.
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Multiselect = true;
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    _attachedFilesListView.BeginUpdate();
                    foreach (string filename in dlg.FileNames)
                    {
                        FileInfo info = new FileInfo(filename);
                        // Files larger than 16,000,000 bytes are skipped without notice.
                        if (info.Length > 16000000.0)
                        {
                            continue;
                        }
                        AddItem(filename);
                    }
                    _attachedFilesListView.EndUpdate();
                }
            }
        }

        /// <summary>
        /// There is no duplicate check, so the same path can appear twice and FileNames then
        /// returns it twice.
        /// </summary>
        void AddItem(string filename)
        {
            ListViewItem item = new ListViewItem(Path.GetFileName(filename));
            item.Tag = filename;
            item.SubItems.Add(Path.GetDirectoryName(filename));
            _attachedFilesListView.Items.Add(item);
        }

        private void _removeButton_Click(object sender, EventArgs e)
        {
            if (_attachedFilesListView.SelectedItems.Count > 0)
            {
                // The selection is copied first because removing items while enumerating
                // SelectedItems would change that collection mid-loop.
                List<ListViewItem> items = new List<ListViewItem>();
                foreach (var item in _attachedFilesListView.SelectedItems)
                {
                    items.Add(item as ListViewItem);
                }

                foreach (var item in items)
                {
                    item.Remove();
                }

            }
        }

        private void AttachFilesDialog_Load(object sender, EventArgs e)
        {
            // A null template set leaves the list empty.
            if (_fileTemplates != null)
            {
                _attachedFilesListView.BeginUpdate();
                foreach (FileTemplate template in _fileTemplates)
                {
                    AddItem(template.Path);
                }
                _attachedFilesListView.EndUpdate();
            }
        }
    }
}
