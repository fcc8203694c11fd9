/*
 * Lets the user edit a list of field names in a list view. The list is seeded from the settings'
 * Fields when the form loads and is read back through the Fields property. Add inserts a blank row
 * and starts editing it, and any row left blank after editing is dropped. Remove deletes the
 * single selected row, and Clear empties the list after a yes/no prompt. The dialog never writes
 * to the settings itself; the edited names are only exposed through Fields.
 */
using Lorvitor.SystemUI;
using Lorvitor.CommonStrings;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BraneRix.VLINKInterface
{
    public partial class VLinkAddFieldDialog : Form
    {
        VLinkSettings _settings;

        /// <summary>
        /// Replaces the designer's fixed button and label texts with localized strings. The
        /// settings may be null, in which case the list starts empty.
        /// </summary>
        internal VLinkAddFieldDialog(VLinkSettings settings)
        {
            InitializeComponent();
            this.Text = Strings.VLink_ManageFields;
            label1.Text = Strings.Fields + ":";
            _addFieldButton.Text = Strings.Add + "...";
            _removeFieldButton.Text = Strings.Remove;
            _clearFieldsButton.Text = Strings.Clear;
            _okButton.Text = Strings.OK;
            _cancelButton.Text = Strings.Cancel;
            _settings = settings;
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
        }

        private void VLinkAddFieldDialog_Load(object sender, EventArgs e)
        {
            // With no settings there is nothing to seed, so the list stays empty.
            if(_settings == null)
                return;
            foreach(var f in _settings.Fields)
            {
                _fieldsListView.Items.Add(f);
            }
        }

        private void _addFieldButton_Click(object sender, EventArgs e)
        {
            // The new blank row goes straight into label editing. If the user leaves it blank,
            // AfterLabelEdit removes it, so an empty name never stays in the list.
            _fieldsListView.Items.Add(string.Empty).BeginEdit();
        }

        private void _removeFieldButton_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so the first selected item is the only one.
            if(_fieldsListView.SelectedItems.Count > 0)
                _fieldsListView.Items.Remove(_fieldsListView.SelectedItems[0]);
        }

        private void _clearFieldsButton_Click(object sender, EventArgs e)
        {
            if(MessageBoxEx.Show(this, Strings.VLink_ClearAllFieldsQuestion, Strings.VLink_ClearFields, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                _fieldsListView.Items.Clear();
        }

        private void _fieldsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps Remove enabled only while a row is selected.
            _removeFieldButton.Enabled = _fieldsListView.SelectedItems.Count > 0;
        }

        private void _fieldsListView_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Editing is refused when the event already carries a non-empty label.
            if(!string.IsNullOrEmpty(e.Label))
                e.CancelEdit = true;
        }

        private void _fieldsListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // An empty label removes the row being edited; a null label (no change) removes it only
            // while the row is still blank.
            if(string.IsNullOrEmpty(e.Label ?? _fieldsListView.Items[e.Item].Text))
                _fieldsListView.Items.RemoveAt(e.Item);
        }


        /// <summary>
        /// Builds a new array of the row texts in display order on each read. It is empty when
        /// there are no rows.
        /// </summary>
        public string[] Fields
        {
            get
            {
                List<string> fields = new List<string>();
                foreach(ListViewItem item in _fieldsListView.Items)
                {
                    fields.Add(item.Text);
                }
                return fields.ToArray();
            }
        }

    }
}
