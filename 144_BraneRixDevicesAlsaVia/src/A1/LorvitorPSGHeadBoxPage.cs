/*
 * Lets the user choose which EXG and BP channels of the head box go into the shared recording
 * template held by the context, which sensor feeds each channel, and which electrode pair serves
 * as the EXG reference. _channelControls links each channel name to its checkbox, its link label
 * and the ChannelTemplate currently chosen for it, and is filled on Load. UpdateTemplate then
 * copies the template's state into the controls, with _initializing set so the checkbox handlers
 * do not write back. Checkbox, sensor-menu and connector changes write straight into
 * context.RecordingTemplate. UpdateReferenceList then rebuilds the reference combo, sets the
 * "CommonReference" property and raises the page's status change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStrings;
using Lorvitor.DataManagementFW;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.AlsaVia.Properties;
using BraneRix.UI.Forms;
 

namespace BraneRix.Devices.AlsaVia.A1
{
    public class LorvitorPSGHeadBoxPage : WizardPage
    {
        private readonly DeviceUIContext _context;
        private readonly Dictionary<string, ChannelControls> _channelControls = new Dictionary<string, ChannelControls>();
        /// <summary>
        /// Clone taken at construction; the reset link hands it to InitializeNewTemplate so the
        /// template can be rebuilt from the state the page started with.
        /// </summary>
        private RecordingTemplate _initialTemplate;
        /// <summary>
        /// True while UpdateTemplate sets checkboxes in code, so OnCheckedChanged does not remove
        /// or add channels in response.
        /// </summary>
        private bool _initializing = false;
        /// <summary>
        /// Set by OnSelectChannel and read by OnDropDownItemClicked; while it is empty no key
        /// matches, so a menu click changes nothing.
        /// </summary>
        private string _selectedChannelName = string.Empty;
        /// <summary>
        /// Candidate reference pairs; their order sets the order of the combo items and the index
        /// search in UpdateReferenceList.
        /// </summary>
        private readonly List<Pair<string, string>> _pairs;

        public LorvitorPSGHeadBoxPage(DeviceUIContext context)
        {
            InitializeComponent();
            _context = context;
            _initialTemplate = _context.RecordingTemplate.Clone();

            Title = Lorvitor.CommonStrings.Strings.LorvitorA1;
            Description = Strings.SelectChannels;

            _pairs = new List<Pair<string, string>>();
            // Each odd EXG is paired with the even one below it: EXG5/EXG4, EXG7/EXG6 and so on up
            // to EXG13/EXG12.
            _pairs.Add(new Pair<string, string>(string.Format("EXG{0}", 5), string.Format("EXG{0}", 4)));
            _pairs.Add(new Pair<string, string>(string.Format("EXG{0}", 7), string.Format("EXG{0}", 6)));
            _pairs.Add(new Pair<string, string>(string.Format("EXG{0}", 9), string.Format("EXG{0}", 8)));
            _pairs.Add(new Pair<string, string>(string.Format("EXG{0}", 11), string.Format("EXG{0}", 10)));
            _pairs.Add(new Pair<string, string>(string.Format("EXG{0}", 13), string.Format("EXG{0}", 12)));
        }

        public override string Text => Lorvitor.CommonStrings.Strings.LorvitorA1;

        #region Validation

        /// <summary>
        /// False until Load has registered the controls. After that the page is valid when no pair
        /// channel is checked, or when at least one pair has both channels checked. Example: only
        /// EXG5 checked gives count 1 with foundIt false, so an error is shown at label3; checking
        /// EXG4 as well makes it valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (_channelControls.Count == 0)
                    return false;

                bool foundIt = false;
                
                int count = 0;

                foreach (var pair in _pairs)
                {
                    // The indexer needs every pair name to be a key; InitializeAllChannels
                    // registers all ten of them.
                    if (_channelControls[pair.First].CheckBox.Checked
                        && _channelControls[pair.Second].CheckBox.Checked)
                    {
                        foundIt = true;
                    }

                    if ( _channelControls[pair.First].CheckBox.Checked
                        || _channelControls[pair.Second].CheckBox.Checked)
                    {
                        count++;
                    }
                }

                if (foundIt || count == 0)
                {
                    _errorProvider.Clear();
                    return true;
                }
                else
                {
                    _errorProvider.SetError(label3, Strings.NoReferencePairFound);
                    return false;
                }
            }
        }

        #endregion

        #region state

        /// <summary>
        /// Re-reads the template each time the page becomes active, so the controls match its
        /// current content.
        /// </summary>
        public override void OnSetActive()
        {
            UpdateTemplate();
        }

        private void UpdateTemplate()
        {
            if (_context == null)
                return;

            _initializing = true;

            // A name found in the template is shown with that channel and checked. Otherwise the
            // device's default channel from LorvitorPSGDeviceUtilities is stored and the box is
            // unchecked, so every link label still shows a sensor.
            foreach (var item in _channelControls)
            {
                var channel = _context.RecordingTemplate.Channels.FindByName(item.Key);

                if (channel != null)
                {
                    item.Value.Channel = channel;
                    item.Value.LinkLabel.Text = GetBipolarLabelFromChannel(channel);
                }
                else
                {
                    var lorvitorChannel = LorvitorPSGDeviceUtilities.FindChannelByName(item.Key);
                    item.Value.Channel = lorvitorChannel;
                    item.Value.LinkLabel.Text = GetBipolarLabelFromChannel(lorvitorChannel);
                }

                item.Value.CheckBox.Checked = channel != null;
            }

            // The flag is applied only when stored as a bool. If Checked changes,
            // checkBox2_CheckedChanged runs, which locks or unlocks the connector channels and
            // swaps the picture.
            if ( _context.RecordingTemplate.Properties.ValueExists("LorvitorPSG_MultiConnector", typeof(bool)) )
            {
                 _useConnectorCheckBox.Checked = (bool)_context.RecordingTemplate.Properties["LorvitorPSG_MultiConnector"];
            }

            UpdateReferenceList();

            _initializing = false;
        }

        /// <summary>
        /// Lists one entry for each pair whose two channels are both checked, in _pairs order, and
        /// keeps the previous selection where possible. Example: with only EXG9/8 and EXG13/12
        /// checked, the items are [EXG9/8, EXG13/12].
        /// </summary>
        private void UpdateReferenceList()
        {
            this._referenceComboBox.BeginUpdate();
            // Read before Clear, because clearing resets the index to -1.
            var selectedIndex = this._referenceComboBox.SelectedIndex;
            _referenceComboBox.Items.Clear();

            foreach (var pair in _pairs)
            {
                if (_channelControls.ContainsKey(pair.First) &&
                    _channelControls.ContainsKey(pair.Second))
                {
                    if (_channelControls[pair.First].CheckBox.Checked &&
                       _channelControls[pair.Second].CheckBox.Checked)
                    {
                        var entry = new ReferenceEntry()
                        {
                            Ref1 = pair.First,
                            Ref2 = pair.Second,
                            Ref1Label = _channelControls[pair.First].LinkLabel.Text,
                            Ref2Label = _channelControls[pair.Second].LinkLabel.Text
                        };
                        _referenceComboBox.Items.Add(entry);
                    }
                }
            }

            // -1 means nothing was selected before, so a start position is derived from the stored
            // EXGReference, or from the default reference when none is stored.
            if (selectedIndex < 0)
            {
                // It is the first call, find reference pair with default
                var referenceTemplate = _context.RecordingTemplate.References.Find("EXGReference");

                if (referenceTemplate == null)
                    referenceTemplate = ReferenceTemplate.DefaultExGReference;

                if (referenceTemplate != null)
                {
                    if (referenceTemplate.Channels.Count() == 1)
                    {
                        // It is a single electrode
                        selectedIndex = 0;
                    }
                    else
                    {
                        // It is a reference pair
                        var pairIndex = 0;
                        // pairIndex advances only for fully checked pairs, so it tracks the combo
                        // position. Example: with EXG5/4 and EXG9/8 checked and a reference
                        // holding EXG8, EXG5/4 gives no match and pairIndex becomes 1, then EXG9/8
                        // matches and the index is 1.
                        foreach (var referencePair in _pairs)
                        {
                            // A pair matches when the reference names either of its channels,
                            // ignoring case; when nothing matches the index stays -1 and is
                            // clamped to 0 below.
                            var foundIt = referenceTemplate.Channels.FirstOrDefault(x => string.Equals(x, referencePair.First, StringComparison.OrdinalIgnoreCase))
                                ?? referenceTemplate.Channels.FirstOrDefault(x => string.Equals(x, referencePair.Second, StringComparison.OrdinalIgnoreCase));
                            if (_channelControls[referencePair.First].CheckBox.Checked &&
                               _channelControls[referencePair.Second].CheckBox.Checked)
                            {
                                if (foundIt != null)
                                {
                                    selectedIndex = pairIndex;
                                    break;
                                }
                                else
                                {
                                    pairIndex++;
                                }
                            }
                        }
                    }
                }
            }

            // An index left over from a longer list, or still -1, falls back to the first entry.
            if (_referenceComboBox.Items.Count > 0)
            {
                if (selectedIndex < 0 ||
                    selectedIndex >= _referenceComboBox.Items.Count)
                    selectedIndex = 0;
            }

            if (_referenceComboBox.Items.Count == 0)
            {
                selectedIndex = -1;
                this._referenceComboBox.Enabled = false;
            }
            else
            {
                this._referenceComboBox.Enabled = true;
            }

            // Assigning the index normally raises _referenceComboBox_SelectedIndexChanged, which
            // rewrites the EXGReference entry in the template.
            this._referenceComboBox.SelectedIndex = selectedIndex;
            this._referenceComboBox.EndUpdate();

            // Common reference is switched off only when EXG1 to EXG3 are all used as submental
            // EMG channels.
            if (AllEmgSocketsAreUsedForEmgChannels())
            {
                _context.RecordingTemplate.Properties["CommonReference"] = "Disable";
            }
            else
            {
                _context.RecordingTemplate.Properties["CommonReference"] = "Enable";
            }

            RaiseStatusChanged();
        }

        /// <summary>
        /// Checks EXG1, EXG2 and EXG3 in turn and returns false at the first one that is
        /// unregistered, unchecked, or whose channel type lacks main type "EMG.Submental".
        /// </summary>
        private bool AllEmgSocketsAreUsedForEmgChannels()
        {
            for (var i = 1; i <= 3; i++)
            {
                var chName = $"EXG{i}";
                if( !_channelControls.ContainsKey(chName) )
                    return false;

                var item = _channelControls[chName];
                var checkBox = item.CheckBox;
                if( !checkBox.Checked )
                    return false;
                if( !item.Channel.Type.HasMainType("EMG.Submental") )
                    return false;
            }
            return true;
        }

        #endregion

        #region event handling

        /// <summary>
        /// Controls must be registered before UpdateTemplate, which walks _channelControls. The
        /// bipolar menu lists the device manager's sensors and the unipolar menu lists those from
        /// LorvitorPSGDeviceUtilities.
        /// </summary>
        private void LorvitorT1HeadBoxPage_Load(object sender, EventArgs e)
        {
            InitializeAllChannels();                                  
            CreateContextMenuForSensors(_bipolarSensorMenu, true, _context.DeviceManager.Sensors.Items);
            CreateContextMenuForSensors(_unipolarSensorMenu, false, LorvitorPSGDeviceUtilities.GetUniPolarSensors());
            UpdateTemplate();
        }

        /// <summary>
        /// Groups sensors under one submenu per category and adds only non-auxiliary sensors whose
        /// polarity matches the bipolar argument. A category is created before the filters run, so
        /// it can be left empty.
        /// </summary>
        private void CreateContextMenuForSensors(ContextMenuStrip menu, bool bipolar, IEnumerable<ISensor> sensors)
        {
            if (_context == null)
                return;

            menu.Items.Clear();

            foreach (var sensor in sensors)
            {
                var entry = FindOrCreateCategoryEntry(menu, sensor.Category);

                entry.DropDownItemClicked += OnDropDownItemClicked;

                if (sensor.IsAuxilary )
                    continue;

                if (bipolar && sensor.IsBipolar)
                {
                    // The text is the sensor label plus a fixed rate, for example "Label (200Hz)";
                    // Tag carries the sensor for OnDropDownItemClicked.
                    var channelTemplate = entry.DropDownItems.Add($"{sensor.Label} ({200d}Hz)");
                    channelTemplate.Tag = sensor;
                }
                else if (!bipolar && !sensor.IsBipolar)
                {
                    var channelTemplate = entry.DropDownItems.Add($"{sensor.Label} ({200d}Hz)");
                    channelTemplate.Tag = sensor;
                }
            }

            // Categories whose sensors were all filtered out are hidden rather than removed.
            var categoriesWithEmptyEntries = menu.Items.OfType<ToolStripMenuItem>().Where(item => item.DropDownItems.Count == 0);

            foreach(var item in categoriesWithEmptyEntries)
            {
                item.Visible = false;
            }
        }

        /// <summary>
        /// Matches on exact text; the cast in the loop holds because this method only ever adds
        /// ToolStripMenuItem entries to the menu.
        /// </summary>
        private ToolStripMenuItem FindOrCreateCategoryEntry(ContextMenuStrip menu, string category)
        {
            foreach (ToolStripMenuItem item in menu.Items)
            {
                if (item.Text == category)
                    return item;
            }

            var entry = new ToolStripMenuItem(category);

            menu.Items.Add(entry);

            return entry;
        }

        /// <summary>
        /// Builds a fresh template from the device default for the selected channel, keeping its
        /// name and channel number but using the chosen sensor. The choice is always stored on the
        /// controls, and goes into the recording template only if the channel is checked; otherwise
        /// OnCheckedChanged adds it later.
        /// </summary>
        private void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is ISensor && _channelControls.ContainsKey(_selectedChannelName))
            {
                var sourceChannelTemplate = LorvitorPSGDeviceUtilities.FindChannelByName(_selectedChannelName);
                var sensor = (ISensor)e.ClickedItem.Tag;

                var channelTemplate = LorvitorPSGDeviceUtilities.CreateTemplate(sourceChannelTemplate.Name, sensor,
                                                                           sourceChannelTemplate.ChannelNumber);

                var channelControl = _channelControls[_selectedChannelName];

                channelControl.Channel = channelTemplate;

                if (channelControl.CheckBox.Checked) 
                {
                    // Removing and then adding replaces the old channel of that name with the new
                    // one.
                    _context.RecordingTemplate.Channels.RemoveByName(_selectedChannelName);
                    _context.RecordingTemplate.Channels.Add(channelTemplate);
                }

                channelControl.LinkLabel.Text = GetBipolarLabelFromChannel(channelTemplate);

                UpdateReferenceList();
            }
        }

        /// <summary>
        /// Unipolar channels show just their label. Bipolar channels add unit and power type, for
        /// example "Pressure (cmH2O,DC)"; any type other than DC shows as AC.
        /// </summary>
        private static string GetBipolarLabelFromChannel(ChannelTemplate channel)
        {
            if (channel.IsBipolar == false)
                return channel.Label;

            StringBuilder label = new StringBuilder();

            label.Append(channel.Label);
            label.Append(" (");
            label.Append(channel.Unit);
            label.Append(",");
            label.Append(channel.ExternalPowerType == SensorPowerSourceType.DC ? Strings.DC : Strings.AC );
            label.Append(")");

            return label.ToString();
        }

        /// <summary>
        /// Registers 17 channels; the names must match those in _pairs and those
        /// LorvitorPSGDeviceUtilities looks up. Dictionary.Add throws if a name is registered
        /// twice.
        /// </summary>
        private void InitializeAllChannels()
        {
            AddChannelControls($"EXG{4}", _exg4, _exg4Link);
            AddChannelControls($"EXG{5}", _exg5, _exg5Link);
            AddChannelControls($"EXG{6}", _exg6, _exg6Link);
            AddChannelControls($"EXG{7}", _exg7, _exg7Link);
            AddChannelControls($"EXG{8}", _exg8, _exg8Link);
            AddChannelControls($"EXG{9}", _exg9, _exg9Link);
            AddChannelControls($"EXG{10}", _exg10, _exg10Link);
            AddChannelControls($"EXG{11}", _exg11, _exg11Link);
            AddChannelControls($"EXG{12}", _exg12, _exg12Link);
            AddChannelControls($"EXG{13}", _exg13, _exg13Link);
            AddChannelControls($"EXG{3}", _exg3, _exg3Link);
            AddChannelControls($"EXG{2}", _exg2, _exg2Link);
            AddChannelControls($"EXG{1}", _exg1, _exg1Link);
            AddChannelControls($"BP{1}", _bp1, _bp1Link);
            AddChannelControls($"BP{2}", _bp2, _bp2Link);
            AddChannelControls($"BP{3}", _bp3, _bp3Link);
            AddChannelControls($"BP{4}", _bp4, _bp4Link);
        }
 
        private string FindChannelNameFromLinkLabel(LinkLabel label)
        {
            // Single throws when no entry or more than one entry holds the label, so the
            // empty-name checks in the callers only guard against an empty key.
            return _channelControls.Single(x => x.Value.LinkLabel == label).Key;
        }

        private string FindChannelNameFromCheckBox(CheckBox box)
        {
            return _channelControls.Single(x => x.Value.CheckBox == box).Key;
        }

        private void AddChannelControls(string channelName, CheckBox checkBox, LinkLabel label)
        {
            _channelControls.Add(channelName, new ChannelControls(channelName, label, checkBox));

            label.LinkClicked += this.OnSelectChannel;
            checkBox.CheckedChanged += this.OnCheckedChanged;
        }

        /// <summary>
        /// Ignored during UpdateTemplate. Otherwise the channel is always removed and added back
        /// only when checked, so a sensor picked while unchecked is applied on checking.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            if (_initializing)
                return;

            if (!( sender is CheckBox ))
                return;

            var checkBox = (CheckBox)sender;

            var channelName = FindChannelNameFromCheckBox(checkBox);

            if (string.IsNullOrEmpty(channelName))
                return;

            // remove and then re-add because the channel information may have been changed with a different sensor.
            _context.RecordingTemplate.Channels.RemoveByName(channelName);

            // Adds the template held on the controls, which may carry a sensor picked while the
            // box was unchecked.
            if( checkBox.Checked )
                _context.RecordingTemplate.Channels.Add(_channelControls[channelName].Channel);

            UpdateReferenceList();
        }

        /// <summary>
        /// Forces every registered connector channel on, both when enabling and disabling the
        /// connector, and locks those controls while the connector is in use. Setting Checked
        /// raises OnCheckedChanged, which adds the channel to the template outside initialization.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            var isConnector = this._useConnectorCheckBox.Checked;

            foreach (var item in LorvitorPSGDeviceUtilities.ConnectorChannels)
            {
                if (_channelControls.ContainsKey(item))
                {
                    var channelControl = _channelControls[item];
                    channelControl.CheckBox.Checked = true;
                    channelControl.CheckBox.Enabled = !isConnector;
                    channelControl.LinkLabel.Enabled = !isConnector;
                }
            }

            _context.RecordingTemplate.Properties["LorvitorPSG_MultiConnector"] = isConnector;
            pictureBox1.Image = isConnector ? Resources.Lorvitor_PSG_Side_Connectors_With_Connector : Resources.Lorvitor_PSG_Side_Connectors;
        }

        /// <summary>
        /// Remembers the clicked channel for OnDropDownItemClicked. BP channels get the bipolar
        /// menu and EXG channels the unipolar one, opened at the link's top-left corner in screen
        /// coordinates.
        /// </summary>
        private void OnSelectChannel(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var linkLabel = sender as LinkLabel;

            if (linkLabel == null)
                return;

            var channelName = FindChannelNameFromLinkLabel(linkLabel);

            if (string.IsNullOrEmpty(channelName))
                return;

            _selectedChannelName = channelName;

            var isBiosensor = channelName.StartsWith("BP");

            if (isBiosensor)
            {
                _bipolarSensorMenu.Show(linkLabel.Parent.PointToScreen(new Point(linkLabel.Location.X, linkLabel.Location.Y)));
            }
            else
            {
                _unipolarSensorMenu.Show(linkLabel.Parent.PointToScreen(new Point(linkLabel.Location.X, linkLabel.Location.Y)));
            }
        }

        private void _resetToDefaultLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Rebuilds the template from the clone taken at construction, with a flag from
            // comparing the device ID, and then re-syncs every control.
            LorvitorPSGDeviceUtilities.InitializeNewTemplate(_context.RecordingTemplate, _initialTemplate, _context.DeviceID == "TelmeTec.A1Device");
            UpdateTemplate();
        }

        /// <summary>
        /// The old EXGReference is always removed first, so at most one exists. A ReferenceEntry
        /// becomes a two-channel reference, a plain string item selects the adaptive reference, and
        /// no selection leaves none.
        /// </summary>
        private void _referenceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _context.RecordingTemplate.References.Remove("EXGReference");
            var entry = this._referenceComboBox.SelectedItem as ReferenceEntry;
            if (entry != null)
            {
                ReferenceTemplate referenceTemplate = new ReferenceTemplate();
                referenceTemplate.Name = "EXGReference";
                referenceTemplate.Add(entry.Ref1);
                referenceTemplate.Add(entry.Ref2);
                _context.RecordingTemplate.References.Add(referenceTemplate);
            }
            else if( this._referenceComboBox.SelectedItem is string )
            {
                _context.RecordingTemplate.References.Add(ReferenceTemplate.AdaptiveExGReference);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns the two context menus and the error provider, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private CheckBox _exg11;
        private CheckBox _exg9;
        private CheckBox _exg7;
        private CheckBox _exg5;
        private CheckBox _exg10;
        private CheckBox _exg8;
        private CheckBox _exg6;
        private CheckBox _exg4;
        private TableLayoutPanel tableLayoutPanel3;
        private CheckBox _bp1;
        private CheckBox _bp2;
        private CheckBox _bp3;
        private CheckBox _bp4;
        private LinkLabel _bp1Link;
        private LinkLabel _bp2Link;
        private LinkLabel _bp3Link;
        private LinkLabel _bp4Link;
        private ContextMenuStrip _bipolarSensorMenu;
        private CheckBox _useConnectorCheckBox;
        private PictureBox pictureBox1;
        private TableLayoutPanel tableLayoutPanel5;
        private Label label2;
        private Label label3;
        private Label label1;
        private Label label5;
        private Label label4;
        private TableLayoutPanel tableLayoutPanel6;
        private Label label6;
        private Label label8;
        private Label label9;
        private Label label7;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private TableLayoutPanel tableLayoutPanel2;
        private CheckBox _exg13;
        private CheckBox _exg12;
        private TableLayoutPanel tableLayoutPanel4;
        private CheckBox _exg3;
        private CheckBox _exg1;
        private LinkLabel _exg13Link;
        private LinkLabel _exg12Link;
        private CheckBox _exg2;
        private LinkLabel _exg3Link;
        private LinkLabel _exg1Link;
        private LinkLabel _exg2Link;
        private LinkLabel _exg11Link;
        private LinkLabel _exg9Link;
        private LinkLabel _exg7Link;
        private LinkLabel _exg5Link;
        private LinkLabel _exg4Link;
        private LinkLabel _exg6Link;
        private LinkLabel _exg8Link;
        private LinkLabel _exg10Link;
        private ContextMenuStrip _unipolarSensorMenu;
        private LinkLabel _resetToDefaultLinkLabel;
        private TableLayoutPanel tableLayoutPanel7;
        private Label label14;
        /// <summary>
        /// Holds ReferenceEntry items, whose ToString supplies the displayed text.
        /// </summary>
        private ComboBox _referenceComboBox;
        private ErrorProvider _errorProvider;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from resources and wires the Load, connector, reset and combo
        /// handlers; the per-channel handlers are attached in AddChannelControls instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorPSGHeadBoxPage));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._exg11Link = new LinkLabel();
            this._exg11 = new CheckBox();
            this._exg9 = new CheckBox();
            this._exg7 = new CheckBox();
            this._exg5 = new CheckBox();
            this._exg10 = new CheckBox();
            this._exg8 = new CheckBox();
            this._exg6 = new CheckBox();
            this._exg4 = new CheckBox();
            this._exg9Link = new LinkLabel();
            this._exg7Link = new LinkLabel();
            this._exg5Link = new LinkLabel();
            this._exg4Link = new LinkLabel();
            this._exg6Link = new LinkLabel();
            this._exg8Link = new LinkLabel();
            this._exg10Link = new LinkLabel();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this._bp1 = new CheckBox();
            this._bp2 = new CheckBox();
            this._bp3 = new CheckBox();
            this._bp4 = new CheckBox();
            this._bp1Link = new LinkLabel();
            this._bp2Link = new LinkLabel();
            this._bp3Link = new LinkLabel();
            this._bp4Link = new LinkLabel();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label13 = new Label();
            this._bipolarSensorMenu = new ContextMenuStrip(this.components);
            this._useConnectorCheckBox = new CheckBox();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.label4 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label5 = new Label();
            this.label1 = new Label();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this._exg13Link = new LinkLabel();
            this._exg13 = new CheckBox();
            this._exg12 = new CheckBox();
            this._exg12Link = new LinkLabel();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this._exg3Link = new LinkLabel();
            this._exg3 = new CheckBox();
            this._exg1 = new CheckBox();
            this._exg1Link = new LinkLabel();
            this._exg2Link = new LinkLabel();
            this._exg2 = new CheckBox();
            this._resetToDefaultLinkLabel = new LinkLabel();
            this.tableLayoutPanel7 = new TableLayoutPanel();
            this.label14 = new Label();
            this._referenceComboBox = new ComboBox();
            this.tableLayoutPanel6 = new TableLayoutPanel();
            this.label6 = new Label();
            this.label7 = new Label();
            this.pictureBox1 = new PictureBox();
            this._unipolarSensorMenu = new ContextMenuStrip(this.components);
            this._errorProvider = new ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = Color.White;
            this.tableLayoutPanel1.Controls.Add(this._exg11Link, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._exg11, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._exg9, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._exg7, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._exg5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._exg10, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._exg8, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._exg6, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this._exg4, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this._exg9Link, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._exg7Link, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._exg5Link, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._exg4Link, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this._exg6Link, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this._exg8Link, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this._exg10Link, 3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _exg11Link
            // 
            resources.ApplyResources(this._exg11Link, "_exg11Link");
            this._exg11Link.AutoEllipsis = true;
            this._exg11Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg11Link.LinkColor = Color.RoyalBlue;
            this._exg11Link.Name = "_exg11Link";
            this._exg11Link.TabStop = true;
            // 
            // _exg11
            // 
            resources.ApplyResources(this._exg11, "_exg11");
            this._exg11.Name = "_exg11";
            this._exg11.UseVisualStyleBackColor = true;
            // 
            // _exg9
            // 
            resources.ApplyResources(this._exg9, "_exg9");
            this._exg9.Name = "_exg9";
            this._exg9.UseVisualStyleBackColor = true;
            // 
            // _exg7
            // 
            resources.ApplyResources(this._exg7, "_exg7");
            this._exg7.Name = "_exg7";
            this._exg7.UseVisualStyleBackColor = true;
            // 
            // _exg5
            // 
            resources.ApplyResources(this._exg5, "_exg5");
            this._exg5.Name = "_exg5";
            this._exg5.UseVisualStyleBackColor = true;
            // 
            // _exg10
            // 
            resources.ApplyResources(this._exg10, "_exg10");
            this._exg10.Name = "_exg10";
            this._exg10.UseVisualStyleBackColor = true;
            // 
            // _exg8
            // 
            resources.ApplyResources(this._exg8, "_exg8");
            this._exg8.Name = "_exg8";
            this._exg8.UseVisualStyleBackColor = true;
            // 
            // _exg6
            // 
            resources.ApplyResources(this._exg6, "_exg6");
            this._exg6.Name = "_exg6";
            this._exg6.UseVisualStyleBackColor = true;
            // 
            // _exg4
            // 
            resources.ApplyResources(this._exg4, "_exg4");
            this._exg4.Name = "_exg4";
            this._exg4.UseVisualStyleBackColor = true;
            // 
            // _exg9Link
            // 
            resources.ApplyResources(this._exg9Link, "_exg9Link");
            this._exg9Link.AutoEllipsis = true;
            this._exg9Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg9Link.LinkColor = Color.RoyalBlue;
            this._exg9Link.Name = "_exg9Link";
            this._exg9Link.TabStop = true;
            // 
            // _exg7Link
            // 
            resources.ApplyResources(this._exg7Link, "_exg7Link");
            this._exg7Link.AutoEllipsis = true;
            this._exg7Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg7Link.LinkColor = Color.RoyalBlue;
            this._exg7Link.Name = "_exg7Link";
            this._exg7Link.TabStop = true;
            // 
            // _exg5Link
            // 
            resources.ApplyResources(this._exg5Link, "_exg5Link");
            this._exg5Link.AutoEllipsis = true;
            this._exg5Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg5Link.LinkColor = Color.RoyalBlue;
            this._exg5Link.Name = "_exg5Link";
            this._exg5Link.TabStop = true;
            // 
            // _exg4Link
            // 
            resources.ApplyResources(this._exg4Link, "_exg4Link");
            this._exg4Link.AutoEllipsis = true;
            this._exg4Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg4Link.LinkColor = Color.RoyalBlue;
            this._exg4Link.Name = "_exg4Link";
            this._exg4Link.TabStop = true;
            // 
            // _exg6Link
            // 
            resources.ApplyResources(this._exg6Link, "_exg6Link");
            this._exg6Link.AutoEllipsis = true;
            this._exg6Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg6Link.LinkColor = Color.RoyalBlue;
            this._exg6Link.Name = "_exg6Link";
            this._exg6Link.TabStop = true;
            // 
            // _exg8Link
            // 
            resources.ApplyResources(this._exg8Link, "_exg8Link");
            this._exg8Link.AutoEllipsis = true;
            this._exg8Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg8Link.LinkColor = Color.RoyalBlue;
            this._exg8Link.Name = "_exg8Link";
            this._exg8Link.TabStop = true;
            // 
            // _exg10Link
            // 
            resources.ApplyResources(this._exg10Link, "_exg10Link");
            this._exg10Link.AutoEllipsis = true;
            this._exg10Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg10Link.LinkColor = Color.RoyalBlue;
            this._exg10Link.Name = "_exg10Link";
            this._exg10Link.TabStop = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = Color.White;
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this._bp1, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this._bp2, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this._bp3, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this._bp4, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this._bp1Link, 2, 2);
            this.tableLayoutPanel3.Controls.Add(this._bp2Link, 2, 3);
            this.tableLayoutPanel3.Controls.Add(this._bp3Link, 2, 4);
            this.tableLayoutPanel3.Controls.Add(this._bp4Link, 2, 5);
            this.tableLayoutPanel3.Controls.Add(this.label8, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label9, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label10, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.label11, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.label12, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.label13, 0, 5);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // _bp1
            // 
            resources.ApplyResources(this._bp1, "_bp1");
            this._bp1.Name = "_bp1";
            this._bp1.UseVisualStyleBackColor = true;
            // 
            // _bp2
            // 
            resources.ApplyResources(this._bp2, "_bp2");
            this._bp2.Name = "_bp2";
            this._bp2.UseVisualStyleBackColor = true;
            // 
            // _bp3
            // 
            resources.ApplyResources(this._bp3, "_bp3");
            this._bp3.Name = "_bp3";
            this._bp3.UseVisualStyleBackColor = true;
            // 
            // _bp4
            // 
            resources.ApplyResources(this._bp4, "_bp4");
            this._bp4.Name = "_bp4";
            this._bp4.UseVisualStyleBackColor = true;
            // 
            // _bp1Link
            // 
            resources.ApplyResources(this._bp1Link, "_bp1Link");
            this._bp1Link.AutoEllipsis = true;
            this._bp1Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._bp1Link.LinkColor = Color.RoyalBlue;
            this._bp1Link.Name = "_bp1Link";
            this._bp1Link.TabStop = true;
            // 
            // _bp2Link
            // 
            resources.ApplyResources(this._bp2Link, "_bp2Link");
            this._bp2Link.AutoEllipsis = true;
            this._bp2Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._bp2Link.LinkColor = Color.RoyalBlue;
            this._bp2Link.Name = "_bp2Link";
            this._bp2Link.TabStop = true;
            // 
            // _bp3Link
            // 
            resources.ApplyResources(this._bp3Link, "_bp3Link");
            this._bp3Link.AutoEllipsis = true;
            this._bp3Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._bp3Link.LinkColor = Color.RoyalBlue;
            this._bp3Link.Name = "_bp3Link";
            this._bp3Link.TabStop = true;
            // 
            // _bp4Link
            // 
            resources.ApplyResources(this._bp4Link, "_bp4Link");
            this._bp4Link.AutoEllipsis = true;
            this._bp4Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._bp4Link.LinkColor = Color.RoyalBlue;
            this._bp4Link.Name = "_bp4Link";
            this._bp4Link.TabStop = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.tableLayoutPanel3.SetColumnSpan(this.label8, 3);
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.tableLayoutPanel3.SetColumnSpan(this.label9, 3);
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // _bipolarSensorMenu
            // 
            this._bipolarSensorMenu.Name = "_sensorMenu";
            this._bipolarSensorMenu.ShowImageMargin = false;
            this._bipolarSensorMenu.ShowItemToolTips = false;
            resources.ApplyResources(this._bipolarSensorMenu, "_bipolarSensorMenu");
            // 
            // _useConnectorCheckBox
            // 
            resources.ApplyResources(this._useConnectorCheckBox, "_useConnectorCheckBox");
            this._useConnectorCheckBox.BackColor = Color.White;
            this._useConnectorCheckBox.Name = "_useConnectorCheckBox";
            this._useConnectorCheckBox.UseVisualStyleBackColor = false;
            this._useConnectorCheckBox.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel1, 0, 8);
            this.tableLayoutPanel5.Controls.Add(this.label3, 0, 6);
            this.tableLayoutPanel5.Controls.Add(this.label5, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.label1, 0, 4);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel2, 0, 5);
            this.tableLayoutPanel5.Controls.Add(this._useConnectorCheckBox, 0, 9);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel4, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this._resetToDefaultLinkLabel, 0, 12);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel7, 0, 11);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.BackColor = Color.White;
            this.tableLayoutPanel2.Controls.Add(this._exg13Link, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._exg13, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._exg12, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this._exg12Link, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _exg13Link
            // 
            resources.ApplyResources(this._exg13Link, "_exg13Link");
            this._exg13Link.AutoEllipsis = true;
            this._exg13Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg13Link.LinkColor = Color.RoyalBlue;
            this._exg13Link.Name = "_exg13Link";
            this._exg13Link.TabStop = true;
            // 
            // _exg13
            // 
            resources.ApplyResources(this._exg13, "_exg13");
            this._exg13.Name = "_exg13";
            this._exg13.UseVisualStyleBackColor = true;
            // 
            // _exg12
            // 
            resources.ApplyResources(this._exg12, "_exg12");
            this._exg12.Name = "_exg12";
            this._exg12.UseVisualStyleBackColor = true;
            // 
            // _exg12Link
            // 
            resources.ApplyResources(this._exg12Link, "_exg12Link");
            this._exg12Link.AutoEllipsis = true;
            this._exg12Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg12Link.LinkColor = Color.RoyalBlue;
            this._exg12Link.Name = "_exg12Link";
            this._exg12Link.TabStop = true;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.BackColor = Color.White;
            this.tableLayoutPanel4.Controls.Add(this._exg3Link, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this._exg3, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this._exg1, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this._exg1Link, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this._exg2Link, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this._exg2, 2, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // _exg3Link
            // 
            resources.ApplyResources(this._exg3Link, "_exg3Link");
            this._exg3Link.AutoEllipsis = true;
            this._exg3Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg3Link.LinkColor = Color.RoyalBlue;
            this._exg3Link.Name = "_exg3Link";
            this._exg3Link.TabStop = true;
            // 
            // _exg3
            // 
            resources.ApplyResources(this._exg3, "_exg3");
            this._exg3.Name = "_exg3";
            this._exg3.UseVisualStyleBackColor = true;
            // 
            // _exg1
            // 
            resources.ApplyResources(this._exg1, "_exg1");
            this._exg1.Name = "_exg1";
            this._exg1.UseVisualStyleBackColor = true;
            // 
            // _exg1Link
            // 
            resources.ApplyResources(this._exg1Link, "_exg1Link");
            this._exg1Link.AutoEllipsis = true;
            this._exg1Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg1Link.LinkColor = Color.RoyalBlue;
            this._exg1Link.Name = "_exg1Link";
            this._exg1Link.TabStop = true;
            // 
            // _exg2Link
            // 
            resources.ApplyResources(this._exg2Link, "_exg2Link");
            this._exg2Link.AutoEllipsis = true;
            this._exg2Link.LinkBehavior = LinkBehavior.NeverUnderline;
            this._exg2Link.LinkColor = Color.RoyalBlue;
            this._exg2Link.Name = "_exg2Link";
            this._exg2Link.TabStop = true;
            // 
            // _exg2
            // 
            resources.ApplyResources(this._exg2, "_exg2");
            this._exg2.Name = "_exg2";
            this._exg2.UseVisualStyleBackColor = true;
            // 
            // _resetToDefaultLinkLabel
            // 
            resources.ApplyResources(this._resetToDefaultLinkLabel, "_resetToDefaultLinkLabel");
            this._resetToDefaultLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            this._resetToDefaultLinkLabel.LinkColor = Color.RoyalBlue;
            this._resetToDefaultLinkLabel.Name = "_resetToDefaultLinkLabel";
            this._resetToDefaultLinkLabel.TabStop = true;
            this._resetToDefaultLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this._resetToDefaultLinkLabel_LinkClicked);
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.label14, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this._referenceComboBox, 1, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // _referenceComboBox
            // 
            resources.ApplyResources(this._referenceComboBox, "_referenceComboBox");
            this._referenceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._referenceComboBox.FormattingEnabled = true;
            this._referenceComboBox.Name = "_referenceComboBox";
            this._referenceComboBox.SelectedIndexChanged += new EventHandler(this._referenceComboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.label7, 0, 1);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = Resources.Lorvitor_PSG_Side_Connectors;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _unipolarSensorMenu
            // 
            this._unipolarSensorMenu.Name = "_sensorMenu";
            this._unipolarSensorMenu.ShowImageMargin = false;
            this._unipolarSensorMenu.ShowItemToolTips = false;
            resources.ApplyResources(this._unipolarSensorMenu, "_unipolarSensorMenu");
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // LorvitorPSGHeadBoxPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel6);
            this.Controls.Add(this.tableLayoutPanel5);
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.pictureBox1);
            this.Name = "LorvitorPSGHeadBoxPage";
            this.Load += new EventHandler(this.LorvitorT1HeadBoxPage_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Binds one channel name to its checkbox and link label, plus the channel template
        /// currently chosen for it, which is kept even while the box is unchecked.
        /// </summary>
        private class ChannelControls
        {
            public ChannelControls(string channelName, LinkLabel linkLabel, CheckBox checkBox)
            {
                ChannelName = channelName;
                LinkLabel = linkLabel;
                CheckBox = checkBox;
            }

            public string ChannelName { get; private set; }
            public LinkLabel LinkLabel { get; private set; }
            public CheckBox CheckBox { get; private set; }
            /// <summary>
            /// Replaced by UpdateTemplate and by each sensor pick; OnCheckedChanged adds whatever
            /// it holds.
            /// </summary>
            public ChannelTemplate Channel { get; set; }
        }

        /// <summary>
        /// Ref1 and Ref2 are channel names written into the reference template; the label
        /// properties serve only for display.
        /// </summary>
        private class ReferenceEntry
        {
            public string Ref1 { get; set; }
            public string Ref2 { get; set; }
            public string Ref1Label { get; set; }
            public string Ref2Label { get; set; }

            public override string ToString()
            {
                // Shows both link texts separated by a comma, for example "Label5, Label4".
                return Ref1Label + ", " + Ref2Label;
            }
        }
    }
}
