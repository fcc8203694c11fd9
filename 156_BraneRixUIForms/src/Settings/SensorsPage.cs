/*
 * A settings page that edits a working copy of the device manager's sensor list and writes it back
 * only when the page is applied. The constructor fills _sensors with clones of the live sensors.
 * The list view is rebuilt from that copy on load and whenever the search timer fires. The add,
 * edit, remove and "new based on" actions change both _sensors and the matching list items, and
 * each item's Tag holds the sensor object it shows. OnApply clears the device manager's
 * collection, refills it from _sensors and saves it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.Devices;
using BraneRix.UI.Forms.Properties;

namespace BraneRix.UI.Forms.Settings
{
	public class SensorsPage : SettingsPage
	{
        private System.ComponentModel.IContainer components;

        private SearchBox searchBox1;

        private ListView _sensorsList;

        private ColumnHeader columnHeader1;

        private ColumnHeader columnHeader2;

        private FlowLayoutPanel flowLayoutPanel1;

        private LinkLabel _removeButton;

        private LinkLabel _editButton;

        private LinkLabel _addButton;

        private ColumnHeader columnHeader3;

        private ColumnHeader columnHeader4;

        private ColumnHeader columnHeader5;

        private ColumnHeader columnHeader6;

        private ColumnHeader columnHeader7;

        private System.Windows.Forms.Timer _searchTimer;

        private LinkLabel _newBasedOnButton;

        private readonly IApplication _application;

        /// <summary>
        /// Holds the constructor's clones plus any sensors created through the dialogs, and is the
        /// only source OnApply copies from.
        /// </summary>
        private readonly List<ISensor> _sensors = new List<ISensor>();

		public SensorsPage(IApplication application)
		{
            InitializeComponent();
            _application = application;
            foreach (ISensor sensor in _application.DeviceManager.Sensors.Items)
            {
                _sensors.Add(sensor.Clone());
            }
		}

		public override string Heading => Strings.RecordingSensors;

		public override Image Image => Properties.Resources.T3Image;

		private void SensorsDialog_Load(object sender, EventArgs e)
		{
			PopulateSensors();
			UpdateButtons();
		}

		private void PopulateSensors()
		{
            // With no application the list is left as the designer created it.
            if (_application != null)
            {
                _sensorsList.BeginUpdate();
                _sensorsList.Items.Clear();
                foreach (ISensor sensor in _sensors)
                {
                    AddSensorToListView(sensor);
                }
                _sensorsList.EndUpdate();
            }
		}

		private void AddSensorToListView(ISensor sensor)
        {
            // The filter is a case-insensitive substring match on name, label, main type, subtype
            // and category, and an empty box shows every sensor. For example, "temp" matches a
            // sensor whose category is "Temperature". A sensor that doesn't match still stays in
            // _sensors but gets no list item.
            string text = searchBox1.Text.ToLower();
            if (string.IsNullOrEmpty(text) || sensor.Name.ToLower().Contains(text) || sensor.Label.ToLower().Contains(text) || sensor.MainType.ToLower().Contains(text) || sensor.SubType.ToLower().Contains(text) || sensor.Category.ToLower().Contains(text))
            {
                // The sub-item order must match the column order set in InitializeComponent and
                // the indexes 1 to 6 that _editButton_Click rewrites.
                ListViewItem listViewItem = _sensorsList.Items.Add(sensor.Name);
                listViewItem.SubItems.Add(sensor.Label);
                listViewItem.SubItems.Add(sensor.SubType);
                listViewItem.SubItems.Add(sensor.Unit);
                listViewItem.SubItems.Add($"{sensor.DefaultSamplingRate} {Strings.Hz}");
                listViewItem.SubItems.Add(sensor.IsBipolar ? Strings.Yes : Strings.No);
                listViewItem.SubItems.Add(sensor.Description);
                listViewItem.Group = FindOrCreateGroupFromSensor(sensor);
                listViewItem.Tag = sensor;
            }
		}

		private ListViewGroup FindOrCreateGroupFromSensor(ISensor sensor)
		{
			// Groups are keyed by category text. The key indexer returns null when no such group
			// exists, so a group named after the category is added on first use.
			ListViewGroup listViewGroup = _sensorsList.Groups[sensor.Category];
			return listViewGroup ?? _sensorsList.Groups.Add(sensor.Category, sensor.Category);
		}

		private void _addButton_Click(object sender, EventArgs e)
		{
			// The dialog gets an array snapshot of _sensors, and its sensor is kept only when the
			// user confirms with OK.
			using (AddEditSensorDialog addEditSensorDialog = new AddEditSensorDialog(_application, GetSensorList()))
			{
				if (addEditSensorDialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				_sensors.Add(addEditSensorDialog.Sensor);
				AddSensorToListView(addEditSensorDialog.Sensor);
			}
		}

		private ISensor[] GetSensorList()
		{
			return _sensors.ToArray();
		}

		private void _editButton_Click(object sender, EventArgs e)
		{
			if (_sensorsList.SelectedItems.Count <= 0)
			{
				return;
			}
			ListViewItem listViewItem = _sensorsList.SelectedItems[0];
			ISensor sensor = listViewItem.Tag as ISensor;
			// Global sensors are never edited. This is checked here as well as in UpdateButtons
			// because a double-click calls this handler directly.
			if (sensor == null || sensor.IsGlobal)
			{
				return;
			}
			// The dialog works on a clone, so cancelling leaves the listed sensor unchanged. On OK
			// the old object is swapped out of _sensors and the existing item is rewritten in
			// place.
			using (AddEditSensorDialog addEditSensorDialog = new AddEditSensorDialog(_application, null, sensor.Clone()))
			{
				if (addEditSensorDialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				_sensors.Remove(sensor);
				_sensors.Add(addEditSensorDialog.Sensor);
				sensor = addEditSensorDialog.Sensor;
				listViewItem.Group = FindOrCreateGroupFromSensor(sensor);
				listViewItem.Tag = sensor;
				listViewItem.Text = sensor.Name;
				listViewItem.SubItems[1].Text = sensor.Label;
				listViewItem.SubItems[2].Text = sensor.SubType;
				listViewItem.SubItems[3].Text = sensor.Unit;
				listViewItem.SubItems[4].Text = $"{sensor.DefaultSamplingRate} {Strings.Hz}";
				listViewItem.SubItems[5].Text = (sensor.IsBipolar ? Strings.Yes : Strings.No);
				listViewItem.SubItems[6].Text = sensor.Description;
			}
		}

		private void _removeButton_Click(object sender, EventArgs e)
		{
			if (_sensorsList.SelectedItems.Count > 0)
			{
				ListViewItem listViewItem = _sensorsList.SelectedItems[0];
				// The matching entry is found through the item's Tag. This handler does not check
				// IsGlobal and relies on UpdateButtons having disabled the link.
				_sensors.Remove(listViewItem.Tag as ISensor);
				listViewItem.Remove();
			}
		}

		public override async System.Threading.Tasks.Task OnApply()
		{
			if (_application != null)
			{
				// The whole collection is replaced: clear it, add each working sensor in list
				// order, then persist to both local and global data.
				_application.DeviceManager.Sensors.Clear();
				foreach (ISensor sensor in _sensors)
				{
                    _application.DeviceManager.Sensors.Add(sensor);
				}
				_application.DeviceManager.Sensors.Save(_application.LocalData, _application.GlobalData);
			}
		}

		private void _sensorsList_DoubleClick(object sender, EventArgs e)
		{
			_editButton_Click(sender, e);
		}

		private void searchBox1_TextChanged(object sender, EventArgs e)
		{
			// Restarting the 500 ms timer on every keystroke means the list is rebuilt only after
			// typing pauses. The tick handler stops the timer, so it fires once per pause.
			_searchTimer.Stop();
			_searchTimer.Start();
		}

		private void _sensorsList_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			// Edit and remove need a selected non-global sensor, while "new based on" only needs a
			// sensor in the Tag, so it also works for global ones.
			bool enabled = _sensorsList.SelectedItems.Count > 0;
			if (enabled)
			{
				ISensor sensor = _sensorsList.SelectedItems[0].Tag as ISensor;
				bool isGlobal = false;
				if (sensor != null)
				{
					isGlobal = sensor.IsGlobal;
				}
				_editButton.Enabled = !isGlobal;
				_removeButton.Enabled = !isGlobal;
				_newBasedOnButton.Enabled = (sensor != null);
			}
			else
			{
				_editButton.Enabled = false;
				_removeButton.Enabled = false;
				_newBasedOnButton.Enabled = false;
			}
		}

		private void _searchTimer_Tick(object sender, EventArgs e)
		{
			_searchTimer.Stop();
			PopulateSensors();
		}

		private void _newBasedOnButton_Click(object sender, EventArgs e)
		{
			// The code reads SelectedItems[0] without a count check, so it relies on UpdateButtons
			// enabling this link only when an item is selected. The clone has its name and label
			// blanked so the user must give new ones.
			ISensor sensor = _sensorsList.SelectedItems[0].Tag as ISensor;
			if (sensor != null)
			{
				sensor = sensor.Clone();
				sensor.IsGlobal = false;
				sensor.Label = string.Empty;
				sensor.Name = string.Empty;
				if (!sensor.IsGlobal)
				{
					using (AddEditSensorDialog addEditSensorDialog = new AddEditSensorDialog(_application, GetSensorList(), sensor))
					{
						if (addEditSensorDialog.ShowDialog(this) != DialogResult.OK)
						{
							return;
						}
						_sensors.Add(sensor);
						AddSensorToListView(addEditSensorDialog.Sensor);
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The components container owns the search timer, so disposing it releases the timer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-generated layout that sets the seven columns, the four link actions in the flow
		/// panel, the search box and the 500 ms search timer.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorsPage));
            this._sensorsList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._removeButton = new System.Windows.Forms.LinkLabel();
            this._editButton = new System.Windows.Forms.LinkLabel();
            this._newBasedOnButton = new System.Windows.Forms.LinkLabel();
            this._addButton = new System.Windows.Forms.LinkLabel();
            this.searchBox1 = new SearchBox();
            this._searchTimer = new System.Windows.Forms.Timer(this.components);
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _sensorsList
            // 
            resources.ApplyResources(this._sensorsList, "_sensorsList");
            this._sensorsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader7,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader6,
            this.columnHeader5});
            this._sensorsList.FullRowSelect = true;
            this._sensorsList.HideSelection = false;
            this._sensorsList.MultiSelect = false;
            this._sensorsList.Name = "_sensorsList";
            this._sensorsList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._sensorsList.UseCompatibleStateImageBehavior = false;
            this._sensorsList.View = System.Windows.Forms.View.Details;
            this._sensorsList.SelectedIndexChanged += new System.EventHandler(this._sensorsList_SelectedIndexChanged);
            this._sensorsList.DoubleClick += new System.EventHandler(this._sensorsList_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._removeButton);
            this.flowLayoutPanel1.Controls.Add(this._editButton);
            this.flowLayoutPanel1.Controls.Add(this._newBasedOnButton);
            this.flowLayoutPanel1.Controls.Add(this._addButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _removeButton
            // 
            resources.ApplyResources(this._removeButton, "_removeButton");
            this._removeButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._removeButton.LinkColor = System.Drawing.Color.RoyalBlue;
            this._removeButton.Name = "_removeButton";
            this._removeButton.TabStop = true;
            this._removeButton.Click += new System.EventHandler(this._removeButton_Click);
            // 
            // _editButton
            // 
            resources.ApplyResources(this._editButton, "_editButton");
            this._editButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._editButton.LinkColor = System.Drawing.Color.RoyalBlue;
            this._editButton.Name = "_editButton";
            this._editButton.TabStop = true;
            this._editButton.Click += new System.EventHandler(this._editButton_Click);
            // 
            // _newBasedOnButton
            // 
            resources.ApplyResources(this._newBasedOnButton, "_newBasedOnButton");
            this._newBasedOnButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._newBasedOnButton.LinkColor = System.Drawing.Color.RoyalBlue;
            this._newBasedOnButton.Name = "_newBasedOnButton";
            this._newBasedOnButton.TabStop = true;
            this._newBasedOnButton.Click += new System.EventHandler(this._newBasedOnButton_Click);
            // 
            // _addButton
            // 
            resources.ApplyResources(this._addButton, "_addButton");
            this._addButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._addButton.LinkColor = System.Drawing.Color.RoyalBlue;
            this._addButton.Name = "_addButton";
            this._addButton.TabStop = true;
            this._addButton.Click += new System.EventHandler(this._addButton_Click);
            // 
            // searchBox1
            // 
            this.searchBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.searchBox1, "searchBox1");
            this.searchBox1.Name = "searchBox1";
            this.searchBox1.SearchActive = false;
            this.searchBox1.SearchTerm = "";
            this.searchBox1.TextChanged += new System.EventHandler(this.searchBox1_TextChanged);
            // 
            // _searchTimer
            // 
            this._searchTimer.Interval = 500;
            this._searchTimer.Tick += new System.EventHandler(this._searchTimer_Tick);
            // 
            // SensorsPage
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._sensorsList);
            this.Controls.Add(this.searchBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "SensorsPage";
            this.Load += new System.EventHandler(this.SensorsDialog_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
	}
}
