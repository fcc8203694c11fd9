/*
 * Edits the tags of one recording through the supplied load and save delegates. On Load a spinner
 * covers the list while the tags are fetched; they become Tags, and a separate copy is kept as the
 * baseline. Typing validates the candidate tag and enables Add only for new text without spaces.
 * Remove and the Delete key take selected tags out of both the list view and Tags. OK passes the
 * current and initial lists to the save delegate and closes only if saving does not throw.
 */
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Dialogs
{
    public partial class RecordingTagsEditorDialog : Form
    {
        private Func<Task<IEnumerable<string>>> _loadTagsDelegate;

        private Func<IEnumerable<string>, IEnumerable<string>, Task> _saveTagsDelegate;

        /// <summary>
        /// Holds the tags as first loaded; it stays empty when no load delegate is given.
        /// </summary>
        private List<string> _initialRecordingTags = new List<string>();

        /// <summary>
        /// Stays null until the Load handler finishes; the text check treats null as not ready.
        /// </summary>
        public List<string> Tags { get; private set; }

        public RecordingTagsEditorDialog(Func<Task<IEnumerable<string>>> loadTagsDelegate, Func<IEnumerable<string>, IEnumerable<string>, Task> saveTagsDelegate)
        {
            InitializeComponent();
            WireComponent();

            _loadTagsDelegate = loadTagsDelegate;
            _saveTagsDelegate = saveTagsDelegate;

            _tagTextBox.AutoCompleteMode = AutoCompleteMode.None;
            _addTagButton.Enabled = false;
        }

        private void WireComponent()
        {
            Load += OnDialogOpened;
            Closing += OnDialogClosing;

            _tagTextBox.TextChanged += _tagTextBox_TextChanged;
            _tagListView.KeyDown += _tagListView_KeyDown;

            _addTagButton.Click += _addTagButton_Clicked;
            _removeTagButton.Click += _removeTagButton_Clicked;
            _okButton.Click += _okButton_Clicked;
        }

        private void UnwireComponent()
        {
            Load -= OnDialogOpened;
            Closing -= OnDialogClosing;

            _tagTextBox.TextChanged -= _tagTextBox_TextChanged;

            _addTagButton.Click -= _addTagButton_Clicked;
            _removeTagButton.Click -= _removeTagButton_Clicked;
            _okButton.Click -= _okButton_Clicked;
        }

        private async void OnDialogOpened(object sender, EventArgs e)
        {
            DisplaySpinner();

            // The two loads run one after the other, and the spinner stays visible across both
            // awaits.
            var allTags = await LoadAllTags();

            var recordingTags = await LoadRecordingTags();

            Tags = recordingTags;

            //autocomplete
            _tagTextBox.AutoCompleteCustomSource = new AutoCompleteStringCollection();
            // LoadAllTags yields an empty list, so this source has no entries, and the constructor
            // has set AutoCompleteMode to None.
            _tagTextBox.AutoCompleteCustomSource.AddRange(allTags.ToArray());

            //listview
            _tagListView.Columns.Add(Strings.Tag, 100);
            _tagListView.Items.Clear();
            _tagListView.Items.AddRange(Tags.Select(t => new ListViewItem(t)).ToArray());

            HideSpinner();
        }

        protected async Task<List<string>> LoadRecordingTags()
        {
            if (_loadTagsDelegate == null)
            {
                return new List<string>();
            }

            var recordingTags = (await _loadTagsDelegate()).ToList();

            // AddRange copies the elements into a separate list, so later edits to the returned
            // list, which becomes Tags, leave this baseline unchanged.
            _initialRecordingTags.AddRange(recordingTags);
            return recordingTags;
        }

        private Task<List<string>> LoadAllTags()
        {
            return Task.FromResult(new List<string>());
        }

        protected async Task SaveRecordingTags()
        {
            if (_saveTagsDelegate == null)
            {
                return;
            }
            // The save delegate gets the edited tags first and the initial tags second.
            await _saveTagsDelegate(Tags, _initialRecordingTags);
        }

        protected void DisplaySpinner()
        {
            _spinnerBox.Image = (Images.Large_spinner).ToImage();
            CenterSpinnerBox(_spinnerBox);
            _spinnerBox.Visible = true;
        }

        private void CenterSpinnerBox(PictureBox spinnerBox)
        {
            // The spinner is centred over the list's client area. Example: Left 10, client width
            // 200 and spinner width 32 give x = 10 + 100 - 16 = 94.
            spinnerBox.Location = new System.Drawing.Point((_tagListView.Left + (((_tagListView.ClientSize.Width) / 2)) - (spinnerBox.ClientSize.Width / 2)),
                            (_tagListView.Top + (((_tagListView.ClientSize.Height) / 2)) - (spinnerBox.ClientSize.Height / 2)));
            // Refresh paints the spinner at once, before the Load handler awaits.
            spinnerBox.Refresh();
        }

        private void HideSpinner()
        {
            _spinnerBox.Visible = false;
        }

        private void _tagTextBox_TextChanged(object sender, EventArgs e)
        {
            // The checks run in order, so a text with a space is rejected before the duplicate
            // test. The duplicate test ignores case: "Sleep" is refused when "sleep" exists.
            if (_tagTextBox.Text == "")
            {
                _addTagButton.Enabled = false;
            }
            else if (_tagTextBox.Text.Contains(" "))
            {
                _errorProvider.SetError(_tagTextBox, Strings.NoSpacesAreAllowedInATag);
                _addTagButton.Enabled = false;
            }
            else if (Tags == null)
            {
                _addTagButton.Enabled = false;
            }
            else if (Tags.Any(t => t.Equals(_tagTextBox.Text, StringComparison.CurrentCultureIgnoreCase)))
            {
                _errorProvider.SetError(_tagTextBox, Strings.TagAlreadyExists);
                _addTagButton.Enabled = false;
            }
            else
            {
                _errorProvider.Clear();
                _addTagButton.Enabled = true;
            }

            // Enter triggers Add while the box holds non-blank text, and otherwise confirms the
            // dialog with OK.
            if (_tagTextBox.Text.IsNullOrWhiteSpace())
            {
                this.AcceptButton = _okButton;
            }
            else
            {
                this.AcceptButton = _addTagButton;
            }
        }

        private void _tagListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedItems();
            }
        }

        private void _addTagButton_Clicked(object sender, EventArgs e)
        {
            AddTagFromComboBox();
        }

        private void AddTagFromComboBox()
        {
            // This relies on Add being enabled only for text that passed validation. Clearing the
            // text runs TextChanged again, which disables Add and makes OK the accept button
            // again.
            _tagListView.Items.Add(_tagTextBox.Text);
            Tags.Add(_tagTextBox.Text);
            _tagTextBox.Text = string.Empty;
        }

        private void _removeTagButton_Clicked(object sender, EventArgs e)
        {
            DeleteSelectedItems();
        }

        private void DeleteSelectedItems()
        {
            var selectedItems = _tagListView.SelectedItems;

            // Removing an item from the list view also drops it from SelectedItems, so the loop
            // walks backward to keep the remaining indices valid.
            for (int i = selectedItems.Count - 1; i >= 0; i--)
            {
                var item = selectedItems[i].Text;

                Tags.Remove(item);
                _tagListView.Items.Remove(selectedItems[i]);
            }
        }

        private async void _okButton_Clicked(object sender, EventArgs e)
        {
            // Disabling OK during the await stops a second click from starting another save.
            _okButton.Enabled = false;
            try
            {
                await SaveRecordingTags();
            }
            catch (Exception ex)
            {
                // On failure the dialog stays open with OK enabled again, so the user can retry.
                _okButton.Enabled = true;
                MessageBox.Show(this, ex.Message);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnDialogClosing(object sender, CancelEventArgs e)
        {
            UnwireComponent();
        }
    }
}
