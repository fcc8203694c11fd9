/*
 * Lets the user edit the epoch duration, epoch synchronization, FFT order, relative flag and a
 * checkable list of power bands. Each edit is written straight into the derived signals, mostly
 * into those that are PeriodogramPowerbandsSignal; nothing waits for Apply. The DerivedSignals and
 * IsFixedEpochDuration setters must run before the control loads, because Load and Initialize read
 * them. Load adds the constructor's bands unchecked, and Initialize then checks the bands the
 * first derived signal already uses. While the list is filled from code, _isInUpdate stops the
 * check handlers from rewriting the signals' band lists with a partial set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Controls;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.SystemUtilities;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
	/// <summary>
	/// DFT power bands editor UI control
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class PeriodogramPowerBandsEditor : UserControl, IDerivedSignalEditor
	{
		/// <summary>
		/// Starts from the shared default and is replaced by the EpochDuration setter or by a valid
		/// entry in the combobox.
		/// </summary>
		private TimeSpan _epochDuration = TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration);
		/// <summary>
		/// Initialize uses this only to set the checkbox, and the first periodogram signal's own
		/// Synchronize value overrides it unless the epoch duration is fixed.
		/// </summary>
		private bool _synchronizeEpochs = true;
		private ISignal[] _signals;
		private bool _isFixedEpochDuration;
		/// <summary>
		/// Set while items are added or checked from code, so _powerbands_ItemChecked and
		/// _removeBandButton_Click skip UpdatePowerbands until the list is complete.
		/// </summary>
		private bool _isInUpdate;
		/// <summary>
		/// Offered bands that the user can check. They are added to the list unchecked before
		/// Initialize checks the ones the signal already holds.
		/// </summary>
		private PowerbandDescription[] _loadedPowerbands;

		/// <summary>
		/// Creates new PeriodogramPowerBandsEditor UI control
		/// associated with the specified powerband (frequency bins) array
		/// </summary>
		/// <param name="powerbands"> </param>
		public PeriodogramPowerBandsEditor(PowerbandDescription[] powerbands)
		{
			InitializeComponent();
			_loadedPowerbands = powerbands;

		}

		/// <summary>
		/// Walks the items in order and returns the first whose Tag compares equal by CompareTo, or
		/// null if none does.
		/// </summary>
		private ListViewItem FindFromTag(PowerbandDescription description)
		{
			foreach (ListViewItem item in _powerbands.Items)
				if (description.CompareTo(item.Tag as PowerbandDescription) == 0)
					return item;
			return null;
		}

		/// <summary>
		/// The bands must be added before Initialize runs, so that FindFromTag finds the signal's
		/// bands among them and checks them instead of adding a second item.
		/// </summary>
		private void DFTPowerBandEditor_Load(object sender, EventArgs e)
		{
			_toolTip.SetToolTip(_addBandButton, Strings.Add);
			_toolTip.SetToolTip(_editBandButton, Strings.Edit);
			_toolTip.SetToolTip(_removeBandButton, Strings.Remove);
			_isInUpdate = true;

			_epochDurationCombobox.Enabled = !_isFixedEpochDuration;
			_synchronizeEpochsCheckBox.Enabled = !_isFixedEpochDuration;
			foreach (PowerbandDescription description in _loadedPowerbands)
				AddBand(description);

			Initialize();

			_isInUpdate = false;
		}

		private void UpdateFFTOrderLabel(int order)
		{
			// The FFT size is two raised to the order, so an order of 10 shows 1024.
			_fftSampleSizeLabel.Text = string.Format(CultureInfo.CurrentCulture, Strings.FFTSize, Math.Pow(2, order));
		}


		/// <summary>
		/// Cancelling keeps the focus on the combobox until a positive duration is entered, and a
		/// valid entry goes to every IEpochSignal.
		/// </summary>
		private void _epochDurationCombobox_Validating(object sender, CancelEventArgs e)
		{
			if (string.IsNullOrEmpty(_epochDurationCombobox.Text))
			{
				_errorProvider.SetError(_epochDurationCombobox, Strings.EpochDurationEmpty);
				e.Cancel = true;
				return;
			}

			// Zero is passed as the second argument, so any result of zero or less is rejected
			// below, whatever caused it.
			_epochDuration = TimeSpanUtils.TextToTimeSpan(_epochDurationCombobox.Text, TimeSpan.FromSeconds(0));
			if (_epochDuration.TotalSeconds <= 0)
			{
				_errorProvider.SetError(_epochDurationCombobox, Strings.InvalidEpochDuration);
				e.Cancel = true;
				return;
			}

			// Clear removes the error from every control this provider tracks, including the FFT
			// order box.
			_errorProvider.Clear();
			SetEpochDuration(_epochDuration);
		}

		/// <summary>
		/// Signals that do not implement IEpochSignal are skipped, and a null array does nothing.
		/// </summary>
		private void SetEpochDuration(TimeSpan epochDuration)
		{
			if (_signals != null)
			{
				foreach (ISignal signal in _signals)
				{
					var epochSignal = signal as IEpochSignal;
					if (epochSignal != null)
					{
						epochSignal.EpochDuration = epochDuration;
					}
				}
			}
		}

		/// <summary>
		/// Applies the changes.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>
		/// Epoch duration to be set for signals.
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
		/// Value indicating whether to synchronize epochs or not
		/// </summary>
		public bool SynchronizeEpochs
		{
			set
			{
				_synchronizeEpochs = value;
				// This sends the current duration again, and the stored flag is read later only by
				// Initialize.
				SetEpochDuration(_epochDuration);
			}
		}

		/// <summary>
		/// Specifies derived signals on which the editor is associated with.
		/// </summary>
		public ISignal[] DerivedSignals { set { _signals = value; } }

		/// <summary>
		/// Specifies input signals to the derived ones on which the editor is associated with.
		/// </summary>
		public ISignal[] InputSignals { set { } }

		/// <summary>
		/// Specifies whether epoch duration can be changed.
		/// </summary>
		public bool IsFixedEpochDuration { set { _isFixedEpochDuration = value; } }

		/// <summary>
		/// Initializes the UI
		/// </summary>
		public void Initialize()
		{
			_isInUpdate = true;
			_epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(_epochDuration, true);
			_synchronizeEpochsCheckBox.Checked = _synchronizeEpochs;
			// Only the first derived signal is read, and its bands and settings fill the UI for
			// all of them.
			if (_signals != null && _signals.Length > 0 && _signals[0] is PeriodogramPowerbandsSignal)
			{
				PowerbandDescription[] powerbands = null;
				if (_signals[0] is IPowerbandDescriptions)
					powerbands = ((IPowerbandDescriptions)_signals[0]).Descriptions;
				if (null != powerbands)
				{
					foreach (var description in powerbands)
					{
						// A matching item gets the signal's description as its Tag, and an
						// unmatched band is appended. Both are checked while _isInUpdate holds, so
						// the signals are not rewritten.
						var item = FindFromTag(description);
						if (item != null)
						{
							UpdateBand(item, description);
							item.Checked = true;
						}
						else
						{
							var addedItem = AddBand(description);
							addedItem.Checked = true;
						}
					}
				}

				var signal = _signals[0] as PeriodogramPowerbandsSignal;
				if (signal != null)
				{
					// With a fixed duration the combobox keeps showing _epochDuration rather than
					// the signal's own value.
					if (!_isFixedEpochDuration)
					{
						_epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(signal.EpochDuration, true);
						_synchronizeEpochsCheckBox.Checked = signal.Synchronize;
					}

					_relativeCheckBox.Checked = signal.Relative;
					_fftOrderTextBox.Text = signal.FFTOrder.ToString();
					UpdateFFTOrderLabel(signal.FFTOrder);
				}
			}
			_isInUpdate = false;
		}

		/// <summary>
		/// Only the Tag and the range text change, and the displayed name stays as it was.
		/// </summary>
		private void UpdateBand(ListViewItem item, PowerbandDescription description)
		{
			var text = GetFrequencyString(description);
			if (item != null)
			{
				item.Tag = description;
				item.SubItems[1].Text = text;
			}
		}

		private void _relativeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_signals != null && _signals.Length > 0)
				foreach (ISignal signal in _signals)
				{
					if (signal is PeriodogramPowerbandsSignal)
						((PeriodogramPowerbandsSignal)signal).Relative = _relativeCheckBox.Checked;
				}
		}

		/// <summary>
		/// Integers of 3 or more are accepted. For example, "2" is rejected and "12" shows 4096 and
		/// sets FFTOrder 12 on every periodogram signal.
		/// </summary>
		private void _fftOrderTextBox_Validating(object sender, CancelEventArgs e)
		{
			int i;
			if (int.TryParse(_fftOrderTextBox.Text, out i))
			{
				if (i < 3)
				{
					_errorProvider.SetError(_fftOrderTextBox, Strings.InvalidFFTOrder);
					e.Cancel = true;
					return;
				}

				_errorProvider.Clear();
				UpdateFFTOrderLabel(i);
				if (_signals != null && _signals.Length > 0)
				{
					foreach (var signal in _signals)
					{
						if (signal is PeriodogramPowerbandsSignal)
							((PeriodogramPowerbandsSignal)signal).FFTOrder = i;
					}
				}
			}
			else
			{
				_errorProvider.SetError(_fftOrderTextBox, Strings.InvalidNumber);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// When an equal band is already listed, only its Name and range text are refreshed.
		/// Otherwise a new item gets three cells: name, range and an empty cell that the owner-draw
		/// handler fills with the colour.
		/// </summary>
		private ListViewItem AddBand(PowerbandDescription description)
		{
			var item = FindFromTag(description);
			var text = GetFrequencyString(description);
			if (item != null)
			{
				item.Name = description.Name;
				item.SubItems[1].Text = text;
			}
			else
			{
				item = _powerbands.Items.Add(description.Name);
				item.Tag = description;
				item.Name = description.Name;
				item.SubItems.Add(text);
				item.SubItems.Add(string.Empty); // place holder for color
			}
			return item;
		}

		/// <summary>
		/// The colour cell gets a square with a side of row height minus 4, centred across the cell
		/// and 2 pixels from the top. For example, a 60×20 cell gives a 16-pixel square at offset
		/// (22, 2).
		/// </summary>
		private void _powerbands_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			if (e.ColumnIndex == 2)
			{
				var description = e.Item.Tag as PowerbandDescription;
				if (description != null)
				{
					int height = e.Bounds.Height - 4;
					int left = (e.Bounds.Width - height) / 2;
					var colorBounds = new Rectangle(e.Bounds.X + left, e.Bounds.Y + 2, height, height);
					using (SolidBrush brush = new SolidBrush(description.ForeColor))
					{
						e.Graphics.FillRectangle(brush, colorBounds);
					}
				}
			}
			else
			{
				e.DrawDefault = true;
			}
		}

		/// <summary>
		/// With OwnerDraw on, the headers still need this handler to be drawn the default way.
		/// </summary>
		private void _powerbands_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}

		private void _powerbands_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool selected = (_powerbands.SelectedItems.Count > 0);
			_removeBandButton.Enabled = selected;
			_editBandButton.Enabled = selected;
		}

		/// <summary>
		/// The dialog receives every listed band, checked or not. Checking the new item raises
		/// ItemChecked, which rebuilds the signals' band lists.
		/// </summary>
		private void _addBandButton_Click(object sender, EventArgs e)
		{
			var newDescription = new PowerbandDescription();
			using (var dialog = new PowerBandSettings(GetAllDescriptions(), true))
			{
				dialog.Description = newDescription;
				if (DialogResult.OK == dialog.ShowDialog(this))
				{
					AddBand(dialog.Description).Checked = true;
				}
			}
		}

		/// <summary>
		/// Only the selected item's name, range text and Tag change here. The signals receive the
		/// edited band on the next UpdatePowerbands call.
		/// </summary>
		private void _editBandButton_Click(object sender, EventArgs e)
		{
			if (_powerbands.SelectedItems.Count > 0)
			{
				var description = _powerbands.SelectedItems[0].Tag as PowerbandDescription;
				if (description != null)
				{
					using (var dialog = new PowerBandSettings(GetAllDescriptions(), true))
					{
						dialog.Description = description;
						if (DialogResult.OK == dialog.ShowDialog(this))
						{
							var item = _powerbands.SelectedItems[0];
							item.Text = dialog.Description.Name;
							item.SubItems[1].Text = GetFrequencyString(dialog.Description);
							item.Tag = dialog.Description;
						}
					}
				}
			}
		}

		private static string GetFrequencyString(PowerbandDescription description)
		{
			return string.Format(CultureInfo.CurrentCulture, Strings.RangeHz, description.LowerBounds, description.UpperBounds);
		}

		private void _removeBandButton_Click(object sender, EventArgs e)
		{
			if (_powerbands.SelectedItems.Count > 0)
			{
				// The signals' band lists are then rebuilt from the checked items that remain.
				_powerbands.SelectedItems[0].Remove();
				if (!_isInUpdate)
					UpdatePowerbands();
			}
		}

		private void _powerbands_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (!_isInUpdate)
				UpdatePowerbands();
		}

		/// <summary>
		/// Each periodogram signal's Powerbands is emptied and refilled with the checked bands in
		/// list order, and the same description objects are shared by all signals.
		/// </summary>
		private void UpdatePowerbands()
		{
			if (_signals == null || _signals.Length == 0) return;
			var powerbands = this.GetDescriptions();
			foreach (var signal in _signals)
			{
				if (signal is PeriodogramPowerbandsSignal)
				{
					((PeriodogramPowerbandsSignal)signal).Powerbands.Clear();
					((PeriodogramPowerbandsSignal)signal).Powerbands.AddRange(powerbands);
				}
			}
		}

		/// <summary>
		/// Only checked items count, and each Tag is cast directly to PowerbandDescription.
		/// </summary>
		private PowerbandDescription[] GetDescriptions()
		{
			var descriptions = new System.Collections.Generic.List<PowerbandDescription>();
			foreach (ListViewItem item in _powerbands.Items)
			{
				if (item.Checked)
					descriptions.Add((PowerbandDescription)item.Tag);
			}
			return descriptions.ToArray();
		}

		/// <summary>
		/// Includes unchecked items as well, for the settings dialog to compare against.
		/// </summary>
		private PowerbandDescription[] GetAllDescriptions()
		{
			var descriptions = new System.Collections.Generic.List<PowerbandDescription>();
			foreach (ListViewItem item in _powerbands.Items)
			{
				descriptions.Add((PowerbandDescription)item.Tag);
			}
			return descriptions.ToArray();
		}

		/// <summary>
		/// Not guarded by _isInUpdate, so it also runs when Initialize sets the checkbox.
		/// </summary>
		private void _synchronizeEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_signals == null || _signals.Length == 0) return;
			foreach (var signal in _signals)
			{
				if (signal is PeriodogramPowerbandsSignal)
				{
					((PeriodogramPowerbandsSignal)signal).Synchronize = _synchronizeEpochsCheckBox.Checked;
				}
			}
		}
	}
}
