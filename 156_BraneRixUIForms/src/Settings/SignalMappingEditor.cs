/*
 * Settings page that lists the ECG signals of the workspace's current recording and lets the user
 * give each one a new label and type. Each edit is kept as a pending ByType Alias on the
 * AliasSignalInfo stored in the list item's Tag. An edit is captured when either text box
 * validates while exactly one row is selected. Remove clears pending aliases, and Best Fit fills
 * them from the alias list passed to the constructor. InitializeSettings fills the list and the
 * type auto-complete, and OnApply applies each row and writes any pending alias into the
 * application's alias library under its category.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.UI.Forms.Settings
{
	public partial class SignalMappingEditor : SettingsPage
	{
        private IWorkspace _workspace;
        /// <summary>
        /// Candidates searched by FindAlias; each entry's Category is compared with a signal's
        /// Name.
        /// </summary>
        private List<AliasingInfo> _aliases;

		public SignalMappingEditor(IWorkspace workspace, List<AliasingInfo> aliases)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            _workspace = workspace;
            _aliases = aliases;
        }


        /// <summary>
        /// User clicked the <b>Apply</b> button.
        /// </summary>
        public override async System.Threading.Tasks.Task OnApply()
        {
            // we need to create or update an alias
            foreach (ListViewItem item in _signalListView.Items)
            {
                // PopulateSignals sets every row's Tag to an AliasSignalInfo.
                AliasSignalInfo info = item.Tag as AliasSignalInfo;
                if (info != null)
                {
                    info.ApplyChanges();
                }

                // we have an alias, so we need to update the alias library
                if (info.AliasInfo.Alias != null)
                {
                    // Rows whose pending alias was cleared still have ApplyChanges called but add
                    // nothing to the library.
                    AddAlias(info.AliasInfo);
                }
            }
        }

        // Creates a new category and alias for changes we are making.
        private void AddAlias(AliasingInfo info)
        {
            // The category is looked up first and created if missing, so the first alias stored
            // under a category also creates that category.
            IAliasingCategory category = _workspace.Application.Aliases.Find(info.Category);
            if (category == null)
            {
                category = _workspace.Application.Aliases.AddCategory(info.Category);
            }

            // If AddCategory returns null, nothing is stored for this row.
            if (category != null)
            {
                // see if we can's just update the existing alias.
                Alias existing = category.Find(info.Alias.SourceType, AliasTypes.ByType);
                
                // if not update, then we are creating a ByType type alias.
                if (existing == null)
                {
                    // With no existing ByType alias for this source type, the pending alias object
                    // itself is added to the category.
                    category.AddAlias(info.Alias);
                }
                else
                {
                    // An existing alias with the same source type is overwritten field by field,
                    // so applying twice for one source type updates it rather than adding a
                    // second.
                    existing.Label = info.Alias.Label;
                    existing.Location = info.Alias.Location;
                    existing.AliasType = AliasTypes.ByType;
                    existing.Type = info.Alias.Type;
                }
            }
        }

        private void PopulateSignalTypes()
        {
            if (_workspace != null)
            {
                // change to a list of all known signal types
                string[] types = new string[_workspace.Application.SignalTypes.Types.Length];
                int index = 0;
                foreach (SignalType t in _workspace.Application.SignalTypes.Types)
                {
                    types[index] = t.FullType;
                    ++index;
                }

                // update the auto-complete source
                lock (_newTypeTextBox.AutoCompleteCustomSource.SyncRoot)
                {
                    // Appends to the current suggestions; InitializeSettings calls this once,
                    // after the signal list is filled.
                    _newTypeTextBox.AutoCompleteCustomSource.AddRange(types);
                }
            }
        }

        private void PopulateSignals()
        {
            if (_workspace.Recording != null)
            {
                foreach (ISignal signal in _workspace.Recording.Signals)
                {
                    // Only ECG-sourced signals get a row, so other signals cannot be remapped on
                    // this page.
                    if (signal.SourceType == SourceType.Ecg)
                    {
                        AliasSignalInfo info = new AliasSignalInfo();

                        info.AliasInfo = new AliasingInfo(signal.Name, signal.Alias);
                        info.Signal = signal;

                        ListViewItem item = new ListViewItem();
                        item.Text = signal.Label;
                        // Two empty sub-items create the old-type and new-type columns that
                        // UpdateItem writes as SubItems[1] and [2]; SubItems[0] is the item's own
                        // text.
                        item.SubItems.Add(string.Empty);
                        item.SubItems.Add(string.Empty);
                        item.Tag = info;

                        // UpdateItem also calls SetText, so after population the text boxes show
                        // the last added row's values until the selection changes.
                        UpdateItem(item);

                        _signalListView.Items.Add(item);
                    }
                }
            }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                return Properties.Resources.Line_Graph_32_n_p;
            }
        }

        public override string Heading
        {
            get
            {
                return Strings.SignalAliasText;
            }
        }

        private void _signalListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With several rows selected, Remove and Best Fit act on all of them. The text boxes
            // are cleared and disabled because they edit only one row.
            if (ItemsSelected)
            {
                _newLabelTextBox.Enabled = ItemSelected;
                _newTypeTextBox.Enabled = ItemSelected;
                _removeAliasButton.Enabled = true;
                _applyBestFitButton.Enabled = true;

                if (ItemSelected)
                {
                    AliasSignalInfo info = _signalListView.SelectedItems[0].Tag as AliasSignalInfo;
                    SetText(info);
                }
                else
                {
                    SetText(null);
                }
            }
            else
            {
                SetText(null);
                _newLabelTextBox.Enabled = false;
                _newTypeTextBox.Enabled = false;
                _removeAliasButton.Enabled = false;
                _applyBestFitButton.Enabled = false;
            }
        }

        private void SetText(AliasSignalInfo info)
        {
            if (info != null)
            {
                _newLabelTextBox.Text = info.Label;
                _newTypeTextBox.Text = info.NewTypeName;
            }
            else
            {
                _newLabelTextBox.Text = string.Empty;
                _newTypeTextBox.Text = string.Empty;
            }
        }

        private void _newLabelTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Validating runs when focus leaves the box; the pending alias is rebuilt from both
            // boxes, whichever one was edited.
            if (ItemSelected)
            {
                // must be a valid alias since we cannot skip tabbing into this control
                CreateNewAlias();
            }
        }

        // Called if the new label or type is valid (the type may have changed, but the label is still the same length)
        private void CreateNewAlias()
        {
            AliasSignalInfo info = _signalListView.SelectedItems[0].Tag as AliasSignalInfo;
            if (info != null)
            {
                // Example: for a signal labelled A of type T1, entering A and T1 in any letter
                // case clears the pending alias. Entering A and T2 creates a new ByType alias
                // built from T1, label A and T2.
                if (string.Compare(info.Signal.Label, _newLabelTextBox.Text, StringComparison.CurrentCultureIgnoreCase) == 0
                    && string.Compare(info.Signal.Type.FullType, _newTypeTextBox.Text, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    // remove it is the same as it was 
                    info.AliasInfo.Alias = null;
                }
                else
                {
                    // make it
                    string type = info.Signal.Type.FullType;
                    // Reusing the earlier alias's SourceType means a second edit of the same row
                    // does not rebind it to the signal's current type.
                    if (info.AliasInfo.Alias != null)
                    {
                        // keep the same bind type
                        type = info.AliasInfo.Alias.SourceType;
                    }

                    Alias alias = new Alias(type,
                        _newLabelTextBox.Text, _newTypeTextBox.Text, string.Empty, AliasTypes.ByType);
					info.AliasInfo.Alias = alias;
                }

                // Refreshes the row's three columns and rewrites both boxes from the stored info.
                UpdateSelectedItem();
            }
        }


        // updates the selected item with the new name.
        private void UpdateSelectedItem()
        {
            // Only reached through CreateNewAlias after an ItemSelected check, so a selected row
            // exists here.
            ListViewItem item = _signalListView.SelectedItems[0];
            UpdateItem(item);
        }

        // updates the item with the correct label and type names.
        private void UpdateItem(ListViewItem item)
        {
            AliasSignalInfo info = item.Tag as AliasSignalInfo;
            if (info != null)
            {
                // All three column texts come from the AliasSignalInfo, so the row shows a pending
                // alias before Apply.
                string label = info.Label;
                string oldType = info.SourceTypeName;
                string newType = info.NewTypeName;

                item.SubItems[0].Text = label;
                item.SubItems[1].Text = oldType;
                item.SubItems[2].Text = newType;

                SetText(info);
            }
        }

        private void _newTypeTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // must be a valid alias since we cannot skip tabbing into this control
            if (ItemSelected)
            {
                CreateNewAlias();
            }
        }

        private bool ItemSelected
        {
            get
            {
                // Exactly one selected row is the condition for editing through the text boxes.
                return _signalListView.SelectedItems.Count == 1;
            }
        }

        private bool ItemsSelected
        {
            get
            {
                // At least one selected row is the condition for Remove and Best Fit.
                return _signalListView.SelectedItems.Count > 0;
            }
        }

        private void _removeAliasButton_Click(object sender, EventArgs e)
        {
            if (ItemsSelected)
            {
                foreach (ListViewItem item in _signalListView.SelectedItems)
                {
                    AliasSignalInfo info = item.Tag as AliasSignalInfo;
                    if (info != null)
                    {
                        // Clears only the pending alias; this page writes to the alias library
                        // only in OnApply.
                        info.AliasInfo.Alias = null;
                        UpdateItem(item);
                    }
                }
            }
        }

        private void _applyBestFitButton_Click(object sender, EventArgs e)
        {
            if (ItemsSelected)
            {
                foreach (ListViewItem item in _signalListView.SelectedItems)
                {
                    AliasSignalInfo info = item.Tag as AliasSignalInfo;
                    // Rows that already have a pending alias are left unchanged. If FindAlias
                    // finds no match, the alias stays null.
                    if (info != null && info.AliasInfo.Alias == null)
                    {
                        string type;
                        if (info.Signal.Alias == null)
                        {
                            type = info.Signal.Type.FullType;
                        }
                        else
                        {
                            type = info.Signal.Alias.SourceType;
                        }

                        Alias alias = FindAlias(type, info.Signal);
                        info.AliasInfo.Alias = alias;

                        UpdateItem(item);
                    }
                }
            }
        }

        // Finds an alias from the library whose category matches the signal name
        // and whose source type matches the signal's current type.
        private Alias FindAlias(string type, ISignal signal)
        {
            // The signal's existing alias, if any, supplies the source type to match; otherwise
            // the signal's own type is used.
            string targetType = signal.Alias == null ? signal.Type.FullType : signal.Alias.SourceType;

            foreach (AliasingInfo ai in _aliases)
            {
                // A match needs the category to equal the signal name, the same source type and a
                // ByType alias, each compared case-insensitively in the current culture. The first
                // match in list order wins.
                if ((string.Compare(ai.Category, signal.Name, StringComparison.CurrentCultureIgnoreCase) == 0)
                    && (string.Compare(ai.Alias.SourceType, targetType, StringComparison.CurrentCultureIgnoreCase) == 0)
                    && (ai.Alias.AliasType == AliasTypes.ByType))
                {
                    // Returns a new Alias constructed from the match rather than the list's own
                    // instance.
                    return new Alias(ai.Alias);
                }
            }

            return null;
        }

        public override int HelpID
        {
            get
            {
                return 1411;
            }
        }

        /// <summary>
        /// Does nothing without a workspace. PopulateSignals also needs a current recording, or the
        /// list stays empty while the type suggestions are still filled.
        /// </summary>
        protected override async System.Threading.Tasks.Task InitializeSettings()
        {
            if (_workspace != null)
            {
                PopulateSignals();
                PopulateSignalTypes();
            }
        }
	}
}
