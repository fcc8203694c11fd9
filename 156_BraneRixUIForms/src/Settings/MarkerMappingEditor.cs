/*
 * A settings page that lists the marker types found in the recording's active scorings and lets
 * the user give each type a replacement type and location. InitializeSettings builds one list row
 * per type name and fills the two text boxes' autocomplete lists. Selecting a single row loads its
 * values into the text boxes, and leaving either box rebuilds that row's pending alias. The
 * best-fit and remove buttons set or clear the pending alias on every selected row. Nothing
 * reaches the application until OnApply, which writes each row's pending alias into the
 * application's alias categories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;


namespace BraneRix.UI.Forms.Settings
{
    using CommonStrings = BraneRix.CommonStrings.Strings;

    public partial class MarkerMappingEditor : SettingsPage
    {
        /// <summary>
        /// Supplies the recording, the signal and event type lists, and the application's alias
        /// store.
        /// </summary>
        IWorkspace _workspace;
        /// <summary>
        /// Searched by FindAlias when best fit is applied.
        /// </summary>
        List<AliasingInfo> _aliases;
        /// <summary>
        /// Only stores its arguments; the list and autocomplete sources are filled later by
        /// InitializeSettings.
        /// </summary>
        public MarkerMappingEditor(IWorkspace workspace, List<AliasingInfo> aliases)
        {
            InitializeComponent();
            _workspace = workspace; 
            _aliases = aliases;
        }
 
       
        public override async System.Threading.Tasks.Task OnApply()
        {
            // Each row's Tag holds the AliasMarkerInfo set in PopulateMarkers. A row whose pending
            // alias is null leaves the application's alias store as it is.
            foreach (ListViewItem item in _markerListView.Items)
            {
                AliasMarkerInfo markerInfo = item.Tag as AliasMarkerInfo;
                if (markerInfo != null)
                {
                    markerInfo.ApplyChanges();
                }
                if (markerInfo.AliasInfo.Alias != null)
                {
                    AddAlias(markerInfo.AliasInfo);
                }
            }

        }
        /// <summary>
        /// Finds the category by name and creates it if it is missing. It then looks for a marker
        /// alias with the same source type: if none is found it adds a copy, otherwise it
        /// overwrites that alias's fields in place.
        /// </summary>
        void AddAlias(AliasingInfo info)
        {
            IAliasingCategory category = _workspace.Application.Aliases.Find(info.Category);
            if (category == null)
            {
                category = _workspace.Application.Aliases.AddCategory(info.Category);
            }
            if (category != null)
            {
                Alias alias = category.Find(info.Alias.SourceType, AliasTypes.Marker);
                if (alias == null)
                {
                    category.AddAlias(new Alias(info.Alias));
                }
                else
                {
                    alias.Label = info.Alias.Label;
                    alias.Location = info.Alias.Location;
                    alias.AliasType = AliasTypes.Marker;
                    alias.Type = info.Alias.Type;
                }
            }
        }

        /// <summary>
        /// Fills the location box's suggestions with the FullType of every signal type. The array
        /// is sized from Types.Length, so each slot is filled once.
        /// </summary>
        void PopulateSignalTypes()
        {
            if (_workspace != null)
            {
                string[] types = new string[_workspace.Application.SignalTypes.Types.Length];
                int index = 0;
                foreach (SignalType type in _workspace.Application.SignalTypes.Types)
                {
                    types[index] = type.FullType;
                    index++;
                }
                lock (_newLocationTextBox.AutoCompleteCustomSource.SyncRoot)
                {
                    _newLocationTextBox.AutoCompleteCustomSource.AddRange(types);
                }
            }
        }

        /// <summary>
        /// Does the same for the type box, using each event type's Type as a string.
        /// </summary>
        void PoplateMarkerTypes()
        {
            if (_workspace != null)
            {
                string[] types = new string[_workspace.Application.Events.Types.Count];
                int index = 0;
                foreach (IEventType type in _workspace.Application.Events.Types)
                {
                    types[index] = type.Type.ToString();
                    index++;
                }
                lock (_newTypelTextBox.AutoCompleteCustomSource.SyncRoot)
                {
                    _newTypelTextBox.AutoCompleteCustomSource.AddRange(types);
                }
            }
        }

        public override Image Image
        {
            get 
            {
                return global::BraneRix.UI.Forms.Properties.Resources.Gantt_Chart_32_n_p;
            }
        }
 
        public override string Heading
        {
            get
            {
                return CommonStrings.MarkerAliasText;
            }
        }


        /// <summary>
        /// Groups the marker keys into one row per type name. The name is the alias source type
        /// when the key has an alias, and the key's own type otherwise. For example, keys of types
        /// A, A and B give two rows, and the A row receives both of its keys through AddMarkerKey.
        /// Because a SortedList is used, the rows come out ordered by name. Nothing is added when
        /// there is no recording.
        /// </summary>
        void PopulateMarkers()
        {
            if (_workspace.Recording != null)
            {
                SortedList<string, AliasMarkerInfo> list = new SortedList<string, AliasMarkerInfo>();
                IMarkers markers = _workspace.Recording.Scorings.Active; 
                foreach (MarkerKey key in markers.MarkerKeys)
                {
                    AliasMarkerInfo markerInfo = null;
                    string typeName = key.MarkerAlias == null ? key.Type.ToString() : key.MarkerAlias.SourceType;
                    if (!list.ContainsKey(typeName))
                    {
                        markerInfo = new AliasMarkerInfo();
                        markerInfo.AliasInfo = new AliasingInfo(CommonStrings.AkiasingComposite, key.MarkerAlias);
                        list.Add(typeName, markerInfo);
                    }
                    else
                    {
                        markerInfo = list[typeName];
                    }
                    markerInfo.AddMarkerKey(key); 
                }
                foreach (AliasMarkerInfo info in list.Values)
                {
                    // Two empty sub-items are added so that UpdateItem can write SubItems[1] and
                    // SubItems[2].
                    ListViewItem item = new ListViewItem();
                    item.Text = string.Empty;
                    item.SubItems.Add(string.Empty);
                    item.SubItems.Add(string.Empty);
                    item.Tag = info;
                    UpdateItem(item);
                    _markerListView.Items.Add(item);
                }
            }
        }
        /// <summary>
        /// Shows the source name in lower case. When there is no pending alias, the second and
        /// third columns are blank. It also calls SetText, so updating several rows leaves the text
        /// boxes showing the last row.
        /// </summary>
        void UpdateItem(ListViewItem item)
        {
            AliasMarkerInfo info = item.Tag as AliasMarkerInfo;
            if (info != null)
            {
                string name = info.AliasInfo.Alias == null ? info.MarkerKey.MarkerAlias == null
                                                            ? info.MarkerKey.Type.ToString()
                                                            : info.MarkerKey.MarkerAlias.SourceType : info.AliasInfo.Alias.SourceType;
                string type = info.AliasInfo.Alias == null ? string.Empty : info.AliasInfo.Alias.Type;
                string location = info.AliasInfo.Alias == null ? string.Empty : info.AliasInfo.Alias.Location;
                item.SubItems[0].Text = name.ToLower();
                item.SubItems[1].Text = type;
                item.SubItems[2].Text = location;
                SetText(info);
            }
        }

        /// <summary>
        /// A null info clears both boxes. A row with no pending alias shows its default type name
        /// and an empty location.
        /// </summary>
        void SetText(AliasMarkerInfo info)
        {
            if (info != null)
            {
                if (info.AliasInfo.Alias != null)
                {
                    _newTypelTextBox.Text = info.AliasInfo.Alias.Type;
                    _newLocationTextBox.Text = info.AliasInfo.Alias.Location;
                }
                else
                {
                    _newTypelTextBox.Text = info.MarkerKey.MarkerAlias == null ? info.MarkerKey.Type.ToString() : info.MarkerKey.MarkerAlias.SourceType;
                    _newLocationTextBox.Text = string.Empty;
                }
            }
            else
            {
                _newTypelTextBox.Text = string.Empty;
                _newLocationTextBox.Text = string.Empty;
            }
        }
        /// <summary>
        /// With more than one row selected, the buttons stay enabled but the text boxes are cleared
        /// and disabled, because editing applies only to a single row. With nothing selected,
        /// everything is disabled.
        /// </summary>
        private void _markerListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ItemsSelected)
            {
                _newTypelTextBox.Enabled = ItemSelected;
                _newLocationTextBox.Enabled = ItemSelected;
                _removeAliasButton.Enabled = true;
                _applyBestFitButton.Enabled = true;
                if (ItemSelected)
                {
                    AliasMarkerInfo info = _markerListView.SelectedItems[0].Tag as AliasMarkerInfo;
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
                _newTypelTextBox.Enabled = false;
                _newLocationTextBox.Enabled = false;
                _removeAliasButton.Enabled = false; 
                _applyBestFitButton.Enabled = false;
            }
        }
        bool ItemSelected
        {
            get
            {
                return _markerListView.SelectedItems.Count == 1;
            }
        }

        bool ItemsSelected
        {
            get
            {
                return _markerListView.SelectedItems.Count > 0;
            }
        }

        public override int HelpID
        {
            get
            {
                return 1046;
            }
        }

        /// <summary>
        /// Both text boxes trigger CreateNewAlias when they lose focus, but only while exactly one
        /// row is selected, since CreateNewAlias reads SelectedItems[0].
        /// </summary>
        private void _newTypelTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (ItemSelected)
            { 
                CreateNewAlias(); 
            }
        }
        /// <summary>
        /// An empty type, or a type equal to the default name ignoring case, clears the pending
        /// alias. For example, typing "arousal" where the default is "Arousal" removes the alias
        /// rather than creating one. Otherwise a new alias is built from both boxes, reusing the
        /// source type of any existing pending alias.
        /// </summary>
        void CreateNewAlias()
        {
            AliasMarkerInfo info = _markerListView.SelectedItems[0].Tag as AliasMarkerInfo;
            if (info != null)
            {
                // check its different to the default
                string defaultType = info.MarkerKey.MarkerAlias == null ? info.MarkerKey.Type.ToString() : info.MarkerKey.MarkerAlias.SourceType;

                if (string.Compare(defaultType, _newTypelTextBox.Text, StringComparison.CurrentCultureIgnoreCase) == 0 
                    || string.IsNullOrEmpty(_newTypelTextBox.Text))
                {
                    info.AliasInfo.Alias = null;
                }
                else
                {
                    string sourceType = info.MarkerKey.Type.ToString();
                    if (info.AliasInfo.Alias != null)
                    {
                        sourceType = info.AliasInfo.Alias.SourceType;
                    }
                    Alias alias = new Alias(sourceType, string.Empty, _newTypelTextBox.Text, _newLocationTextBox.Text, AliasTypes.Marker);
                    info.AliasInfo.Alias = alias;

                }
 
                UpdateSelectedItem();
            }
        }

        void UpdateSelectedItem()
        {
            ListViewItem item = _markerListView.SelectedItems[0];
            UpdateItem(item);
        }

        private void _newLocationTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (ItemSelected)
            { 
                CreateNewAlias(); 
            }
        }

        /// <summary>
        /// Replaces each selected row's pending alias with the match from FindAlias. A row with no
        /// match ends up with a null alias.
        /// </summary>
        private void _applyBestFitButton_Click(object sender, EventArgs e)
        {
            if (ItemsSelected)
            {
                foreach (ListViewItem item in _markerListView.SelectedItems)
                {
                    AliasMarkerInfo info = item.Tag as AliasMarkerInfo;
                    if (info != null)
                    {
                        string type = info.MarkerKey.MarkerAlias == null ? info.MarkerKey.Type.ToString() 
                            : info.MarkerKey.MarkerAlias.SourceType;

                        Alias alias = FindAlias(type, info.MarkerKey);
                        info.AliasInfo.Alias = alias;
                        UpdateItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a copy of the first marker-type entry in _aliases whose source type equals the
        /// key's name, ignoring case. The copy keeps later edits on the row from changing the
        /// shared list.
        /// </summary>
        Alias FindAlias(string type, MarkerKey markerKey)
        {
            string key = markerKey.MarkerAlias == null ? 
                markerKey.Type.ToString() : 
                markerKey.MarkerAlias.SourceType;


            foreach (AliasingInfo info in _aliases)
            {
                if (info.Alias.AliasType == AliasTypes.Marker 
                    && string.Compare(info.Alias.SourceType, key,StringComparison.CurrentCultureIgnoreCase) == 0)
                { 
                    return new Alias(info.Alias); 
                }
            } 
            return null;
        }

        /// <summary>
        /// Clears only the pending alias; OnApply then skips these rows.
        /// </summary>
        private void _removeAliasButton_Click(object sender, EventArgs e)
        {
            if (ItemsSelected)
            {
                foreach (ListViewItem item in _markerListView.SelectedItems)
                {
                    AliasMarkerInfo info = item.Tag as AliasMarkerInfo;
                    if (info != null)
                    {
                        info.AliasInfo.Alias = null;
                        UpdateItem(item);
                    }
                }
            }
        }
         
        /// <summary>
        /// Fills the rows before the autocomplete sources. Nothing is filled when there is no
        /// workspace.
        /// </summary>
        protected override async System.Threading.Tasks.Task InitializeSettings()
        {
            if (_workspace != null)
            {
                PopulateMarkers();
                PoplateMarkerTypes();
                PopulateSignalTypes();
            }
        }
    }
}
