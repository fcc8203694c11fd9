/*
 * Lists every channel the PSG device utilities report as available, in a grid where the user can
 * tick and edit channels and write them back into the recording template. Each activation rebuilds
 * the rows unticked and read-only. It then ticks and unlocks the rows whose channel numbers
 * already appear in the template. Leaving the page copies each ticked row onto a template and
 * replaces the channel of the same number, while unticked rows drop theirs. Channel-number ranges
 * decide a row's colour, which of its cells stay locked and how full its Type, Sensor and rate
 * lists are. The _inUpdate flag keeps the cell-change handler quiet while code fills the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.PSG
{
    public class LorvitorPSGAllChannelsPage : WizardPage
    {
        #region fields

        /// <summary>
        /// Holds the recording template whose Channels list this page reads on activation and
        /// rewrites on leaving.
        /// </summary>
        private DeviceUIContext _context;
        /// <summary>
        /// Main signal type names, read once in the constructor; only rows for channels 14–17 offer
        /// this whole list in their Type box.
        /// </summary>
        private string[] _mainTypes;
        /// <summary>
        /// True while code fills cells, so _allChannelsGridView_CellValueChanged ignores those
        /// changes instead of toggling read-only state or refilling sensor lists.
        /// </summary>
        private bool _inUpdate;
        
        #endregion

        #region constructor

        public LorvitorPSGAllChannelsPage(DeviceUIContext context)
        {
            InitializeComponent();

            Title = Strings.AllChannels;
            Description = Strings.LorvitorA1_ModifyAndSelectChannels; 

            _context = context;
            _mainTypes = _context.Workspace.Application.SignalTypes.MainTypes;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// The change handler is hooked only after the first fill, so the initial population never
        /// reaches it; later fills from OnSetActive rely on _inUpdate instead.
        /// </summary>
        private void LorvitorT1AllChannelsPage_Load(object sender, EventArgs e)
        {
            PopulateFixedChannels();
            UpdateChannelStatus();
            _allChannelsGridView.CellValueChanged += _allChannelsGridView_CellValueChanged;
        }

        #endregion

        #region public methods

        public override void OnSetActive()
        {
            PopulateFixedChannels();            
            UpdateChannelStatus();
        }

        /// <summary>
        /// Runs when the user leaves the page. Each row is matched by channel number, and an
        /// existing template channel with that number is reused so its other properties survive.
        /// That channel is removed and is added back with the row's values only if the row is
        /// ticked. Template channels whose numbers have no row are left alone.
        /// </summary>
        public override void OnKillActive()
        {
            foreach (DataGridViewRow rowItem in _allChannelsGridView.Rows)
            {
                ChannelTemplate ct = rowItem.Tag as ChannelTemplate;
                ChannelTemplate tmp = _context.RecordingTemplate.Channels.Find(ct.ChannelNumber);
                if (tmp != null)
                    ct = tmp;
                bool enabled = (bool)rowItem.Cells[Schema.Check].Value;

                // Removing before the conditional add keeps at most one channel per number and
                // drops channels whose rows are unticked.
                _context.RecordingTemplate.Channels.Remove(ct.ChannelNumber);

                if (enabled)
                {
                    UpdateChannelTemplate(rowItem, ct);
                    _context.RecordingTemplate.Channels.Add(ct);
                }
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Copies the editable cells back onto the template: Type and Sensor combine into one
        /// SignalType, and rate text such as "200 Hz" becomes 200.
        /// </summary>
        private void UpdateChannelTemplate(DataGridViewRow row, ChannelTemplate ct)
        {
            ct.Label = row.Cells[Schema.Label].Value as string;
            ct.Unit = row.Cells[Schema.Unit].Value as string;
            ct.Type = GetSignalType(row);
            ct.SamplingRate = ParseSamplingRate(row.Cells[Schema.SamplingRate].Value as string);
            ct.IsBipolar = (bool)row.Cells[Schema.IsBipolar].Value;            
            ct.Function = row.Cells[Schema.Function].Value as string;
        }

        /// <summary>
        /// Null or empty cells become empty strings, so SignalType.Parse always receives two
        /// non-null parts.
        /// </summary>
        private SignalType GetSignalType(DataGridViewRow row)
        {
            string mainType = row.Cells[Schema.Type].Value as string;
            string SubType = row.Cells[Schema.Sensor].Value as string;
            if (string.IsNullOrEmpty(mainType))
                mainType = string.Empty;
            if (string.IsNullOrEmpty(SubType))
                SubType = string.Empty;

            return SignalType.Parse(mainType, SubType);
        }

        /// <summary>
        /// Reads the text before the first space as an integer: "200 Hz" has its space at index 3,
        /// giving "200" and a result of 200. Text with no space, a leading space or a non-integer
        /// prefix such as "fast Hz" falls back to 1.
        /// </summary>
        private double ParseSamplingRate(string samplingRateString)
        {
            int index = samplingRateString.IndexOf(" ");
            if (index > 0)
            {
                int rate;
                string strRate = samplingRateString.Substring(0, index);
                if (Int32.TryParse(strRate, out rate))
                    return rate;
            }
            return 1f;
        }

        /// <summary>
        /// Unticks every row, then applies each template channel to the row with the same number,
        /// ticking and unlocking it; template channels with no matching row are ignored. Afterwards
        /// the row's Tag refers to the template's own channel object.
        /// </summary>
        private void UpdateChannelStatus()
        {
            _inUpdate = true;
            ResetAllChannels();

            foreach (ChannelTemplate ct in _context.RecordingTemplate.Channels)
            {
                DataGridViewRow row = FindRowForChannel(ct);
                if (row != null)
                {
                    UpdateRow(ct, row, true);
                }
            }

            _inUpdate = false;
        }

        /// <summary>
        /// Linear search by channel number; rows whose Tag is not a ChannelTemplate are skipped,
        /// and null means no row has that number.
        /// </summary>
        private DataGridViewRow FindRowForChannel(ChannelTemplate ct)
        {
            foreach (DataGridViewRow rowItem in _allChannelsGridView.Rows)
            {
                if (rowItem.Tag is ChannelTemplate)
                {
                    ChannelTemplate tmp = (ChannelTemplate)rowItem.Tag;
                    if (tmp.ChannelNumber == ct.ChannelNumber)
                        return rowItem;
                }
            }

            return null;
        }

        private void ResetAllChannels()
        {
            foreach (DataGridViewRow rowItem in _allChannelsGridView.Rows)
                rowItem.Cells[Schema.Check].Value = false;
        }

        /// <summary>
        /// Discards all rows and builds one unticked, read-only row per available channel, in the
        /// order AvailableChannels returns them; edits not yet written back by OnKillActive are
        /// lost.
        /// </summary>
        private void PopulateFixedChannels()
        {
            _allChannelsGridView.Rows.Clear();
            List<ChannelTemplate> templates = new List<ChannelTemplate>();
            templates.AddRange(LorvitorPSGDeviceUtilities.AvailableChannels());

            _inUpdate = true;
                        
            foreach (ChannelTemplate ct in templates)
                AddChannelToListView(ct, false);

            _inUpdate = false;
        }

        /// <summary>
        /// The item lists are filled before UpdateRow sets values, because each Select method only
        /// adds the chosen value when it is missing.
        /// </summary>
        private void AddChannelToListView(ChannelTemplate template, bool isExisting)
        {
            int index = _allChannelsGridView.Rows.Add();
            DataGridViewRow row = _allChannelsGridView.Rows[index];

            PopulateTypeComboBox(template, row.Cells[Schema.Type] as DataGridViewComboBoxCell);
            PopulateSensorComboBox(template, template.Type.MainType, row.Cells[Schema.Sensor] as DataGridViewComboBoxCell);
            PopulateSamplingRateComboBox(template, row.Cells[Schema.SamplingRate] as DataGridViewComboBoxCell);

            UpdateRow(template, row, isExisting);            
        }

        /// <summary>
        /// Rows not in the template are read-only except for the check cell, so ticking is the only
        /// edit they allow. Tag links the row to its template for OnKillActive and the change
        /// handler. The sensor list is refilled after the subtype is selected, which for channels
        /// 14–17 replaces it with the subtypes of the main type.
        /// </summary>
        private void UpdateRow(ChannelTemplate template, DataGridViewRow row, bool existingTemplate)
        {
            row.Height = 20;
            row.ReadOnly = !existingTemplate;
            row.Cells[Schema.Check].ReadOnly = false;

            row.Cells[Schema.Check].Value = existingTemplate;
            row.Cells[Schema.ChannelNumber].Value = template.ChannelNumber.ToString();
            row.Cells[Schema.Label].Value = template.Label;
            row.Cells[Schema.Unit].Value = template.Unit;
            SelectMainType(row.Cells[Schema.Type] as DataGridViewComboBoxCell, template);            
            SelectSubType(row.Cells[Schema.Sensor] as DataGridViewComboBoxCell, template);
            SelectSamplingRate(row.Cells[Schema.SamplingRate] as DataGridViewComboBoxCell, template);            
            row.Cells[Schema.IsBipolar].Value = template.IsBipolar;            
            row.Cells[Schema.Function].Value = template.Function;

            row.Tag = template;

            SetBackColor(row, template);

            PopulateSensorComboBox(template, template.Type.MainType, row.Cells[Schema.Sensor] as DataGridViewComboBoxCell);

            if (existingTemplate)
                SetRowState(template, row);
        }

        /// <summary>
        /// A combo box cell's value must be one of its items, so a missing main type is added
        /// first; SelectSubType and SelectSamplingRate follow the same rule.
        /// </summary>
        private void SelectMainType(DataGridViewComboBoxCell comboBoxCell, ChannelTemplate template)
        {
            if (!comboBoxCell.Items.Contains(template.Type.MainType))
            {
                comboBoxCell.Items.Add(template.Type.MainType);
            }
            comboBoxCell.Value = template.Type.MainType;
        }

        private void SelectSubType(DataGridViewComboBoxCell comboBoxCell, ChannelTemplate template)
        {
            if (!comboBoxCell.Items.Contains(template.Type.SubType))
            {
                comboBoxCell.Items.Add(template.Type.SubType);
            }
            comboBoxCell.Value = template.Type.SubType;
        }

        private void SelectSamplingRate(DataGridViewComboBoxCell comboBoxCell, ChannelTemplate template)
        {
            string strSamplingRate = GetSamplingRateString(template.SamplingRate);
            if (!comboBoxCell.Items.Contains(strSamplingRate))
            {
                comboBoxCell.Items.Add(strSamplingRate);
            }
            comboBoxCell.Value = strSamplingRate;
        }

        /// <summary>
        /// F0 rounds to whole hertz: both 200.0 and 199.6 give "200 Hz", which ParseSamplingRate
        /// reads back as 200.
        /// </summary>
        private string GetSamplingRateString(double samplingRate)
        {
            return String.Format("{0:F0} Hz", samplingRate);
        }

        private void SetBackColor(DataGridViewRow row, ChannelTemplate template)
        {
            if (template == null || row == null)
                return;

            // Rows get a pale tint by channel range: 1–13 blue, 14–17 green, 18–30 red; numbers
            // outside those ranges keep the default background.
            int light = 245;

            if (IsUnipolar(template))
                row.DefaultCellStyle.BackColor = Color.FromArgb(light, light, 255);
            else if (IsBipolarChannels(template))
                row.DefaultCellStyle.BackColor = Color.FromArgb(light, 255, light);
            else if (IsRespiratoryChannels(template))
                row.DefaultCellStyle.BackColor = Color.FromArgb(255, light, light);
        }

        /// <summary>
        /// Locks cells of a ticked row by range. For 1–13 and 18–30 only Label, PowerlineFilter,
        /// Function and the check stay editable. For 14–17 only the bipolar flag and sampling rate
        /// are locked, leaving unit, type and sensor open. Other numbers get no locks.
        /// </summary>
        private void SetRowState(ChannelTemplate template, DataGridViewRow row)
        {
            if (template == null || row == null)
                return;

            if (IsUnipolar(template))
            {
                row.Cells[Schema.Unit].ReadOnly = true;
                row.Cells[Schema.Type].ReadOnly = true;
                row.Cells[Schema.Sensor].ReadOnly = true;
                row.Cells[Schema.IsBipolar].ReadOnly = true;
                row.Cells[Schema.DCFilter].ReadOnly = true;
                row.Cells[Schema.SamplingRate].ReadOnly = true;
            }
            else if (IsBipolarChannels(template))
            {
                row.Cells[Schema.IsBipolar].ReadOnly = true;
                row.Cells[Schema.SamplingRate].ReadOnly = true;
            }
            else if (IsRespiratoryChannels(template))
            {
                row.Cells[Schema.Unit].ReadOnly = true;
                row.Cells[Schema.Type].ReadOnly = true;
                row.Cells[Schema.Sensor].ReadOnly = true;
                row.Cells[Schema.IsBipolar].ReadOnly = true;
                row.Cells[Schema.DCFilter].ReadOnly = true;
                row.Cells[Schema.SamplingRate].ReadOnly = true;
            }
        }

        /// <summary>
        /// Channels 14–17 get the full main-type list plus their own type if it is absent; other
        /// channels get only their own type, so their Type cell offers no other choice.
        /// </summary>
        private void PopulateTypeComboBox(ChannelTemplate template, DataGridViewComboBoxCell comboBoxCell)
        {
            if (template == null || comboBoxCell == null)
                return;

            if (IsBipolarChannels(template))
            {
                comboBoxCell.Items.Clear();
                comboBoxCell.Items.AddRange(_mainTypes.ToArray());
                if (!comboBoxCell.Items.Contains(template.Type.MainType))
                {
                    comboBoxCell.Items.Add(template.Type.MainType);
                }
                comboBoxCell.Value = template.Type.MainType;
            }
            else
            {
                comboBoxCell.Items.Add(template.Type.MainType);
                comboBoxCell.Value = template.Type.MainType;
            }
        }

        /// <summary>
        /// An empty main type leaves the list unchanged. For channels 14–17 the list holds the
        /// application's subtypes of mainType plus the template's own subtype, which stays selected
        /// even when it does not belong to mainType. Other channels list only their own subtype.
        /// </summary>
        private void PopulateSensorComboBox(ChannelTemplate template, string mainType, DataGridViewComboBoxCell comboBoxCell)
        {
            if (template == null || comboBoxCell == null || String.IsNullOrEmpty(mainType))
                return;

            if (IsBipolarChannels(template))
            {
                comboBoxCell.Items.Clear();
                string[] subTypes = _context.Workspace.Application.SignalTypes.FindSubTypes(mainType);
                if (subTypes.Length > 0)
                    comboBoxCell.Items.AddRange(subTypes);
                if (!comboBoxCell.Items.Contains(template.Type.SubType))
                {
                    comboBoxCell.Items.Add(template.Type.SubType);
                }
                comboBoxCell.Value = template.Type.SubType;
            }
            else
            {
                comboBoxCell.Items.Clear();
                comboBoxCell.Items.Add(template.Type.SubType);
                comboBoxCell.Value = template.Type.SubType;
            }
        }

        private void PopulateSamplingRateComboBox(ChannelTemplate template, DataGridViewComboBoxCell comboBoxCell)
        {
            if (template == null || comboBoxCell == null)
                return;

            // Channels 1–17 offer "200 Hz", and 18–30 offer only their own rate. The template's
            // rate is then added if missing and selected: channel 5 at 100 Hz ends up with "200
            // Hz" and "100 Hz" showing "100 Hz", while at 200 Hz the Contains check avoids a
            // duplicate.
            if (IsUnipolar(template))
            {
                comboBoxCell.Items.Add("200 Hz");
            }
            else if (IsBipolarChannels(template))
            {
                comboBoxCell.Items.Add("200 Hz");
            }
            else if (IsRespiratoryChannels(template))
            {
                comboBoxCell.Items.Add(GetSamplingRateString(template.SamplingRate));                
            }

            string samplingRateString = GetSamplingRateString(template.SamplingRate);
            if (!comboBoxCell.Items.Contains(samplingRateString))
                comboBoxCell.Items.Add(samplingRateString);
            comboBoxCell.Value = samplingRateString;
        }

        private void _allChannelsGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_inUpdate)
                return;

            DataGridViewRow row = _allChannelsGridView.Rows[e.RowIndex];
            ChannelTemplate ct = row.Tag as ChannelTemplate;

            // Ticking unlocks the row and then re-applies the range locks on top. Unticking locks
            // the row again but keeps the check cell editable so it can be ticked again.
            if (row.Cells[Schema.Check].ColumnIndex == e.ColumnIndex)
            {
                bool newInclude = (bool)row.Cells[Schema.Check].Value;

                if (newInclude)
                {
                    row.ReadOnly = false;
                    SetRowState(ct, row);
                }
                else
                {
                    row.ReadOnly = true;
                    row.Cells[Schema.Check].ReadOnly = false;
                }
            }
            else if (row.Cells[Schema.Type].ColumnIndex == e.ColumnIndex)
            {
                // A new main type on channels 14–17 refills the sensor list with that type's
                // subtypes; the Type cell of other channels offers only their own type.
                if (ct != null && IsBipolarChannels(ct))
                {
                    PopulateSensorComboBox(ct,
                                    row.Cells[Schema.Type].Value as string,
                                    row.Cells[Schema.Sensor] as DataGridViewComboBoxCell);
                }
            }
        }

        /// <summary>
        /// The three channel ranges drive colour, locks and list contents: 1–13, 14–17 and 18–30. A
        /// number such as 0 or 31 matches none of them.
        /// </summary>
        private bool IsUnipolar(ChannelTemplate ct)
        {
            return ct.ChannelNumber > 0 && ct.ChannelNumber <= 13;
        }

        private bool IsBipolarChannels(ChannelTemplate ct)
        {
            return ct.ChannelNumber >= 14 && ct.ChannelNumber <= 17;
        }

        private bool IsRespiratoryChannels(ChannelTemplate ct)
        {
            return ct.ChannelNumber >= 18 && ct.ChannelNumber <= 30;
        }
        #endregion
       
        #region Form designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Column names used to look up row cells; each must equal the Name of a column added in
        /// InitializeComponent, or the cell lookup throws.
        /// </summary>
        private static class Schema
        {
            internal const string Check = "Check";
            internal const string ChannelNumber = "ChannelNumber";
            internal const string Label = "Label";
            internal const string Unit = "Unit";
            internal const string Type = "Type";
            internal const string Sensor = "Sensor";
            internal const string SamplingRate = "SamplingRate";
            internal const string IsBipolar = "IsBipolar";
            internal const string PowerlineFilter = "PowerlineFilter";
            internal const string Function = "Function";
            internal const string DCFilter = "DCFilter";
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorPSGAllChannelsPage));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._allChannelsGridView = new System.Windows.Forms.DataGridView();
            this.Check = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ChannelNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Label = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Sensor = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.SamplingRate = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.IsBipolar = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.PowerlineFilter = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DCFilter = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Function = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._allChannelsGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _allChannelsGridView
            // 
            this._allChannelsGridView.AllowUserToAddRows = false;
            this._allChannelsGridView.AllowUserToDeleteRows = false;
            this._allChannelsGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this._allChannelsGridView, "_allChannelsGridView");
            this._allChannelsGridView.BackgroundColor = System.Drawing.Color.White;
            this._allChannelsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._allChannelsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Check,
            this.ChannelNumber,
            this.Label,
            this.Unit,
            this.Type,
            this.Sensor,
            this.SamplingRate,
            this.IsBipolar,
            this.PowerlineFilter,
            this.DCFilter,
            this.Function});
            this._allChannelsGridView.GridColor = System.Drawing.Color.Gainsboro;
            this._allChannelsGridView.MultiSelect = false;
            this._allChannelsGridView.Name = "_allChannelsGridView";
            this._allChannelsGridView.RowHeadersVisible = false;
            this._allChannelsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._allChannelsGridView.ShowCellErrors = false;
            this._allChannelsGridView.ShowCellToolTips = false;
            this._allChannelsGridView.ShowEditingIcon = false;
            this._allChannelsGridView.ShowRowErrors = false;
            // 
            // Check
            // 
            this.Check.FillWeight = 91.37056F;
            resources.ApplyResources(this.Check, "Check");
            this.Check.Name = "Check";
            this.Check.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ChannelNumber
            // 
            resources.ApplyResources(this.ChannelNumber, "ChannelNumber");
            this.ChannelNumber.Name = "ChannelNumber";
            this.ChannelNumber.ReadOnly = true;
            this.ChannelNumber.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ChannelNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Label
            // 
            this.Label.FillWeight = 101.0787F;
            resources.ApplyResources(this.Label, "Label");
            this.Label.Name = "Label";
            // 
            // Unit
            // 
            resources.ApplyResources(this.Unit, "Unit");
            this.Unit.Name = "Unit";
            // 
            // Type
            // 
            this.Type.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Type.FillWeight = 101.0787F;
            this.Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.Type, "Type");
            this.Type.Name = "Type";
            // 
            // Sensor
            // 
            this.Sensor.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Sensor.FillWeight = 101.0787F;
            this.Sensor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.Sensor, "Sensor");
            this.Sensor.Name = "Sensor";
            // 
            // SamplingRate
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            this.SamplingRate.DefaultCellStyle = dataGridViewCellStyle1;
            this.SamplingRate.FillWeight = 101.0787F;
            this.SamplingRate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.SamplingRate, "SamplingRate");
            this.SamplingRate.Name = "SamplingRate";
            // 
            // IsBipolar
            // 
            this.IsBipolar.FillWeight = 101.0787F;
            resources.ApplyResources(this.IsBipolar, "IsBipolar");
            this.IsBipolar.Name = "IsBipolar";
            // 
            // PowerlineFilter
            // 
            this.PowerlineFilter.FillWeight = 101.0787F;
            resources.ApplyResources(this.PowerlineFilter, "PowerlineFilter");
            this.PowerlineFilter.Name = "PowerlineFilter";
            // 
            // DCFilter
            // 
            resources.ApplyResources(this.DCFilter, "DCFilter");
            this.DCFilter.Name = "DCFilter";
            // 
            // Function
            // 
            resources.ApplyResources(this.Function, "Function");
            this.Function.Name = "Function";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._allChannelsGridView);
            this.Name = "LorvitorPSGAllChannelsPage";
            this.Load += new System.EventHandler(this.LorvitorT1AllChannelsPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this._allChannelsGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Control fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView _allChannelsGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Check;
        private System.Windows.Forms.DataGridViewTextBoxColumn ChannelNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Label;
        private System.Windows.Forms.DataGridViewTextBoxColumn Unit;
        private System.Windows.Forms.DataGridViewComboBoxColumn Type;
        private System.Windows.Forms.DataGridViewComboBoxColumn Sensor;        
        private System.Windows.Forms.DataGridViewComboBoxColumn SamplingRate;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsBipolar;
        private System.Windows.Forms.DataGridViewCheckBoxColumn PowerlineFilter;
        private System.Windows.Forms.DataGridViewCheckBoxColumn DCFilter;
        private System.Windows.Forms.DataGridViewTextBoxColumn Function;
        

        #endregion

        #endregion
    }
}
