/*
 * A user control that edits periodogram power-band settings and writes every user change straight
 * into the derived signals it was given. On load it fills the band list from the workspace's
 * default power bands, then Initialize merges in and checks the bands of the first derived signal
 * and copies that signal's epoch, synchronize, relative and FFT order values into the controls.
 * Check-box, validation and button handlers then push values to each PeriodogramPowerbandsSignal,
 * or each IEpochSignal for the epoch duration. The checked list items always make up the signals'
 * power-band lists. The _isInUpdate flag stops the list's own filling from rewriting those lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.DataEngine.DerivedSignals.UI
{
    [DesignTimeVisible(false)]
    public partial class PeriodogramPowerBandsEditor : UserControl, IDerivedSignalEditor
    {
        /// <summary>
        /// Set through DerivedSignals; Initialize reads values only from element 0, while the
        /// handlers write to every matching element.
        /// </summary>
        private ISignal[] _signals;
        private TimeSpan _epochDuration = TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration);
        /// <summary>
        /// Used by Initialize to preset the synchronize check box before any value from a
        /// periodogram signal replaces it.
        /// </summary>
        private bool _synchronizeEpochs = true;
        /// <summary>
        /// When true, Load disables the epoch controls and Initialize keeps the externally set
        /// duration and synchronize flag instead of taking the signal's own.
        /// </summary>
        private bool _isFixedEpochDuration;
        /// <summary>
        /// True while the list is filled in code, so the ItemChecked and remove handlers skip
        /// UpdatePowerbands and leave the signals' band lists untouched.
        /// </summary>
        private bool _isInUpdate;
        /// <summary>
        /// Source of the default power bands read in Load.
        /// </summary>
        private IWorkspace _workspace;

        public PeriodogramPowerBandsEditor(IWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
        }

        //---------------------------------------------------------------------

        #region private methods

        private ListViewItem FindFromTag(DataDescription description)
        {
            // Linear scan in list order; the first item whose tag compares equal under
            // DataDescription.CompareTo wins, and null means no match.
            foreach (ListViewItem item in _powerbands.Items)
            {
                DataDescription d = item.Tag as DataDescription;

                if (description.CompareTo(d) == 0)
                {
                    return item;
                }
            }

            return null;
        }

        private void DFTPowerBandEditor_Load(object sender, EventArgs e)
        {
            _toolTip.SetToolTip(_addBandButton, Strings.Add);
            _toolTip.SetToolTip(_editBandButton, Strings.Edit);
            _toolTip.SetToolTip(_removeBandButton, Strings.Remove);

            // Raised before the list is filled so that adding or checking items here does not push
            // partial band sets to the signals.
            _isInUpdate = true;
            _epochDurationCombobox.Enabled = !_isFixedEpochDuration;
            _synchronizeEpochsCheckBox.Enabled = !_isFixedEpochDuration;

            // Default bands go in first and unchecked; Initialize then checks those that match the
            // signal's bands and adds any it lacks.
            DataDescription[] powerbands = _workspace.Application.Settings.Powerbands;

            foreach (DataDescription description in powerbands)
            {
                AddBand(description);
            }

            // Initialize clears _isInUpdate itself at its end, so the reset below only repeats
            // that state.
            Initialize();
            _isInUpdate = false;
        }

        private void UpdateFFTOrderLabel(Int32 order)
        {
            // The label shows 2 raised to the order, e.g. order 10 gives 1024 in the FFTSize
            // format; Math.Pow returns a double, which formats without decimals here.
            _fftSampleSizeLabel.Text = String.Format(Strings.FFTSize, Math.Pow(2, order));
        }

        private void _epochDurationCombobox_Validating(Object sender, CancelEventArgs e)
        {
            if (!String.IsNullOrEmpty(_epochDurationCombobox.Text))
            {
                // Text that cannot be parsed falls back to zero seconds, so it fails the positive
                // check below just as a zero or negative duration does.
                _epochDuration = Utilities.TextToTimeSpan(_epochDurationCombobox.Text, TimeSpan.FromSeconds(0));

                if (_epochDuration.TotalSeconds > 0)
                {
                    _errorProvider.Clear();
                    SetEpochDuration(_epochDuration);
                }
                else
                {
                    _errorProvider.SetError(_epochDurationCombobox, Strings.InvalidEpochDuration);
                    // Cancelling keeps focus on the combo box until a positive duration is
                    // entered.
                    e.Cancel = true;
                }
            }
            else
            {
                _errorProvider.SetError(_epochDurationCombobox, Strings.EpochDurationEmpty);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies to every signal that implements IEpochSignal, not only periodogram signals;
        /// signals without epochs are skipped, and a null array does nothing.
        /// </summary>
        private void SetEpochDuration(TimeSpan epochDuration)
        {
            if (_signals != null)
            {
                foreach (ISignal signal in _signals)
                {
                    IEpochSignal epoch = signal as IEpochSignal;

                    if (epoch != null)
                    {
                        epoch.EpochDuration = epochDuration;
                    }
                }
            }
        }

        #endregion //private methods

        #region IDerivedSignalEditor Members

        public void Apply()
        {
        }

        /// <summary>
        /// Write-only; stores the value for Initialize and at once pushes it to every epoch signal.
        /// </summary>
        public TimeSpan EpochDuration
        {
            set
            {
                _epochDuration = value;
                SetEpochDuration(_epochDuration);
            }
        }

        /// <summary>
        /// Stores the flag for Initialize and pushes the current epoch duration to every epoch
        /// signal again.
        /// </summary>
        public Boolean SynchronizeEpochs
        {
            set
            {
                _synchronizeEpochs = value;
                SetEpochDuration(_epochDuration);
            }
        }

        public ISignal[] DerivedSignals
        {
            set
            {
                _signals = value;
            }
        }

        public ISignal[] InputSignals
        {
            set
            {
            }
        }

        public Boolean IsFixedEpochDuration
        {
            set
            {
                _isFixedEpochDuration = value;
            }
        }

        /// <summary>
        /// Resets the controls from the stored fields, then, if the first derived signal is a
        /// periodogram signal, overrides them with that signal's values. Each band of the signal
        /// that already has a matching list item refreshes and checks that item; otherwise it is
        /// added checked.
        /// </summary>
        public void Initialize()
        {
            _isInUpdate = true;
            _epochDurationCombobox.Text = Utilities.TimespanToFormatText(_epochDuration, true);
            _synchronizeEpochsCheckBox.Checked = _synchronizeEpochs;

            if (_signals != null && _signals.Length > 0 && _signals[0] is PeriodogramPowerbandsSignal)
            {
                DataDescription[] descriptions = null;

                if (_signals[0] is IDataDescriptions)
                {
                    descriptions = ((IDataDescriptions)_signals[0]).Descriptions;
                }

                if (descriptions != null)
                {
                    foreach (DataDescription description in descriptions)
                    {
                        ListViewItem item = FindFromTag(description);

                        if (item != null)
                        {
                            UpdateBand(item, description);
                            item.Checked = true;
                        }
                        else
                        {
                            AddBand(description).Checked = true;
                        }
                    }
                }

                PeriodogramPowerbandsSignal signal = _signals[0] as PeriodogramPowerbandsSignal;

                if (signal != null)
                {
                    if (!_isFixedEpochDuration)
                    {
                        // Skipped for a fixed duration, so the combo box and check box keep the
                        // values set through EpochDuration and SynchronizeEpochs.
                        _epochDurationCombobox.Text = Utilities.TimespanToFormatText(signal.EpochDuration, true);
                        _synchronizeEpochsCheckBox.Checked = signal.Synchronize;
                    }

                    // If this changes the check state, the CheckedChanged handler runs during the
                    // update as well and copies the first signal's value to every periodogram
                    // signal, since that handler does not test _isInUpdate.
                    _relativeCheckBox.Checked = signal.Relative;
                    // Setting the text raises no validation; the label is refreshed directly so it
                    // matches the stored order.
                    _fftOrderTextBox.Text = signal.FFTOrder.ToString();
                    UpdateFFTOrderLabel(signal.FFTOrder);
                }
            }

            _isInUpdate = false;
        }

        /// <summary>
        /// Replaces the item's tag with the signal's description, so the item from the defaults now
        /// carries that instance, and refreshes only the range column; a null item is ignored.
        /// </summary>
        private void UpdateBand(ListViewItem item, DataDescription description)
        {
            String label = GetFrequencyString(description);

            if (item != null)
            {
                item.Tag = description;
                item.SubItems[1].Text = label;
            }
        }

        private void _relativeCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            if (_signals != null && _signals.Length > 0)
            {
                foreach (ISignal signal in _signals)
                {
                    if (signal is PeriodogramPowerbandsSignal)
                    {
                        ((PeriodogramPowerbandsSignal)signal).Relative = _relativeCheckBox.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts only integers of 3 or more, so the smallest FFT is 2^3 = 8 samples; e.g. "2"
        /// shows InvalidFFTOrder, "abc" shows InvalidNumber, and either keeps focus in the box.
        /// </summary>
        private void _fftOrderTextBox_Validating(Object sender, CancelEventArgs e)
        {
            Int32 order = 0;

            if (Int32.TryParse(_fftOrderTextBox.Text, out order))
            {
                if (order >= 3)
                {
                    _errorProvider.Clear();
                    UpdateFFTOrderLabel(order);

                    if (_signals != null && _signals.Length > 0)
                    {
                        foreach (ISignal signal in _signals)
                        {
                            if (signal is PeriodogramPowerbandsSignal)
                            {
                                ((PeriodogramPowerbandsSignal)signal).FFTOrder = order;
                            }
                        }
                    }
                }
                else
                {
                    _errorProvider.SetError(_fftOrderTextBox, Strings.InvalidFFTOrder);
                    e.Cancel = true;
                }
            }
            else
            {
                _errorProvider.SetError(_fftOrderTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }
        }

        #endregion //IDerivedSignalEditor Members

        /// <summary>
        /// Creates or refreshes the list item for a band and returns it so callers can check it. An
        /// existing match keeps its original tag and only gets a new name and range text. A new
        /// item gets three columns: name, range, and an empty color column drawn in
        /// _powerbands_DrawSubItem. Because the list sorts ascending, the new item may not land at
        /// the end.
        /// </summary>
        private ListViewItem AddBand(DataDescription description)
        {
            ListViewItem item = FindFromTag(description);
            String value = GetFrequencyString(description);

            if (item != null)
            {
                item.Name = description.Name;
                item.SubItems[1].Text = value;
            }
            else
            {
                item = _powerbands.Items.Add(description.Name);
                item.Tag = description;
                item.Name = description.Name;
                item.SubItems.Add(value);
                item.SubItems.Add(String.Empty);
            }

            return item;
        }

        private void _powerbands_DrawSubItem(Object sender, DrawListViewSubItemEventArgs e)
        {
            // Column 2 is drawn as a color swatch from the band's ForeColor; all other columns use
            // default drawing.
            if (e.ColumnIndex == 2)
            {
                DataDescription description = e.Item.Tag as DataDescription;

                if (description != null)
                {
                    // A square 2 pixels inset from top and bottom, centred across the column; e.g.
                    // bounds 60x20 give size 16 and indent 22, so the square fills (X+22, Y+2, 16,
                    // 16).
                    Int32 size = e.Bounds.Height - 4;
                    Int32 indent = (e.Bounds.Width - size) / 2;

                    Rectangle bounds = new Rectangle(e.Bounds.X + indent, e.Bounds.Y + 2, size, size);

                    using (SolidBrush brush = new SolidBrush(description.ForeColor))
                    {
                        e.Graphics.FillRectangle(brush, bounds);
                    }
                }
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        private void _powerbands_DrawColumnHeader(Object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Needed because OwnerDraw is on; the header is left to default drawing.
            e.DrawDefault = true;
        }

        private void _powerbands_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Edit and remove act only on the single selected item, since MultiSelect is off.
            Boolean enabled = _powerbands.SelectedItems.Count > 0;
            _removeBandButton.Enabled = enabled;
            _editBandButton.Enabled = enabled;
        }

        private void _addBandButton_Click(Object sender, EventArgs e)
        {
            // The dialog fills in this empty description and receives every current band, checked
            // or not.
            DataDescription description = new DataDescription();

            using (PowerBandSettings dialog = new PowerBandSettings(GetAllDescriptions(), true))
            {
                dialog.Description = description;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Checking the new item raises ItemChecked, which pushes the updated checked
                    // set to the signals unless an update is running.
                    AddBand(dialog.Description).Checked = true;
                }
            }
        }

        private void UpdateDefaultBands(DataDescription dataDescription)
        {
            if (_workspace != null)
            {
                List<DataDescription> defaultBands = new List<DataDescription>();
                defaultBands.AddRange(_workspace.Application.Settings.Powerbands);

                DataDescription description = defaultBands.Find(delegate(DataDescription item)
                {
                    return String.Compare(dataDescription.Name, item.Name, true) == 0;
                });

                if (description == null)
                {
                    defaultBands.Add(dataDescription);
                }
                else
                {
                    description.LowerBounds = dataDescription.LowerBounds;
                    description.UpperBounds = dataDescription.UpperBounds;
                    description.ForeColor = dataDescription.ForeColor;
                }

                _workspace.Application.Settings.Powerbands = defaultBands.ToArray();
            }
        }

        private void _editBandButton_Click(Object sender, EventArgs e)
        {
            if (_powerbands.SelectedItems.Count > 0)
            {
                DataDescription description = _powerbands.SelectedItems[0].Tag as DataDescription;

                if (description != null)
                {
                    using (PowerBandSettings dialog = new PowerBandSettings(GetAllDescriptions(), true))
                    {
                        dialog.Description = description;

                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                            // The item gets the dialog's description as its tag and new name and
                            // range text; the signals' band lists are not rebuilt here and stay as
                            // they are until the next check change or removal.
                            ListViewItem item = _powerbands.SelectedItems[0];
                            item.Text = dialog.Description.Name;
                            item.SubItems[1].Text = GetFrequencyString(dialog.Description);
                            item.Tag = dialog.Description;
                        }
                    }
                }
            }
        }

        private static String GetFrequencyString(DataDescription description)
        {
            return String.Format(Strings.RangeHz, description.LowerBounds, description.UpperBounds);
        }

        private void _removeBandButton_Click(Object sender, EventArgs e)
        {
            if (_powerbands.SelectedItems.Count > 0)
            {
                // Only the selected item is removed; the checked set is then pushed to the signals
                // again.
                _powerbands.SelectedItems[0].Remove();

                if (!_isInUpdate)
                {
                    UpdatePowerbands();
                }
            }
        }

        private void _powerbands_ItemChecked(Object sender, ItemCheckedEventArgs e)
        {
            if (!_isInUpdate)
            {
                UpdatePowerbands();
            }
        }

        /// <summary>
        /// Replaces the contents of each periodogram signal's Powerbands list with the checked
        /// descriptions, so the same description objects are shared by all those signals; nothing
        /// happens without signals.
        /// </summary>
        private void UpdatePowerbands()
        {
            if (_signals != null && _signals.Length > 0)
            {
                DataDescription[] descriptions = GetDescriptions();

                foreach (ISignal signal in _signals)
                {
                    if (signal is PeriodogramPowerbandsSignal)
                    {
                        ((PeriodogramPowerbandsSignal)signal).Powerbands.Clear();
                        ((PeriodogramPowerbandsSignal)signal).Powerbands.AddRange(descriptions);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the tags of checked items in the list's current order, which is ascending by
        /// item text.
        /// </summary>
        private DataDescription[] GetDescriptions()
        {
            List<DataDescription> descriptions = new List<DataDescription>();

            foreach (ListViewItem item in _powerbands.Items)
            {
                if (item.Checked)
                {
                    descriptions.Add((DataDescription)item.Tag);
                }
            }

            return descriptions.ToArray();
        }

        /// <summary>
        /// Like GetDescriptions but includes unchecked items; it gives the settings dialog the full
        /// set of bands.
        /// </summary>
        private DataDescription[] GetAllDescriptions()
        {
            List<DataDescription> descriptions = new List<DataDescription>();

            foreach (ListViewItem item in _powerbands.Items)
            {
                descriptions.Add((DataDescription)item.Tag);
            }

            return descriptions.ToArray();
        }

        /// <summary>
        /// Copies the check state to every periodogram signal; this also runs when Initialize sets
        /// the box in code.
        /// </summary>
        private void _synchronizeEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_signals != null && _signals.Length > 0)
            {
                foreach (ISignal signal in _signals)
                {
                    if (signal is PeriodogramPowerbandsSignal)
                    {
                        ((PeriodogramPowerbandsSignal)signal).Synchronize = _synchronizeEpochsCheckBox.Checked;
                    }
                }
            }
        }
    }
}
