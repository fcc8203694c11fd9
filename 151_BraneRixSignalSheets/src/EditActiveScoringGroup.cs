/*
 * A dialog that lists every scoring key of the active group as a checked row; unchecking rows and
 * pressing OK removes those keys from the group. Initialize must run before the dialog is shown,
 * since it stores the scorings and fills the list. The OK button's enabled state follows each
 * check change, through IsModified.
 */
namespace BraneRix.SignalSheets {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Lorvitor.ComponentModel;

    public partial class EditActiveScoringGroup : Form {
        private IScorings _scorings;

        public EditActiveScoringGroup() {
            InitializeComponent();
        }

        private void _items_SelectedIndexChanged(object sender, EventArgs e) {
        }

        internal void Initialize(IScorings scorings) {
            _scorings = scorings;
            SyncFromRecording();
        }

        private void SyncFromRecording() {
            // The keys are copied into a list so they can be reversed: group keys A, B, C appear
            // as rows C, B, A.
            var keys = new List<ScoringKey>();

            foreach (var key in _scorings.Active.Group.ScoringKeys) {
                keys.Add(key);
            }

            keys.Reverse();

            _items.SuspendLayout();

            foreach (var key in keys) {
                var item = new ListViewItem(ScoringRepresentation.NameFrom(key));
                // Every row starts checked, so only rows the user unchecks count as changes.
                item.Checked = true;
                item.Tag = key;
                _items.Items.Add(item);
            }

            _items.ResumeLayout();
        }

        private void SyncToRecording() {
            RemoveUncheckedFromRecording();
        }

        private void RemoveUncheckedFromRecording() {
            // This loop walks the list rows, not the group, so removing keys from the group does
            // not disturb it.
            foreach (ListViewItem item in _items.Items) {
                if (!item.Checked) {
                    var key = (ScoringKey) item.Tag;
                    _scorings.Active.Group.Remove(key);
                }
            }
        }

        private void OnOkButtonClick(object sender, EventArgs e) {
            SyncToRecording();
            Close();
        }

        private void OnItemChecked(object sender, ItemCheckedEventArgs e) {
            SyncButtonState();
        }

        private void SyncButtonState() {
            var hasUncheckedItems = IsModified();
            _okButton.Enabled = hasUncheckedItems;
        }

        /// <summary>
        /// Stops at the first unchecked row. An empty list, or one with every row checked, gives
        /// false.
        /// </summary>
        private bool IsModified() {
            var modified = false;

            foreach (ListViewItem item in _items.Items) {
                if (!item.Checked) {
                    modified = true;
                    break;
                }
            }

            return modified;
        }
    }
}
