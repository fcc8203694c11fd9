/*
 * Shows the device's fixed channel list in a grid, lets the user tick the channels to record and
 * edit some of their fields, and writes the ticked ones back into the context's recording template
 * when the page is left. Each activation rebuilds every row from
 * LorvitorPSGDeviceUtilities.AvailableChannels as unticked and read-only. It then overlays each
 * channel already in the recording template, matched by channel number, as ticked and editable.
 * The row colour, which cells stay editable and which choices a combo cell offers all depend on
 * the channel-number range: 1–13, 14–17 or 18–30. The _inUpdate flag is raised around the code's
 * own fills so the CellValueChanged handler reacts only to user edits, and each row's Tag holds
 * the ChannelTemplate whose values it shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.A1
{
    public class LorvitorPSGAllChannelsPage : WizardPage
    {
        /// <summary>
        /// Column names used as cell keys; each value must equal the Name given to a column in
        /// InitializeComponent, or the string indexer on Cells cannot find the column.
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
            internal const string Function = "Function";
            internal const string DCFilter = "DCFilter";
        }

        private readonly DeviceUIContext _context;
        /// <summary>
        /// Main signal type names, read once from the context at construction; PopulateTypeComboBox
        /// offers them on rows in the 14–17 range.
        /// </summary>
        private readonly string[] _mainTypes;
        /// <summary>
        /// Set while the code itself fills or changes cells, so
        /// _allChannelsGridView_CellValueChanged ignores those changes.
        /// </summary>
        private bool _inUpdate;

        private IContainer components;
        private DataGridView _allChannelsGridView;
        private DataGridViewCheckBoxColumn Check;
        private DataGridViewTextBoxColumn ChannelNumber;
        private DataGridViewTextBoxColumn Label;
        private DataGridViewTextBoxColumn Unit;
        private DataGridViewComboBoxColumn Type;
        private DataGridViewComboBoxColumn Sensor;
        private DataGridViewComboBoxColumn SamplingRate;
        private DataGridViewCheckBoxColumn IsBipolar;
        private DataGridViewCheckBoxColumn PowerlineFilter;
        private DataGridViewCheckBoxColumn DCFilter;
        private DataGridViewTextBoxColumn Function;

        public LorvitorPSGAllChannelsPage(DeviceUIContext context)
        {
            InitializeComponent();
            Title = Strings.AllChannels;
            _inUpdate = false;
            Description = Strings.LorvitorA1_ModifyAndSelectChannels;
            _context = context;

            _mainTypes = _context.SignalTypes.MainTypes;
        }

        /// <summary>
        /// The handler is attached only after the first fill, so building the rows here does not
        /// raise it; later fills rely on _inUpdate instead.
        /// </summary>
        private void LorvitorT1AllChannelsPage_Load(object sender, EventArgs e)
        {

            PopulateFixedChannels();
            UpdateChannelStatus();


            _allChannelsGridView.CellValueChanged += _allChannelsGridView_CellValueChanged;
        }
        /// <summary>
        /// Rebuilds the grid on each activation so it reflects changes made to the recording
        /// template since this page was last shown.
        /// </summary>
        public override void OnSetActive()
        {
            PopulateFixedChannels();
            UpdateChannelStatus();
        }
        /// <summary>
        /// Writes the grid back into the recording template: for each row, the channel with that
        /// number is removed and, if the row is ticked, re-added with the row's values, so unticked
        /// channels drop out of the template.
        /// </summary>
        public override void OnKillActive()
        {
            foreach (DataGridViewRow row in _allChannelsGridView.Rows)
            {
                ChannelTemplate ct = row.Tag as ChannelTemplate;

                // Prefer the instance already in the recording template, so edits land on that
                // object rather than on the fixed template from AvailableChannels.
                ChannelTemplate ctCopy = _context.RecordingTemplate.Channels.Find(ct.ChannelNumber);
                if (ctCopy != null)
                {
                    ct = ctCopy;
                }

                bool isUsed = (bool)row.Cells[Schema.Check].Value;

                // Removing before adding means the updated template takes the place of any earlier
                // entry for this channel number.
                _context.RecordingTemplate.Channels.Remove(ct.ChannelNumber);
                if (isUsed)
                {
                    UpdateChannelTemplate(row, ct);
                    _context.RecordingTemplate.Channels.Add(ct);
                }
            }
        }

        /// <summary>
        /// Copies the editable cell values onto the template; the sampling rate goes from its "N
        /// Hz" display text back to a number, and the type is rebuilt from the Type and Sensor
        /// cells.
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
        /// Combines the Type and Sensor cell texts into a SignalType; a null or empty cell is
        /// passed to SignalType.Parse as an empty string.
        /// </summary>
        private SignalType GetSignalType(DataGridViewRow row)
        {
            string mainType = row.Cells[Schema.Type].Value as string;
            string subType = row.Cells[Schema.Sensor].Value as string;

            if (String.IsNullOrEmpty(mainType))
            {
                mainType = String.Empty;
            }

            if (String.IsNullOrEmpty(subType))
            {
                subType = String.Empty;
            }
            return SignalType.Parse(mainType, subType);
        }
        /// <summary>
        /// Reads the integer before the first space of a "N Hz" string, e.g. "200 Hz" gives 200.
        /// Text with no space, a leading space, or a non-integer prefix such as "12.5 Hz" falls
        /// back to 1.0.
        /// </summary>
        private double ParseSamplingRate(string samplingRateString)
        {
            int i = samplingRateString.IndexOf(" ");
            if (i > 0)
            {
                int samplingRate;
                if (int.TryParse(samplingRateString.Substring(0, i), out samplingRate))
                {
                    return samplingRate;
                }
            }
            // if sampling rate is not found
            return 1.0;
        }

        /// <summary>
        /// Unticks every row, then for each channel in the recording template refills its row with
        /// that template's values as ticked and editable; channels whose number has no row in the
        /// grid are skipped.
        /// </summary>
        private void UpdateChannelStatus()
        {
            _inUpdate = true;

            // Reset all to unchecked:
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
        /// Linear search by channel number over the row tags; the first match wins, and null means
        /// no fixed row has that number.
        /// </summary>
        private DataGridViewRow FindRowForChannel(ChannelTemplate ct)
        {
            foreach (DataGridViewRow row in _allChannelsGridView.Rows)
            {
                if (row.Tag is ChannelTemplate && ((ChannelTemplate)row.Tag).ChannelNumber == ct.ChannelNumber)
                {
                    return row;
                }
            }
            return null;
        }
        private void ResetAllChannels()
        {
            foreach (DataGridViewRow row in _allChannelsGridView.Rows)
            {
                row.Cells[Schema.Check].Value = false;
            }
        }

        /// <summary>
        /// Clears the grid and adds one unticked, read-only row for each channel that
        /// AvailableChannels returns, in that order.
        /// </summary>
        private void PopulateFixedChannels()
        {
            _allChannelsGridView.Rows.Clear();

            List<ChannelTemplate> channels = new List<ChannelTemplate>();
            channels.AddRange(LorvitorPSGDeviceUtilities.AvailableChannels());

            _inUpdate = true;
            foreach (ChannelTemplate ct in channels)
            {
                AddChannelToListView(ct, false);
            }
            _inUpdate = false;
        }

        /// <summary>
        /// The type, sensor and sampling-rate items are filled first; UpdateRow then selects the
        /// template's values among them.
        /// </summary>
        private void AddChannelToListView(ChannelTemplate template, bool isExisting)
        {
            int index = _allChannelsGridView.Rows.Add();
            DataGridViewRow dataGridRow = _allChannelsGridView.Rows[index];
            PopulateTypeComboBox(template, dataGridRow.Cells[Schema.Type] as DataGridViewComboBoxCell);
            PopulateSensorComboBox(template, template.Type.MainType, dataGridRow.Cells[Schema.Sensor] as DataGridViewComboBoxCell);

            PopulateSamplingRateComboBox(template, dataGridRow.Cells[Schema.SamplingRate] as DataGridViewComboBoxCell);

            UpdateRow(template, dataGridRow, isExisting);
        }
        /// <summary>
        /// A row that is not existing stays read-only apart from its tick box, which is always left
        /// editable so the user can turn the channel on.
        /// </summary>
        private void UpdateRow(ChannelTemplate template, DataGridViewRow row, bool existingTemplate)
        {
            row.Height = 20;
            row.ReadOnly = !existingTemplate;
            row.Cells[Schema.Check].ReadOnly = false;

            // Set Values
            row.Cells[Schema.Check].Value = existingTemplate;
            row.Cells[Schema.ChannelNumber].Value = template.ChannelNumber.ToString();

            row.Cells[Schema.Label].Value = template.Label;
            row.Cells[Schema.Unit].Value = template.Unit;

            // these might not be part of the list - add them to the list as needed
            SelectMainType(row.Cells[Schema.Type] as DataGridViewComboBoxCell, template);
            SelectSubType(row.Cells[Schema.Sensor] as DataGridViewComboBoxCell, template);
            SelectSamplingRate(row.Cells[Schema.SamplingRate] as DataGridViewComboBoxCell, template);

            row.Cells[Schema.IsBipolar].Value = template.IsBipolar;
            row.Cells[Schema.Function].Value = template.Function;

            // OnKillActive and the change handler read this tag back, so it is set to the template
            // whose values the row now shows.
            row.Tag = template;
            SetBackColor(row, template);

            // Sensor items are rebuilt after the values are set: on 14–17 rows the list follows
            // the main type's sub types, elsewhere it holds only the template's own sub type.
            PopulateSensorComboBox(template, template.Type.MainType, row.Cells[Schema.Sensor] as DataGridViewComboBoxCell);

            // Only ticked rows get the per-range cell locks; unticked rows are already read-only
            // as a whole.
            if (existingTemplate)
            {
                SetRowState(template, row);
            }
        }
        /// <summary>
        /// Adds the main type to the items if absent before selecting it, since a combo cell whose
        /// value is not among its items raises a DataError.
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
        /// <summary>
        /// Same add-if-missing selection for the sampling rate, compared by its formatted text,
        /// e.g. 200.0 becomes "200 Hz".
        /// </summary>
        private void SelectSamplingRate(DataGridViewComboBoxCell comboBoxCell, ChannelTemplate template)
        {
            string samplingRateString = GetSamplingRateString(template.SamplingRate);
            if (!comboBoxCell.Items.Contains(samplingRateString))
            {
                comboBoxCell.Items.Add(samplingRateString);
            }
            comboBoxCell.Value = samplingRateString;
        }
        /// <summary>
        /// Formats with no decimals, so 199.7 becomes "200 Hz"; ParseSamplingRate reads this form
        /// back.
        /// </summary>
        private string GetSamplingRateString(double samplingRate)
        {
            return string.Format("{0:F0} Hz", samplingRate);
        }
        /// <summary>
        /// Tints the row by channel range with a pale colour, using 245 in two channels and 255 in
        /// the third: blue for 1–13, green for 14–17, red for 18–30. Other numbers keep the default
        /// colour.
        /// </summary>
        private void SetBackColor(DataGridViewRow row, ChannelTemplate template)
        {
            if (template == null || row == null)
            {
                return;
            }
            int offset = 245;
            if (IsUnipolar(template))
            {
                row.DefaultCellStyle.BackColor = Color.FromArgb(offset, offset, 255);
            }
            else if (IsBipolarChannels(template))
            {
                row.DefaultCellStyle.BackColor = Color.FromArgb(offset, 255, offset);
            }
            else if (IsRespiratoryChannels(template))
            {
                row.DefaultCellStyle.BackColor = Color.FromArgb(255, offset, offset);
            }
        }
        /// <summary>
        /// Locks cells on a ticked row by range: 1–13 and 18–30 lock unit, type, sensor, bipolar
        /// flag, DC filter and sampling rate, leaving label and function editable. 14–17 lock only
        /// the bipolar flag and sampling rate, so type and sensor can still be changed there.
        /// </summary>
        private void SetRowState(ChannelTemplate template, DataGridViewRow row)
        {
            if (template == null || row == null)
            {
                return;
            }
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
        /// Rows in 14–17 get the full main-type list, plus the template's own type if it is
        /// missing; other rows get just the template's type, so their choice is fixed.
        /// </summary>
        private void PopulateTypeComboBox(ChannelTemplate template, DataGridViewComboBoxCell comboBoxCell)
        {
            if (template == null || comboBoxCell == null)
            {
                return;
            }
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
        /// Returns without change when the main type is null or empty. For 14–17 rows the items are
        /// the sub types the context's signal types list for mainType, plus the template's sub
        /// type, which is selected; other rows get only the template's sub type.
        /// </summary>
        private void PopulateSensorComboBox(ChannelTemplate template, string mainType, DataGridViewComboBoxCell comboBoxCell)
        {
            if (template == null || comboBoxCell == null || String.IsNullOrEmpty(mainType))
            {
                return;
            }
            if (IsBipolarChannels(template))
            {
                // it's a bipolar channel
                // provide a list of available sensor types based on the channel type
                comboBoxCell.Items.Clear();
                string[] items = _context.SignalTypes.FindSubTypes(mainType);
                if (items.Length > 0)
                {
                    comboBoxCell.Items.AddRange(items);
                }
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

        /// <summary>
        /// Offers "200 Hz" on 1–13 and 14–17 rows and the template's own rate on 18–30 rows, then
        /// adds the template's rate if absent and selects it. For example, a 1–13 template at 500
        /// ends with "200 Hz" and "500 Hz", with "500 Hz" selected.
        /// </summary>
        private void PopulateSamplingRateComboBox(ChannelTemplate template, DataGridViewComboBoxCell comboBoxCell)
        {
            if (template == null || comboBoxCell == null)
            {
                return;
            }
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
            {
                comboBoxCell.Items.Add(samplingRateString);
            }
            comboBoxCell.Value = samplingRateString;

        }

        /// <summary>
        /// Ticking a row makes it editable and reapplies the range locks; unticking makes it
        /// read-only again except for the tick box. Changing Type on a 14–17 row rebuilds its
        /// sensor list for the new main type and selects the template's stored sub type, adding it
        /// if needed.
        /// </summary>
        private void _allChannelsGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_inUpdate)
            {
                return;
            }

            DataGridViewRow row = _allChannelsGridView.Rows[e.RowIndex];

            ChannelTemplate ct = row.Tag as ChannelTemplate;

            if (row.Cells[Schema.Check].ColumnIndex == e.ColumnIndex)
            {
                bool isChecked = (bool)row.Cells[Schema.Check].Value;
                if (isChecked)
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
                if (ct != null && IsBipolarChannels(ct))
                {
                    PopulateSensorComboBox(ct, row.Cells[Schema.Type].Value as string, row.Cells[Schema.Sensor] as DataGridViewComboBoxCell);
                }
            }
        }

        /// <summary>
        /// These channel-number ranges decide colour, locks and combo items; 0, negative numbers
        /// and numbers above 30 match none of the three.
        /// </summary>
        bool IsUnipolar(ChannelTemplate ct)
        {
            var cn = ct.ChannelNumber;
            return cn > 0 && cn <= 13;
        }
        bool IsBipolarChannels(ChannelTemplate ct)
        {
            var cn = ct.ChannelNumber;
            return cn >= 14 && cn <= 17;
        }
        bool IsRespiratoryChannels(ChannelTemplate ct)
        {
            var cn = ct.ChannelNumber;
            return cn >= 18 && cn <= 30;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid and its eleven columns, whose Name values are the keys in Schema. Users
        /// cannot add, delete or resize rows, so the rows come only from PopulateFixedChannels. The
        /// Load event is wired to LorvitorT1AllChannelsPage_Load here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LorvitorPSGAllChannelsPage));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this._allChannelsGridView = new DataGridView();
            this.Check = new DataGridViewCheckBoxColumn();
            this.ChannelNumber = new DataGridViewTextBoxColumn();
            this.Label = new DataGridViewTextBoxColumn();
            this.Unit = new DataGridViewTextBoxColumn();
            this.Type = new DataGridViewComboBoxColumn();
            this.Sensor = new DataGridViewComboBoxColumn();
            this.SamplingRate = new DataGridViewComboBoxColumn();
            this.IsBipolar = new DataGridViewCheckBoxColumn();
            this.PowerlineFilter = new DataGridViewCheckBoxColumn();
            this.DCFilter = new DataGridViewCheckBoxColumn();
            this.Function = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this._allChannelsGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _allChannelsGridView
            // 
            this._allChannelsGridView.AllowUserToAddRows = false;
            this._allChannelsGridView.AllowUserToDeleteRows = false;
            this._allChannelsGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this._allChannelsGridView, "_allChannelsGridView");
            this._allChannelsGridView.BackgroundColor = Color.White;
            this._allChannelsGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._allChannelsGridView.Columns.AddRange(new DataGridViewColumn[] {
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
            this._allChannelsGridView.GridColor = Color.Gainsboro;
            this._allChannelsGridView.MultiSelect = false;
            this._allChannelsGridView.Name = "_allChannelsGridView";
            this._allChannelsGridView.RowHeadersVisible = false;
            this._allChannelsGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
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
            this.Check.Resizable = DataGridViewTriState.False;
            // 
            // ChannelNumber
            // 
            resources.ApplyResources(this.ChannelNumber, "ChannelNumber");
            this.ChannelNumber.Name = "ChannelNumber";
            this.ChannelNumber.ReadOnly = true;
            this.ChannelNumber.Resizable = DataGridViewTriState.False;
            this.ChannelNumber.SortMode = DataGridViewColumnSortMode.NotSortable;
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
            this.Type.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Type.FillWeight = 101.0787F;
            this.Type.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.Type, "Type");
            this.Type.Name = "Type";
            // 
            // Sensor
            // 
            this.Sensor.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Sensor.FillWeight = 101.0787F;
            this.Sensor.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.Sensor, "Sensor");
            this.Sensor.Name = "Sensor";
            // 
            // SamplingRate
            // 
            dataGridViewCellStyle1.BackColor = Color.White;
            this.SamplingRate.DefaultCellStyle = dataGridViewCellStyle1;
            this.SamplingRate.FillWeight = 101.0787F;
            this.SamplingRate.FlatStyle = FlatStyle.Flat;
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
            // LorvitorPSGAllChannelsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._allChannelsGridView);
            this.Name = "LorvitorPSGAllChannelsPage";
            this.Load += new EventHandler(this.LorvitorT1AllChannelsPage_Load);
            ((ISupportInitialize)(this._allChannelsGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
