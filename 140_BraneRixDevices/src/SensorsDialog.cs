/*
 * Lists the device manager's sensors in a grouped, searchable list and lets the user add, copy,
 * edit and remove them, saving each change and keeping the shared signal-label registry in step.
 * The known labels are built at construction and rebuilt after each save or removal. The list is
 * filled on Load and refilled once the search text has stopped changing for the timer's interval.
 * Adding, copying and editing all go through AddEditSensorDialog and then SaveSensor. Global
 * sensors can be copied, while the edit and remove links are disabled for them.
 */
#region namespace imports

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;

using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms.Settings;
using BraneRix.UI.Core;
using System;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace BraneRix.Devices
{
    public partial class SensorsDialog : DeviceManagementBaseDialog
    {
        #region private fields

        private readonly IApplication _application;

        #endregion

        #region constructors and finalizers

        /// <summary>
        ///     Initializes a new instance of the <see cref="SensorsDialog" /> class.
        /// </summary>
        public SensorsDialog(IApplication application)
        {
            InitializeComponent();
            _application = application;
            // PopulateKnownChannelLabels reads _application, so it has to run after the field is
            // set.
            PopulateKnownChannelLabels();
        }

        #endregion

        #region event handling

        /// <summary>
        ///     Handles the Load event of the SensorsDialog control.
        /// </summary>
        private void SensorsDialog_Load(object sender, EventArgs e)
        {
            // With nothing selected yet, UpdateButtons leaves the edit, remove and copy links
            // disabled.
            PopulateSensors();
            UpdateButtons();
        }

        #endregion

        #region private methods

        private void PopulateSensors()
        {
            // Without an application the list stays empty.
            if (_application != null)
            {
                // BeginUpdate and EndUpdate wrap the clear-and-refill so the list repaints once,
                // and the refill applies the current search filter through AddSensorToListView.
                _sensorsList.BeginUpdate();
                _sensorsList.Items.Clear();
                foreach (var sensor in _application.DeviceManager.Sensors.Items)
                    AddSensorToListView(sensor);
                _sensorsList.EndUpdate();
            }
        }

        private void AddSensorToListView(ISensor sensor)
        {
            // The filter is a case-insensitive substring match against name, label, main type,
            // subtype and category, and an empty term admits every sensor. For example, the term
            // "eeg" admits a sensor whose subtype contains "EEG" even if its label does not.
            var searchTerm = searchBox1.Text.ToLower();

            if (string.IsNullOrEmpty(searchTerm)
                || sensor.Name.ToLower().Contains(searchTerm)
                || sensor.Label.ToLower().Contains(searchTerm)
                || sensor.MainType.ToLower().Contains(searchTerm)
                || sensor.SubType.ToLower().Contains(searchTerm)
                || sensor.Category.ToLower().Contains(searchTerm))
            {
                // The item text is the label, and the five sub-items fill the remaining columns in
                // order: subtype, unit, auxiliary flag, bipolar flag, description. The Tag keeps
                // the sensor so that edit, copy and remove can get it back from the selection.
                var itm = _sensorsList.Items.Add(sensor.Label);
                itm.SubItems.Add(sensor.SubType);
                itm.SubItems.Add(sensor.Unit);
                itm.SubItems.Add(sensor.IsAuxilary ? Strings.Yes : Strings.No);
                itm.SubItems.Add(sensor.IsBipolar ? Strings.Yes : Strings.No);
                itm.SubItems.Add(sensor.Description);
                itm.Group = FindOrCreateGroupFromSensor(sensor);
                itm.Tag = sensor;
            }
        }

        private ListViewGroup FindOrCreateGroupFromSensor(ISensor sensor)
        {
            // Groups are keyed and titled by the category string, so sensors sharing a category
            // share one group and the first sensor of a new category creates it.
            return _sensorsList.Groups[sensor.Category] ?? _sensorsList.Groups.Add(sensor.Category, sensor.Category);
        }

        private void _addButton_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only on OK is the new sensor saved and then shown, and it is still subject to the
            // current search filter.
            using (var dlg = new AddEditSensorDialog(_application.SignalTypes.Types.ToList(), GetSensors()))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    SaveSensor(dlg.Sensor);
                    AddSensorToListView(dlg.Sensor);
                }
            }
        }

        private ISensor[] GetSensors()
        {
            return _application.DeviceManager.Sensors.Items;
        }

        private void _editButton_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EditSensor();
        }

        private void _sensorsList_DoubleClick(object sender, EventArgs e)
        {
            EditSensor();
        }

        private void EditSensor()
        {
            if (_sensorsList.SelectedItems.Count <= 0)
                return;

            var itm = _sensorsList.SelectedItems[0];
            var sensor = itm.Tag as ISensor;

            if (sensor == null || sensor.IsGlobal)
                return;

            // The dialog works on a clone, so cancelling leaves the listed sensor untouched.
            using (var dlg = new AddEditSensorDialog(_application.SignalTypes.Types.ToList(), _application.DeviceManager.Sensors.Items, sensor.Clone()))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    var sensorEdit = dlg.Sensor;
                    // The old sensor and its signal label are removed before SaveSensor, whose
                    // label rebuild then registers the edited sensor.
                    _application.DeviceManager.Sensors.Remove(sensor);
                    SignalType.RemoveSignalLabel(SignalType.Parse(sensor.MainType, sensor.SubType).ToString());
                    SaveSensor(sensorEdit);
                    itm.Group = FindOrCreateGroupFromSensor(sensorEdit);
                    itm.Tag = sensorEdit;
                    // SubItems[0] is the item's own text, so the label written on the next line
                    // replaces the name set here.
                    itm.Text = sensorEdit.Name;
                    itm.SubItems[0].Text = sensorEdit.Label;
                    itm.SubItems[1].Text = sensorEdit.SubType;
                    itm.SubItems[2].Text = sensorEdit.Unit;
                    itm.SubItems[3].Text = sensorEdit.IsAuxilary ? Strings.Yes : Strings.No;
                    itm.SubItems[4].Text = sensorEdit.IsBipolar ? Strings.Yes : Strings.No;
                    itm.SubItems[5].Text = sensorEdit.Description;
                }
            }
        }

        private void searchBox1_TextChanged(object sender, EventArgs e)
        {
            // Stop then Start restarts the countdown on each text change, so the list is refilled
            // only after the text stays unchanged for the timer's interval.
            _searchTimer.Stop();
            _searchTimer.Start();
        }

        private void _sensorsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            if (_sensorsList.SelectedItems.Count > 0)
            {
                // An item without a sensor tag counts as non-global, which leaves edit and remove
                // enabled but copying disabled.
                var sensor = _sensorsList.SelectedItems[0].Tag as ISensor;
                var isGlobal = false;
                if (sensor != null)
                    isGlobal = sensor.IsGlobal;
                _editLink.Enabled = !isGlobal;
                _removeLink.Enabled = !isGlobal;
                // Copying stays allowed for global sensors because the copy is made non-global.
                _newBasedOnLink.Enabled = sensor != null;
            }
            else
            {
                _editLink.Enabled = false;
                _removeLink.Enabled = false;
                _newBasedOnLink.Enabled = false;
            }
        }

        private void _searchTimer_Tick(object sender, EventArgs e)
        {
            _searchTimer.Stop();
            PopulateSensors();
        }

        private void _newBasedOnButton_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // This assumes a selection exists, since the link is enabled only while an item is
            // selected.
            var template = _sensorsList.SelectedItems[0].Tag as ISensor;
            if (template == null)
                return;

            // cloning
            template = template.Clone();
            // Clearing the global flag, label and name makes the copy open in the dialog as a new
            // sensor.
            template.IsGlobal = false;
            template.Label = string.Empty;
            template.Name = string.Empty;
            if (template.IsGlobal)
                return;

            using (var dlg = new AddEditSensorDialog(_application.SignalTypes.Types.ToList(), GetSensors(), template))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    var sensor = dlg.Sensor;
                    SaveSensor(sensor);
                    AddSensorToListView(sensor);
                }
            }
        }

        private void _removeLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Confirmation comes before the selection check, and the removal is saved immediately.
            if (MessageBoxEx.Show(Strings.DeleteSensorQuestion, Strings.DeleteSensor, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            if (_sensorsList.SelectedItems.Count <= 0)
                return;

            var itm = _sensorsList.SelectedItems[0];
            var sensor = itm.Tag as ISensor;
            _application.DeviceManager.Sensors.Remove(sensor);
            _application.DeviceManager.Sensors.Save();
            itm.Remove();

            // The removed sensor's label leaves the registry under its main-type and subtype key,
            // and the labels are then rebuilt from the remaining sensors.
            SignalType.RemoveSignalLabel(SignalType.Parse(sensor.MainType, sensor.SubType).ToString());
            PopulateKnownChannelLabels();
        }

        private void SaveSensor(ISensor sensor)
        {
            // The order is add, save, then rebuild labels, so the registry includes the new
            // sensor.
            _application.DeviceManager.Sensors.Add(sensor);
            _application.DeviceManager.Sensors.Save();
            PopulateKnownChannelLabels();
        }

        private void PopulateKnownChannelLabels()
        {
            // Channel templates come from three sources: the available PSG channels, every stored
            // template's channels, and one template built per sensor.
            var templ = LorvitorPSGDeviceUtilities.AvailableChannels().ToList();
            templ.AddRange(_application.DeviceManager.Templates.Items.SelectMany(a => a.Channels).ToList());
            templ.AddRange(_application.DeviceManager.Sensors.Items.Select(a => LorvitorPSGDeviceUtilities.CreateTemplate(string.Empty, a, 0)));

            // Also add other known labels
            SignalType.AddSignalLabel(SignalTypes.Saturation.FullType, Strings.Label_SpO2);
            SignalType.AddSignalLabel(SignalTypes.SaturationBB.FullType, Strings.Label_SpO2BB);
            SignalType.AddSignalLabel(SignalTypes.Pulse.FullType, Strings.Label_Pulse);
            SignalType.AddSignalLabel(SignalTypes.Pleth.FullType, Strings.Label_Pleth);

            SignalType.AddSignalLabel(SignalTypes.EtCO2.FullType, Strings.Label_EtCO2);
            SignalType.AddSignalLabel(SignalTypes.EtCO2_RR.FullType, Strings.Label_Resp_Rate);
            SignalType.AddSignalLabel(SignalTypes.EtCO2_Waveform.FullType, Strings.Label_CO2Waveform);

            SignalType.AddSignalLabel(SignalTypes.AbdomenBeltRaw.FullType, Strings.AbdomenRaw);
            SignalType.AddSignalLabel(SignalTypes.ThoraxBeltRaw.FullType, Strings.ThoraxRaw);
            SignalType.AddSignalLabel(SignalTypes.RawPressure.FullType, Strings.Label_RawPressure);
            // Raw nasal pressure and raw mask pressure both use the raw pressure label.
            SignalType.AddSignalLabel(SignalTypes.RawNasalPressure.FullType, Strings.Label_RawPressure);
            SignalType.AddSignalLabel(SignalTypes.RawMaskPressure.FullType, Strings.Label_RawPressure);

            // The collected templates go to the registry after the fixed labels have been added.
            SignalType.PopulateKnownSignalLabels(templ);
        }

        #endregion
    }
}
