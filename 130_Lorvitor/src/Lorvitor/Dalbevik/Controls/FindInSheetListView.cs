/*
 * A drop-down panel for the find-in-sheet command. It holds a grouped list of search completions
 * (markers under the marker-type group, signals under the signals group), greyed epoch and time
 * hint rows, and a toolstrip whose first, previous, next, last and clear buttons call into the
 * FindInSheetCommand. Tab and Shift+Tab in the command's text box or in the list step through
 * results. Enter or a click raises SelectedItemChanged and closes the drop-down, and Escape closes
 * it. AddSearchItems rebuilds the list from an ISearchBoxModel and resizes the panel, and
 * SelectedObject returns the Tag of the chosen row.
 */
namespace Lorvitor.Dalbevik.Controls {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Lorvitor.ComponentModel;
	using Lorvitor.ComponentModel.UI;
	using Lorvitor.Dalbevik.Commands;
	using Lorvitor.Dalbevik.Resources;

	public class FindInSheetListView : Control
	{
		/// <summary>
		/// A list view that is double buffered to cut repaint flicker, and that takes focus as soon
		/// as the pointer enters it, so keys and the wheel reach it without a click.
		/// </summary>
		public class ListViewX : ListView
		{
			public ListViewX()
			{
				DoubleBuffered = true;
			}

			protected override void OnMouseEnter(EventArgs e)
			{
				Focus();
			}
		}

		private ListViewX _findListView;
		private ListViewGroup _epochGroup;
		private ListViewGroup _timeSearchGroup;
		private ListViewGroup _markerTypeGroup;
		private ListViewGroup _signalsGroup;
		private ColumnHeader _columnHeader;
		/// <summary>
		/// The two hint rows are built once in AddDefaultItems and then added or left out on each
		/// AddSearchItems call, not recreated.
		/// </summary>
		private ListViewItem _epochItem;
		private ListViewItem _timeSearchItem;
		private FindInSheetCommand _command;
		private System.ComponentModel.IContainer components;
		private ImageList _imageList;
		private ToolStrip _findStrip;
		private ToolStripButton _findPreviousButton;
		private ToolStripButton _findNextButton;
		private ToolStripButton _clearSearchItem;
		private ToolStripButton _findFirstButton;
		private ToolStripButton _findLastButton;

		public event EventHandler SelectedItemChanged;

		public FindInSheetListView(FindInSheetCommand command)
		{
			_command = command;

			// InitializeComponent must run first because it creates _imageList and _findStrip,
			// which the rest of the constructor uses.
			InitializeComponent();
			
			// The panel itself is not selectable, so focus lands on the inner list view.
			SetStyle(ControlStyles.Selectable, false);

			BackColor = Color.White;

			_epochGroup = new ListViewGroup();
			_epochGroup.Name = "Epoch";
			_epochGroup.Header = Strings.Epoch;

			_timeSearchGroup = new ListViewGroup();
			_timeSearchGroup.Header = Strings.TimeSearch;
			_timeSearchGroup.Name = "Time";

			_markerTypeGroup = new ListViewGroup();
			_markerTypeGroup.Header = Strings.MarkerType;
			_markerTypeGroup.Name = "Marker";

			_signalsGroup = new ListViewGroup();
			_signalsGroup.Header = Lorvitor.CommonStrings.Strings.Signals;
			_signalsGroup.Name = "Signals";

			_findListView = new ListViewX();
			_findListView.BorderStyle = BorderStyle.None;
			_findListView.Scrollable = false;
			_findListView.FullRowSelect = true;
			_findListView.HotTracking = true;
			_findListView.MultiSelect = false;
			
			// Image indices follow the key names set in InitializeComponent: 0 is markers, 1 is
			// date and time, 2 is signals.
			_findListView.SmallImageList = _imageList;
			_findListView.View = View.Details;

			_findListView.Groups.Add(_epochGroup);
			_findListView.Groups.Add(_timeSearchGroup);
			_findListView.Groups.Add(_markerTypeGroup);
			_findListView.Groups.Add(_signalsGroup);

			_columnHeader = new ColumnHeader();
			_columnHeader.Width = 225;

			_findListView.HideSelection = false;
			_findListView.HeaderStyle = ColumnHeaderStyle.None;
			_findListView.Columns.Add(_columnHeader);
			_findListView.ShowGroups = true;
			_findListView.Font = new Font("Tahoma", 8.0f, FontStyle.Regular);
			_findListView.Dock = DockStyle.Fill;
			_findListView.BackColor = Color.White;

			// Setting Parent adds the list to Controls. BringToFront puts it first in z-order, so
			// it is laid out after the other children and Dock.Fill takes only the space they
			// leave.
			_findListView.Parent = this;
			_findListView.BringToFront();

			AddDefaultItems();

			_findListView.MouseDown += OnFindListViewMouseDown;
			_findListView.Leave += OnListViewLostFocus;
			_findListView.KeyDown += OnListViewKeyDown;

			// Hooking the command's text box lets Tab typed there step through results without
			// moving focus into the list.
			_command.TextBox.KeyDown += OnTextBoxKeyDown;
			// A press on empty toolstrip space sends focus back to the list.
			this._findStrip.MouseDown += this._findStrip_MouseDown;

			_findListView.Scrollable = true;
		}

		private void _findStrip_MouseDown(object sender, MouseEventArgs e)
		{
			_findListView.Focus();
		}

		public bool FindNextButtonEnabled
		{
			get
			{
				return _findNextButton.Enabled;
			}

			// The setter enables or disables Next and Last together; the getter reports only Next.
			set
			{
				_findNextButton.Enabled = value;
				_findLastButton.Enabled = value;
			}
		}

		public bool FindPreviousButtonEnabled
		{
			get
			{
				return _findPreviousButton.Enabled;
			}

			// The setter switches Previous and First together; the getter reports only Previous.
			set
			{
				_findPreviousButton.Enabled = value;
				_findFirstButton.Enabled = value;
			}
		}

		public bool ClearSearchButtonEnabled
		{
			get
			{
				return _clearSearchItem.Enabled;
			}

			set
			{
				_clearSearchItem.Enabled = value;
			}
		}

		private void OnFindListViewMouseDown(object sender, MouseEventArgs e)
		{
			// Selects the row under the pointer, if any. The event still fires when the click hit
			// no row.
			ListViewHitTestInfo hit = _findListView.HitTest(new Point(e.X, e.Y));
			if (hit.Item != null)
			{
				hit.Item.Selected = true;
			}

			// With no subscribers nothing is raised and the drop-down stays open. A click closes
			// with true, while Enter closes with false.
			if (SelectedItemChanged != null)
			{
				SelectedItemChanged(this, EventArgs.Empty);
				_command.CloseDropDown(true);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.KeyCode == Keys.Tab)
			{
				// The test is for exactly Shift, so Ctrl+Tab or Ctrl+Shift+Tab counts as "not
				// Shift" and goes to FindNext.
				if ((e.Modifiers != Keys.Shift))
				{
					_command.FindNext();
				}
				else
				{
					_command.FindPrevious();
				}
			}
		}

		private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Tab)
			{
				if ((e.Modifiers != Keys.Shift))
				{
					_command.FindNext();
				}
				else
				{
					_command.FindPrevious();
				}
			}
		}
		
		private void OnListViewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Up)
			{
				// Single selection is on, so a selected first row means the cursor is at the top.
				// Pressing Up there returns focus to the search text box.
				if (_findListView.Items.Count > 0 && _findListView.Items[0].Selected)
				{
					_command.TextBox.Select();
					_command.TextBox.Focus();
				}
			}

			if (e.KeyCode == Keys.Return)
			{
				if (SelectedItemChanged != null)
				{
					SelectedItemChanged(this, EventArgs.Empty);
					_command.CloseDropDown(false);
				}
			}

			if (e.KeyCode == Keys.Escape)
			{
				_command.CloseDropDown(true);
			}

			if (e.KeyCode == Keys.Tab)
			{
				if ((e.Modifiers != Keys.Shift))
				{
					_command.FindNext();
				}
				else
				{
					_command.FindPrevious();
				}
			}
		}

		/// <summary>
		/// Returns the Tag of the selected row, or null when nothing is selected. It is also null
		/// for the epoch and time hint rows, whose Tag is never set.
		/// </summary>
		public object SelectedObject
		{
			get {
				if (_findListView.SelectedItems.Count > 0)
				{
					return _findListView.SelectedItems[0].Tag;
				}

				return null;
			}
		}

		private void OnListViewLostFocus(object sender, EventArgs e)
		{
			// Losing focus closes the drop-down unless focus went into the command's text box, so
			// typing there keeps the results open.
			if (!_command.TextBox.ContainsFocus)
			{
				_command.CloseDropDown(false);
			}
		}

		public bool Inside
		{
			get
			{
				// Counts as inside when focus is anywhere in this control, or when the pointer is
				// over its client area; MousePosition is in screen coordinates, hence
				// PointToClient.
				if (Focused || _findListView.Focused || ContainsFocus)
				{
					return true;
				}

				return ClientRectangle.Contains(PointToClient(MousePosition));
			}
		}

		protected override CreateParams CreateParams
		{
			get
			{
				return base.CreateParams;
			}
		}

		private void AddDefaultItems()
		{
			// Hint rows use image 1 and grey text; AddSearchItems turns the active one black.
			_epochItem = new ListViewItem();
			_epochItem.Text = Strings.ToSearchForEpochs;
			_epochItem.Group = _epochGroup;
			_epochItem.ImageIndex = 1;
			_epochItem.ForeColor = SystemColors.GrayText;

			_timeSearchItem = new ListViewItem();
			_timeSearchItem.Text = Strings.ToJumpInTime;
			_timeSearchItem.Group = _timeSearchGroup;
			_timeSearchItem.ImageIndex = 1;
			_timeSearchItem.ForeColor = SystemColors.GrayText;
		}

		public void SelectFirstItem()
		{
			// Does nothing on an empty list; otherwise selects row 0 and focuses the list so arrow
			// keys continue from there.
			if (_findListView.Items.Count > 0)
			{
				if (_findListView.Items.Count > 0)
				{
					_findListView.Items[0].Selected = true;
				}

				_findListView.Focus();
			}
		}

		public void AddSearchItems(ISearchBoxModel model, string searchTerm)
		{
			// The Clear button is enabled only when the model's found item is an event type, and
			// that event type then filters the marker rows.
			IEventType targetEvent = model.FoundItem as IEventType;
			if (targetEvent == null)
			{
				_clearSearchItem.Enabled = false;
			}
			else
			{
				_clearSearchItem.Enabled = true;
			}

			// these are the groups found
			List<ListViewGroup> validGroups = new List<ListViewGroup>();

			// A non-empty search term overrides the NotSet result: NotSet with "abc" and 3
			// completions gives false, while any term with 0 completions gives true.
			bool addDefaults = false;
			// if nothing typed show the dates and time
			if (model.CurrentSearchType == SearchType.NotSet)
			{
				addDefaults = true;
			}

			if (searchTerm.Length > 0)
			{
				if (model.Completions.Length == 0)
				{
					// if nothing found do the same
					addDefaults = true;
				}
				else
				{
					addDefaults = false;
				}
			}

			// Batching the clear and refill into one update gives a single repaint.
			this._findListView.BeginUpdate();
			_findListView.Items.Clear();
			// Completions are listed only for All, Marker and NotSet; Epoch and Time searches show
			// only their hint row.
			if (model.CurrentSearchType == SearchType.All ||
				model.CurrentSearchType == SearchType.Marker ||
				model.CurrentSearchType == SearchType.NotSet)
			{
				foreach (object obj in model.Completions)
				{
					ListViewItem item = new ListViewItem();
					// Objects that are neither event types nor signals keep image 0, their
					// ToString text and no group.
					item.ImageIndex = 0;
					item.Text = obj.ToString();
					item.Tag = obj;

					if (obj is IEventType)
					{
						IEventType eventType = (IEventType)obj;
						
						// if there's a target filter the markers by type
						if (targetEvent != null)
						{
							// Markers whose type differs from the found item's type are skipped.
							if (targetEvent.Type.IsTheSameTypeAs(eventType.Type) == false)
							{
								continue;
							}
						}

						// For example, label "A" with type text "B" shows as "A  (B)", with two
						// spaces before the bracket.
						item.Text = eventType.Properties.Label + "  (" + eventType.Type.ToString() + ")";
						item.Group = _markerTypeGroup;
					}

					// This check comes second, so an object that is both an event type and a
					// signal ends up as a signal row with image 2.
					if (obj is ISignal)
					{
						item.ImageIndex = 2;
						ISignal signal = (ISignal)obj;
						item.Text = signal.ToString();
						item.Group = _signalsGroup;
					}

					_findListView.Items.Add(item);
				}
			}

			if (addDefaults)
			{
				_timeSearchItem.Group = _timeSearchGroup;
				_epochItem.Group = _epochGroup;

				// The epoch row appears for Epoch or NotSet and the time row for Time or NotSet; a
				// row is black when its type is the active search, grey otherwise.
				if (model.CurrentSearchType == SearchType.Epoch ||
					model.CurrentSearchType == SearchType.NotSet)
				{
					if (model.CurrentSearchType == SearchType.Epoch)
					{
						_epochItem.ForeColor = System.Drawing.Color.Black;
					}
					else
					{
						_epochItem.ForeColor = System.Drawing.SystemColors.GrayText;
					}

					_findListView.Items.Add(_epochItem);
				}

				if (model.CurrentSearchType == SearchType.Time ||
					model.CurrentSearchType == SearchType.NotSet)
				{
					if (model.CurrentSearchType == SearchType.Time)
					{
						_timeSearchItem.ForeColor = System.Drawing.Color.Black;
					}
					else
					{
						_timeSearchItem.ForeColor = System.Drawing.SystemColors.GrayText;
					}

					_findListView.Items.Add(_timeSearchItem);
				}
			}
			else
			{
				_findListView.Items.Remove(_epochItem);
				_findListView.Items.Remove(_timeSearchItem);
			}
			
			_findListView.EndUpdate();

			// Collects the distinct groups of the shown rows, used to size the panel.
			foreach (ListViewItem listViewItem in _findListView.Items)
			{
				if (!validGroups.Contains(listViewItem.Group))
					validGroups.Add(listViewItem.Group);
			}

			int space = 0;
			foreach (ListViewGroup group in validGroups)
				space += (40);

			int height = 140;
			if (_findListView.Items.Count > 0)
			{
				Rectangle lastItemRect = _findListView.GetItemRect(_findListView.Items.Count - 1,
					ItemBoundsPortion.ItemOnly);
				// Height is 19 per row plus 40 per group plus the strip. For example, 3 markers
				// and 1 signal in 2 groups give 76 + 80 + strip height. With no rows it stays 140.
				height = ((_findListView.Items.Count * 19) + space + _findStrip.Height);
			}

			// The height is capped at the parent's height minus 200.
			Height = Math.Min(Parent.Height - 200, height);
		}

		private void OnFindFirstClick(object sender, EventArgs e)
		{
			// Each button handler focuses the list before running the command, so focus stays in
			// the drop-down.
			_findListView.Focus();
			_command.FindFirst();
		}

		private void OnFindPreviousClick(object sender, EventArgs e)
		{
			_findListView.Focus();
			_command.FindPrevious();
		}

		private void OnFindNextClick(object sender, EventArgs e)
		{
			_findListView.Focus();
			_command.FindNext();
		}

		private void OnFindLastClick(object sender, EventArgs e)
		{
			_findListView.Focus();
			_command.FindLast();
		}

		private void OnFindClearClick(object sender, EventArgs e)
		{
			_findListView.Focus();
			_command.Clear();
		}
		private void OnButtonsMouseDown(object sender, MouseEventArgs e)
		{
			_findListView.Focus();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns _imageList, which was created with it, so disposing the container
			// releases the images; base.Dispose handles the child controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Lorvitor.ComponentModel.ComponentResourceManagerEx resources = new Lorvitor.ComponentModel.ComponentResourceManagerEx(typeof(FindInSheetListView));
			this._imageList = new System.Windows.Forms.ImageList(this.components);
			this._findStrip = new System.Windows.Forms.ToolStrip();
			this._findFirstButton = new System.Windows.Forms.ToolStripButton();
			this._findPreviousButton = new System.Windows.Forms.ToolStripButton();
			this._findNextButton = new System.Windows.Forms.ToolStripButton();
			this._findLastButton = new System.Windows.Forms.ToolStripButton();
			this._clearSearchItem = new System.Windows.Forms.ToolStripButton();
			this._findStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _imageList
			// 
			this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
			this._imageList.TransparentColor = System.Drawing.Color.Transparent;
			this._imageList.Images.SetKeyName(0, "Markers.png");
			this._imageList.Images.SetKeyName(1, "Date and Time.png");
			this._imageList.Images.SetKeyName(2, "Signals.png");
			// 
			// _findStrip
			// 
			resources.ApplyResources(this._findStrip, "_findStrip");
			this._findStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._findStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._findFirstButton,
            this._findPreviousButton,
            this._findNextButton,
            this._findLastButton,
            this._clearSearchItem});
			this._findStrip.Name = "_findStrip";
			// 
			// _findFirstButton
			// 
			resources.ApplyResources(this._findFirstButton, "_findFirstButton");
			this._findFirstButton.Name = "_findFirstButton";
			this._findFirstButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonsMouseDown);
			this._findFirstButton.Click += new System.EventHandler(this.OnFindFirstClick);
			// 
			// _findPreviousButton
			// 
			resources.ApplyResources(this._findPreviousButton, "_findPreviousButton");
			this._findPreviousButton.Image = global::Lorvitor.CommonImages.Images.Search_Previous_2;
			this._findPreviousButton.Name = "_findPreviousButton";
			this._findPreviousButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonsMouseDown);
			this._findPreviousButton.Click += new System.EventHandler(this.OnFindPreviousClick);
			// 
			// _findNextButton
			// 
			resources.ApplyResources(this._findNextButton, "_findNextButton");
			this._findNextButton.Image = global::Lorvitor.CommonImages.Images.Search_Next_2;
			this._findNextButton.Name = "_findNextButton";
			this._findNextButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonsMouseDown);
			this._findNextButton.Click += new System.EventHandler(this.OnFindNextClick);
			// 
			// _findLastButton
			// 
			resources.ApplyResources(this._findLastButton, "_findLastButton");
			this._findLastButton.Image = global::Lorvitor.CommonImages.Images.Search_Last;
			this._findLastButton.Name = "_findLastButton";
			this._findLastButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonsMouseDown);
			this._findLastButton.Click += new System.EventHandler(this.OnFindLastClick);
			// 
			// _clearSearchItem
			// 
			resources.ApplyResources(this._clearSearchItem, "_clearSearchItem");
			this._clearSearchItem.Name = "_clearSearchItem";
			this._clearSearchItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonsMouseDown);
			this._clearSearchItem.Click += new System.EventHandler(this.OnFindClearClick);
			// 
			// FindInSheetListView
			// 
			this.Controls.Add(this._findStrip);
			this.Name = "FindInSheetListView";
			resources.ApplyResources(this, "$this");
			this._findStrip.ResumeLayout(false);
			this._findStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
