/*
 * Shows the drop-down under the sheet search box. It holds a grouped list of search completions
 * (marker types and signals) and hint rows for epoch and time search, above a tool strip of first,
 * previous, next, last and clear buttons. AddSearchItems rebuilds the rows from an ISearchBoxModel
 * and resizes the control to fit them. The FindInSheetCommand passed in owns the text box and
 * receives every navigation request, while SelectedItemChanged reports a chosen row and
 * SelectedObject returns its tagged object. Focus is kept on the inner list, so losing that focus
 * can close the drop-down.
 */
namespace BraneRix.Viewer.Controls {
    using BraneRix.ComponentModel;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using BraneRix.UI.Forms.Commands;
    using BraneRix.CommonStrings;

    // A fixed Listview used for the Sheet Search Dropdown

    public class FindInSheetListView : UserControl {
        /// <summary>
        /// Pixel height counted once per distinct group header when AddSearchItems sizes the
        /// control.
        /// </summary>
        const int GroupHeight = 40;
        /// <summary>
        /// Pixel height counted per row in that same size calculation.
        /// </summary>
        const int ItemHeight = 19;

        /// <summary>
        /// InitializeComponent must run first because it creates the image list and tool strip that
        /// the later lines reference.
        /// </summary>
        public FindInSheetListView(FindInSheetCommand command) {
            _command = command;
            InitializeComponent();
            // The user control itself is not selectable, so focus lands on the inner list, which
            // the Leave handler and Inside rely on.
            SetStyle(ControlStyles.Selectable, false);
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            // Group names are fixed keys; the headers come from localized strings.
            _epochGroup = new ListViewGroup();
            _epochGroup.Name = "Epoch";
            _epochGroup.Header = BraneRix.Viewer.Resources.Strings.Epoch;
            _timeSearchGroup = new ListViewGroup();
            _timeSearchGroup.Header = BraneRix.Viewer.Resources.Strings.TimeSearch;
            _timeSearchGroup.Name = "Time";
            _markerTypeGroup = new ListViewGroup();
            _markerTypeGroup.Header = BraneRix.Viewer.Resources.Strings.MarkerType;
            _markerTypeGroup.Name = "Marker";
            _signalsGroup = new ListViewGroup();
            _signalsGroup.Header = CommonStrings.Strings.Signals;
            _signalsGroup.Name = "Signals";
            _findListView = new ListView();
            _findListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Scrolling is off; AddSearchItems instead grows the control to the height of its
            // rows.
            _findListView.Scrollable = false;
            _findListView.FullRowSelect = true;
            _findListView.HotTracking = true;
            _findListView.MultiSelect = false;
            _findListView.SmallImageList = _imageList;
            _findListView.View = View.Details;

            _findListView.Groups.Add(_epochGroup);
            _findListView.Groups.Add(_timeSearchGroup);
            _findListView.Groups.Add(_markerTypeGroup);
            _findListView.Groups.Add(_signalsGroup);

            // A single 225-pixel column with no header makes the details view look like a plain
            // list while still allowing groups.
            _columnHeader = new ColumnHeader();
            _columnHeader.Width = 225;
            _findListView.HideSelection = false;
            _findListView.HeaderStyle = ColumnHeaderStyle.None;
            _findListView.Columns.Add(_columnHeader);
            _findListView.ShowGroups = true;
            _findListView.Font = new Font("Tahoma", 8.0f, FontStyle.Regular);
            _findListView.Dock = DockStyle.Fill;
            _findListView.BackColor = Color.White;
            // Docking lays out controls from the back of the z-order, so bringing the list to the
            // front lets it fill the space left after the tool strip from InitializeComponent is
            // placed.
            _findListView.Parent = this;
            _findListView.BringToFront();
            // Creates the reusable epoch and time hint rows; only AddSearchItems puts them into
            // the list.
            AddDefaultItems();
            _findListView.MouseDown += OnFindListViewMouseDown;
            _findListView.Leave += OnListViewLostFocus;
            _findListView.KeyDown += OnListViewKeyDown;
            // Hooks the command's text box so that Tab and Shift+Tab typed there also step through
            // results.
            _command.TextBox.KeyDown += OnTextBoxKeyDown;
            // Add a mousedown handler to the toolbar
            _findStrip.MouseDown += new MouseEventHandler(_findStrip_MouseDown);
            
        }

        void _findStrip_MouseDown(object sender, MouseEventArgs e) {
            // When the user presses on the toolstrip, give focus to the findstrip
            // This is needed because toolstrips don't naturally take focus
            _findListView.Focus();
        }

        /// <summary>
        /// Next and Last are toggled together; the getter reports only the Next button.
        /// </summary>
        public bool FindNextButtonEnabled {
            get { return _findNextButton.Enabled; }
            set {
                _findNextButton.Enabled = value;
                _findLastButton.Enabled = value;
            }
        }

        /// <summary>
        /// Previous and First are toggled together; the getter reports only the Previous button.
        /// </summary>
        public bool FindPreviousButtonEnabled {
            get { return _findPreviousButton.Enabled; }
            set {
                _findPreviousButton.Enabled = value;
                _findFirstButton.Enabled = value;
            }
        }

        public bool ClearSearchButtonEnabled {
            get { return _clearSearchItem.Enabled; }
            set { _clearSearchItem.Enabled = value; }
        }

        /// <summary>
        /// Selects the row under the pointer, if any, then reports the choice and closes the
        /// drop-down.
        /// </summary>
        void OnFindListViewMouseDown(object sender, MouseEventArgs e) {
            ListViewHitTestInfo info = _findListView.HitTest(new Point(e.X, e.Y));
            if (info.Item != null) {
                info.Item.Selected = true;
            }

            // The event fires and the drop-down closes even when the click missed every row, and
            // SelectedObject then returns any earlier selection. With no subscriber the drop-down
            // stays open.
            if (_selectedItemChanged != null) {
                _selectedItemChanged(this, EventArgs.Empty);
                _command.CloseDropDown();
            }
        }

        /// <summary>
        /// Tab without Shift calls FindNext and Shift+Tab calls FindPrevious; the text box and list
        /// handlers map keys the same way.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Tab) {
                if (e.Modifiers != Keys.Shift) {
                    _command.FindNext();
                } else {
                    _command.FindPrevious();
                }
            }
        }

        void OnTextBoxKeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Tab) {
                if (e.Modifiers != Keys.Shift) {
                    _command.FindNext();
                } else {
                    _command.FindPrevious();
                }
            }
        }

        /// <summary>
        /// Up on the first row hands focus back to the command's text box so the user can keep
        /// typing.
        /// </summary>
        void OnListViewKeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Up) {
                if (_findListView.Items.Count > 0 && _findListView.Items[0].Selected)
                {
                    _command.TextBox.Select();
                    _command.TextBox.Focus();
                }
            }
            // Enter confirms the selection the same way a mouse click does, closing only if
            // something listens to SelectedItemChanged.
            if (e.KeyCode == Keys.Enter) {
                if (_selectedItemChanged != null) {
                    _selectedItemChanged(this, EventArgs.Empty);
                    _command.CloseDropDown();
                }
            }

            if (e.KeyCode == Keys.Escape) {
                // Escape uses the overload taking true, unlike the other close paths in this
                // class.
                _command.CloseDropDown(true);
            }
            if (e.KeyCode == Keys.Tab) {
                if (e.Modifiers != Keys.Shift) {
                    _command.FindNext();
                } else {
                    _command.FindPrevious();
                }
            }
        }

        /// <summary>
        /// Returns the Tag of the first selected row. That is the completion object for marker and
        /// signal rows, null for the epoch and time hint rows (which get no Tag), and null when
        /// nothing is selected.
        /// </summary>
        public object SelectedObject {
            get {
                if (_findListView.SelectedItems.Count > 0) {
                    return _findListView.SelectedItems[0].Tag;
                }
                return null;
            }
        }

        /// <summary>
        /// Closes the drop-down when the list loses focus, unless focus went into the command's
        /// text box, so moving between the box and the list keeps it open.
        /// </summary>
        void OnListViewLostFocus(object sender, EventArgs e) {
            if (!_command.TextBox.ContainsFocus) {
                _command.CloseDropDown();
            }
        }

        /// <summary>
        /// True when focus is on this control, the list, or any child such as a tool strip button.
        /// </summary>
        public bool Inside {
            get { return Focused || _findListView.Focused || ContainsFocus; }
        }

        protected override CreateParams CreateParams {
            get { return base.CreateParams; }
        }

        /// <summary>
        /// Both hint rows use image 1 and start grey; AddSearchItems recolours them and reattaches
        /// them to their groups.
        /// </summary>
        void AddDefaultItems() {
            _epochItem = new ListViewItem();
            _epochItem.Text = BraneRix.Viewer.Resources.Strings.ToSearchForEpochs;
            _epochItem.Group = _epochGroup;

            _epochItem.ImageIndex =1;
            _epochItem.ForeColor = SystemColors.GrayText;

            _timeSearchItem = new ListViewItem();
            _timeSearchItem.Text = BraneRix.Viewer.Resources.Strings.ToJumpInTime;
            _timeSearchItem.Group = _timeSearchGroup;
            _timeSearchItem.ImageIndex = 1;
            _timeSearchItem.ForeColor = SystemColors.GrayText;
        }

        /// <summary>
        /// Does nothing on an empty list; otherwise selects the first row and moves focus into the
        /// list.
        /// </summary>
        public void SelectFirstItem() {
            if (_findListView.Items.Count > 0) {
                if (_findListView.Items.Count > 0) {
                    _findListView.Items[0].Selected = true;
                }

                _findListView.Focus();
            }
        }

        /// <summary>
        /// Rebuilds the rows for the model's current search type and completions, then sets the
        /// control's height. Completions must be an object[] and searchTerm non-null, or the cast
        /// and the Length call throw.
        /// </summary>
        public void AddSearchItems(ISearchBoxModel model, string searchTerm) {
            // The clear button is enabled only while the found item is a marker type.
            if (model.FoundItem is IMarkerTypeInfo) {
                _clearSearchItem.Enabled = true;
            } else {
                _clearSearchItem.Enabled = false;
            }

            // Collects each distinct group in use so that each header is counted once.
            List<ListViewGroup> addedGroups = new List<ListViewGroup>();
            bool _allHidden = false;
            
            // _allHidden decides whether the epoch and time hint rows are shown. With an empty
            // term they appear only in All mode; with a non-empty term they appear only when there
            // are no completions, whatever the mode.
            if (model.CurrentSearchType == SearchType.All) {
                _allHidden = true;
            }

            if (searchTerm.Length > 0 ) {
                if (((object[])model.Completions).Length > 0) {
                    _allHidden = false;
                } else {
                    _allHidden = true;
                }
            }

            // BeginUpdate and EndUpdate batch the clear and refill into one repaint.
            _findListView.BeginUpdate();
            _findListView.Items.Clear();

            // Completions are listed only in Markers, Signals and All modes; in Epoch or Time mode
            // the list holds at most the hint rows.
            if (model.CurrentSearchType == SearchType.Markers ||
                model.CurrentSearchType == SearchType.Signals ||
                model.CurrentSearchType == SearchType.All) {
                foreach (Object item in (object[])model.Completions) {
                    ListViewItem listItem = new ListViewItem();
                    // Image 0 is the markers icon; the signal branch below replaces it with image
                    // 2.
                    listItem.ImageIndex = 0;
                    listItem.Text = item.ToString();
                    listItem.Tag = item;

                    if (item is IMarkerTypeInfo) {
                        IMarkerTypeInfo markerInfo = (IMarkerTypeInfo)item;
                        // Once a marker type has been found, only completions of that same Type
                        // are kept; the others are skipped.
                        if (model.FoundItem != null && model.FoundItem is IMarkerTypeInfo ) {
                            if ( (model.FoundItem as IMarkerTypeInfo).Type.CompareTo(markerInfo.Type) != 0) {
                                continue;
                            }
                        }
                        // The row text is the label, two spaces, then the type in parentheses.
                        listItem.Text = markerInfo.Properties.Label + "  (" + markerInfo.Type.ToString() + ")";
                        listItem.Group = _markerTypeGroup;
                    }

                    // An item that is both a marker type and a signal ends up as a signal row,
                    // because this branch runs last. Completions of neither kind get no group.
                    if (item is ISignal) {
                        listItem.ImageIndex = 2;
                        ISignal signal = (ISignal)item;
                        listItem.Text = signal.ToString();
                        listItem.Group = _signalsGroup;
                    }

                    _findListView.Items.Add(listItem);
                }
            }

            // The hint rows are single instances reused across calls, so their group and colour
            // are set again on each call. Black marks the mode in effect, and grey shows them as
            // suggestions in All mode.
            if (_allHidden) {
                _timeSearchItem.Group = _timeSearchGroup;
                _epochItem.Group = _epochGroup;

                if (model.CurrentSearchType == SearchType.Epoch || model.CurrentSearchType == SearchType.All) {
                    if (model.CurrentSearchType == SearchType.Epoch) {
                        _epochItem.ForeColor = Color.Black;
                    } else {
                        _epochItem.ForeColor = SystemColors.GrayText;
                    }
                    _findListView.Items.Add(_epochItem);
                }

                if (model.CurrentSearchType == SearchType.Time  || model.CurrentSearchType == SearchType.All) {
                    if (model.CurrentSearchType == SearchType.Time) {
                        _timeSearchItem.ForeColor = Color.Black;
                    } else {
                        _timeSearchItem.ForeColor = SystemColors.GrayText;
                    }
                    _findListView.Items.Add(_timeSearchItem);
                }
            } else {
                _findListView.Items.Remove(_epochItem);
                _findListView.Items.Remove(_timeSearchItem);
            }
            _findListView.EndUpdate();

            // Rows with no group add a null entry here, and that entry is counted like a header
            // too.
            foreach (ListViewItem item in _findListView.Items) {
                if (!addedGroups.Contains(item.Group)) {
                    addedGroups.Add(item.Group);
                }
            }

            // Example: two marker rows and three signal rows give two groups, so the height is 5 ×
            // 19 + 2 × 40 = 175 pixels plus the tool strip height.
            int addedGroupHeight = 0;
            foreach (ListViewGroup g in addedGroups) {
                addedGroupHeight += GroupHeight;
            }

            // With no rows the height falls back to 140.
            int maxHeight = 140;
            if (_findListView.Items.Count > 0) {
                _findListView.GetItemRect(_findListView.Items.Count - 1, ItemBoundsPortion.ItemOnly);
                maxHeight = (_findListView.Items.Count * ItemHeight) + addedGroupHeight + _findStrip.Height;
            }

            // The height is capped at 200 pixels less than the parent's height; Parent must be set
            // before this runs.
            Height = Math.Min(Parent.Height - 200, maxHeight);
        }

        /// <summary>
        /// Each button handler first moves focus to the list, so focus stays inside the control
        /// while the command acts.
        /// </summary>
        void OnFindFirstClick(object sender, EventArgs e) {
            _findListView.Focus();
            _command.FindFirst();
        }

        void OnFindPreviousClick(object sender, EventArgs e) {
            _findListView.Focus();
            _command.FindPrevious();
        }

        void OnFindNextClick(object sender, EventArgs e) {
            _findListView.Focus();
            _command.FindNext();
        }

        void OnFindLastClick(object sender, EventArgs e) {
            _findListView.Focus();
            _command.FindLast();
        }

        void OnFindClearClick(object sender, EventArgs e) {
            _findListView.Focus();
            _command.Clear();
        }

        /// <summary>
        /// Runs before Click, because tool strip buttons do not take focus themselves.
        /// </summary>
        void OnButtonsMouseDown(object sender, MouseEventArgs e) {
            _findListView.Focus();
        }

        /// <summary>
        /// components owns the image list created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup of the image list and tool strip. The image keys fix index 0 as
        /// markers, 1 as date and time, and 2 as signals, which the ImageIndex values in this class
        /// rely on.
        /// </summary>
        void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManagerEx resources = new System.ComponentModel.ComponentResourceManagerEx(typeof(FindInSheetListView));
            _imageList = new ImageList(components);
            _findStrip = new ToolStrip();
            _findFirstButton = new ToolStripButton();
            _findPreviousButton = new ToolStripButton();
            _findNextButton = new ToolStripButton();
            _findLastButton = new ToolStripButton();
            _clearSearchItem = new ToolStripButton();
            _findStrip.SuspendLayout();
            SuspendLayout();
            // _imageList
            _imageList.ImageStream = (ImageListStreamer)resources.GetObject("_imageList.ImageStream");
            _imageList.TransparentColor = Color.Transparent;
            _imageList.Images.SetKeyName(0, "Markers.png");
            _imageList.Images.SetKeyName(1, "Date and Time.png");
            _imageList.Images.SetKeyName(2, "Signals.png");
            // _findStrip
            resources.ApplyResources(_findStrip, "_findStrip");
            _findStrip.GripStyle = ToolStripGripStyle.Hidden;
            _findStrip.Items.AddRange(new ToolStripItem[] {
                _findFirstButton,
                _findPreviousButton,
                _findNextButton,
                _findLastButton,
                _clearSearchItem});
            _findStrip.Name = "_findStrip";
            // _findFirstButton
            resources.ApplyResources(_findFirstButton, "_findFirstButton");
            _findFirstButton.Name = "_findFirstButton";
            _findFirstButton.MouseDown += OnButtonsMouseDown;
            _findFirstButton.Click += OnFindFirstClick;
            // _findPreviousButton
            resources.ApplyResources(_findPreviousButton, "_findPreviousButton");
            _findPreviousButton.Image = BraneRix.Viewer.Properties.Resources.Search_Previous_2_16_n_p;
            _findPreviousButton.Name = "_findPreviousButton";
            _findPreviousButton.MouseDown += OnButtonsMouseDown;
            _findPreviousButton.Click += OnFindPreviousClick;
            // _findNextButton
            resources.ApplyResources(_findNextButton, "_findNextButton");
            _findNextButton.Image = BraneRix.Viewer.Properties.Resources.Search_Next_2_16_n_p;
            _findNextButton.Name = "_findNextButton";
            _findNextButton.MouseDown += OnButtonsMouseDown;
            _findNextButton.Click += OnFindNextClick;
            // _findLastButton
            resources.ApplyResources(_findLastButton, "_findLastButton");
            _findLastButton.Image = BraneRix.Viewer.Properties.Resources.searchLast;
            _findLastButton.Name = "_findLastButton";
            _findLastButton.MouseDown += OnButtonsMouseDown;
            _findLastButton.Click += OnFindLastClick;
            // _clearSearchItem
            resources.ApplyResources(_clearSearchItem, "_clearSearchItem");
            _clearSearchItem.Name = "_clearSearchItem";
            _clearSearchItem.MouseDown += OnButtonsMouseDown;
            _clearSearchItem.Click += OnFindClearClick;
            // FindInSheetListView
            Controls.Add(_findStrip);
            Name = "FindInSheetListView";
            resources.ApplyResources(this, "$this");
            _findStrip.ResumeLayout(false);
            _findStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Backing delegate for SelectedItemChanged. Besides holding the handlers, whether it is
        /// null decides if a click or Enter closes the drop-down.
        /// </summary>
        EventHandler _selectedItemChanged;

        public event EventHandler SelectedItemChanged {
            add { _selectedItemChanged += value; }
            remove { _selectedItemChanged -= value; }
        }

        ListView _findListView;

        ListViewGroup _epochGroup;
        ListViewGroup _timeSearchGroup;
        ListViewGroup _markerTypeGroup;
        ListViewGroup _signalsGroup;

        ColumnHeader _columnHeader;
        /// <summary>
        /// Created once in AddDefaultItems and re-added on each rebuild rather than recreated.
        /// </summary>
        ListViewItem _epochItem;
        ListViewItem _timeSearchItem;

        /// <summary>
        /// Owns the search text box and carries out the find, clear and close-drop-down requests.
        /// </summary>
        FindInSheetCommand _command;

        System.ComponentModel.IContainer components;
        ImageList _imageList;
        ToolStrip _findStrip;
        ToolStripButton _findPreviousButton;
        ToolStripButton _findNextButton;
        ToolStripButton _clearSearchItem;
        ToolStripButton _findFirstButton;
        ToolStripButton _findLastButton;
    }
}
