/*
 * Links twelve check box and link label pairs to recording channels named ADC2 to ADC13 in the
 * context's recording template. On Load it registers the pairs, builds the sensor menu from the
 * device manager's sensors, and then sets the controls from the template; OnSetActive repeats that
 * last step. Checking a box adds that pair's channel to the template and unchecking removes it.
 * Clicking a link remembers which channel was clicked and opens the sensor menu, and the item
 * picked there replaces that channel's template.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW;

using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.C1
{
	public partial class LorvitorC1ADCHeadBoxPage : WizardPage
	{
		private readonly DeviceUIContext _context;
		/// <summary>
		/// Set while UpdateTemplate writes Checked from the template, so OnCheckedChanged does not
		/// remove and re-add channels during the sync.
		/// </summary>
		private bool _initializing;

		#region sub-device management

		/// <summary>
		/// Channel keeps the last chosen template even while the box is unchecked, so checking the
		/// box again restores that choice.
		/// </summary>
		private class ChannelControls
		{
			public ChannelControls(string channelName, int channelNumber, LinkLabel linkLabel, CheckBox checkBox)
			{
				ChannelNumber = channelNumber;
				ChannelName = channelName;
				LinkLabel = linkLabel;
				CheckBox = checkBox;
			}

			public int ChannelNumber
			{
				get; set;
			}

			public string ChannelName
			{
				get;
				private set;
			}

			public LinkLabel LinkLabel
			{
				get;
				private set;
			}

			public CheckBox CheckBox
			{
				get;
				private set;
			}

			public ChannelTemplate Channel
			{
				get; set;
			}
		}

		/// <summary>
		/// Filled only by InitializeAllChannels on Load, which must run only once, because
		/// Dictionary.Add throws on a duplicate name.
		/// </summary>
		private readonly Dictionary<string, ChannelControls> _channelControls = new Dictionary<string, ChannelControls>();
	
		#endregion
		
		/// <summary>
		/// Set by OnSelectChannel before the menu opens and read by both menu handlers; while no
		/// link has been clicked, the empty name is not a key, so UpdateSelectedChannelSensor
		/// returns at once.
		/// </summary>
		private string _selectedChannelName = string.Empty;
		private int _selectedChannelNumber = -1;

		public LorvitorC1ADCHeadBoxPage(DeviceUIContext context)
		{
			InitializeComponent();
			
			_context = context;
		
			Title = Strings.LorvitorC1;
			Description = Strings.SelectChannels;
			_defaultItem.Name = "general";
			_defaultItem.Click += _defaultItem_Click;
		}

		public override string Text
		{
			get
			{
				return Strings.LorvitorC1;
			}
		}

		public override bool IsValid
		{
			get
			{
				// Counts the registered pairs, not the checked boxes, so the page is invalid only
				// before Load has run.
				if (_channelControls.Count == 0)
				{
					return false;
				}

				return true;
			}
		}

		public override void OnSetActive()
		{
			UpdateTemplate();
		}

		private void UpdateTemplate()
		{
			if (_context == null)
			{
				return;
			}

			_initializing = true;
            
			foreach (var item in _channelControls)
			{
				var channel = _context.RecordingTemplate.Channels.FindByName(item.Key);
				if (channel != null)
				{
					item.Value.Channel = channel;
					item.Value.LinkLabel.Text = channel.Label;
				}
				// A channel missing from the template is unchecked but keeps its earlier Channel
				// and link text.
				item.Value.CheckBox.Checked = (channel != null);
			}

			// Reads false when the template has no such property.
			_diffrentialPressureCheckBox.Checked = _context.RecordingTemplate.Properties.GetBool("DiffrentialPressure", false);

			_initializing = false;
		}
		
		private void LorvitorT1HeadBoxPage_Load(object sender, EventArgs e)
		{
			// Pairs must be registered before UpdateTemplate loops over them.
			InitializeAllChannels();

			CreateContextMenuForSensors(_bipolarSensorMenu, _context.DeviceManager.Sensors.Items);

			UpdateTemplate();
		}

		private void CreateContextMenuForSensors(ContextMenuStrip menu, IEnumerable<ISensor> sensors)
		{
			if (_context == null)
			{
				return;
			}

			menu.Items.Clear();

			foreach (var sensor in sensors)
			{
				var category = FindOrCreateCategoryEntry(menu, sensor.Category);

				category.DropDownItemClicked += OnDropDownItemClicked;

				// Only auxiliary sensors get menu items; categories left empty are hidden below
				// but stay in the menu.
				if (sensor.IsAuxilary)
				{
					category.DropDownItems.Add(sensor.Label).Tag = sensor;
				}
			}

			foreach (var item in menu.Items.OfType<ToolStripMenuItem>().Where(item => item.DropDownItems.Count == 0))
			{
				item.Visible = false;
			}

			// add the "General" option to use a general channel.
			menu.Items.Add(_seperatorItem);
			menu.Items.Add(_defaultItem);
		}

		private ToolStripMenuItem FindOrCreateCategoryEntry(ContextMenuStrip menu, string category)
		{
			// The cast in this foreach would fail on the separator; it is safe only because Clear
			// has run and the separator is added after the loop.
			foreach (ToolStripMenuItem item in menu.Items)
			{
				if (item.Text == category)
				{
					return item;
				}
			}

			var entry = new ToolStripMenuItem(category);

			menu.Items.Add(entry);

			return entry;
		}

		private void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			var sensor = e.ClickedItem.Tag as ISensor;
			if (sensor != null)
			{
				// For example, choosing a sensor after clicking the link for ADC5 builds a
				// template for "ADC5", number 5, with that sensor.
				UpdateSelectedChannelSensor(LorvitorPSGDeviceUtilities.CreateC1Template(_selectedChannelName, _selectedChannelNumber, sensor));
			}
		}

		private readonly ToolStripSeparator _seperatorItem = new ToolStripSeparator();

		private readonly ToolStripMenuItem _defaultItem = new ToolStripMenuItem(Strings.C1GeneralChannel);
		private void _defaultItem_Click(object sender, EventArgs e)
		{
			UpdateSelectedChannelSensor(LorvitorPSGDeviceUtilities.CreateC1DefaultTemplate(_selectedChannelName, _selectedChannelNumber));
		}

		private void UpdateSelectedChannelSensor(ChannelTemplate channel)
		{
			if (!_channelControls.ContainsKey(_selectedChannelName))
			{
				return;
			}

			var controls = _channelControls[_selectedChannelName];

			controls.Channel = channel;

			// A checked channel is swapped in place. For an unchecked one, setting Checked below
			// raises OnCheckedChanged, which adds controls.Channel; an already checked box raises
			// no event.
			if (controls.CheckBox.Checked)
			{
				_context.RecordingTemplate.Channels.RemoveByName(_selectedChannelName);
				_context.RecordingTemplate.Channels.Add(channel);
			}

			controls.LinkLabel.Text = channel.Label;
			controls.CheckBox.Checked = true;

		}
		
		private void InitializeAllChannels()
		{
			AddChannelControls(2, _bp1, _bp1Link);
			AddChannelControls(3, _bp2, _bp2Link);
			AddChannelControls(4, _bp3, _bp3Link);
			AddChannelControls(5, _bp4, _bp4Link);
			
			AddChannelControls(6, _bp5, _bp5Link);
			AddChannelControls(7, _bp6, _bp6Link);
			AddChannelControls(8, _bp7, _bp7Link);
			AddChannelControls(9, _bp8, _bp8Link);
			AddChannelControls(10, _bp9, _bp9Link);
			AddChannelControls(11, _bp10, _bp10Link);
			AddChannelControls(12, _bp11, _bp11Link);
			AddChannelControls(13, _bp12, _bp12Link);
		}
		
		private ChannelControls FindChannelControlsFromLinkLabel(LinkLabel label)
		{
			// Single throws if no pair matches or more than one does, so each control must be
			// registered exactly once.
			return _channelControls.Single(x => x.Value.LinkLabel == label).Value;
		}

		private string FindChannelNameFromCheckBox(CheckBox box)
		{
			return _channelControls.Single(x => x.Value.CheckBox == box).Key;
		}

		private void AddChannelControls(int channelNumber, CheckBox checkBox, LinkLabel label)
		{
			// Channel number 2 gives "ADC2".
			var channelName = string.Format("ADC{0}", channelNumber);

			_channelControls.Add(channelName, new ChannelControls(channelName, channelNumber, label, checkBox));

			label.LinkClicked += OnSelectChannel;
			checkBox.CheckedChanged += OnCheckedChanged;
		}

		private void OnCheckedChanged(object sender, EventArgs e)
		{
			if (_initializing)
			{
				return;
			}

			var box = sender as CheckBox;

			if (box == null)
			{
				return;
			}

			var channelName = FindChannelNameFromCheckBox(box);

			if (string.IsNullOrEmpty(channelName))
			{
				return;
			}

			// Removing first means a checked channel ends up in the template exactly once and an
			// unchecked one not at all.
			_context.RecordingTemplate.Channels.RemoveByName(channelName);

			if (box.Checked)
			{
				var controls = _channelControls[channelName];
				// A channel checked before any sensor was chosen gets the general template, and
				// its link shows that label.
				if (controls.Channel == null)
				{
					controls.Channel = LorvitorPSGDeviceUtilities.CreateC1DefaultTemplate(channelName, controls.ChannelNumber);
					controls.LinkLabel.Text = controls.Channel.Label;
				}
				_context.RecordingTemplate.Channels.Add(controls.Channel);
			}
		}

		private void OnSelectChannel(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var label = sender as LinkLabel;

			if (label == null)
			{
				return;
			}

			var controls = FindChannelControlsFromLinkLabel(label);

			_selectedChannelName = controls.ChannelName;
			_selectedChannelNumber = controls.ChannelNumber;

			// The link's location is relative to its parent, so it is converted to screen
			// coordinates to open the menu at the link.
			_bipolarSensorMenu.Show(label.Parent.PointToScreen(new Point(label.Location.X, label.Location.Y)));
		}
		
		private void _diffrentialPressureCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// This also runs when UpdateTemplate sets the box, and then it writes back the value
			// that was just read.
			_context.RecordingTemplate.Properties["DiffrentialPressure"] = _diffrentialPressureCheckBox.Checked;
		}
	}
}
