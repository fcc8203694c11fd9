// Written from its callers: the settings page of the PLM update wizard. It lists the
// recording's leg signals, each checked, and the PLM rule's
// minimum number of limb movements, minimum and maximum interval (s) and the joining of the legs into one PLM; applying
// writes them to the wizard's ConfigurationInfo.
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms;

namespace Lorvitor.DetectorUI.LimbMovement
{
	/// <summary>
	/// The page reads configInfo.Settings only once, in the constructor, and writes it back only in
	/// OnApply, so changes made to it in between are not shown.
	/// </summary>
	public class PLMSettingsPage : WizardPage
	{
		private readonly ConfigurationInfo _configInfo;
		/// <summary>
		/// With CheckOnClick a single click toggles a signal's check box instead of first selecting
		/// the row.
		/// </summary>
		private readonly CheckedListBox _signals = new CheckedListBox { Dock = DockStyle.Top, Height = 80, CheckOnClick = true };
		/// <summary>
		/// The ranges here limit what the user can enter: 1 to 100 movements, and 0 to 600 s with
		/// one decimal for both intervals.
		/// </summary>
		private readonly NumericUpDown _minimumNumber = new NumericUpDown { Minimum = 1, Maximum = 100 };
		private readonly NumericUpDown _minimumInterval = new NumericUpDown { Maximum = 600, DecimalPlaces = 1 };
		private readonly NumericUpDown _maximumInterval = new NumericUpDown { Maximum = 600, DecimalPlaces = 1 };
		private readonly CheckBox _joinIntoOnePLM = new CheckBox { Text = Strings.Analysis_PLM_JoinForSinglePLM, AutoSize = true };

		public PLMSettingsPage(IWorkspace workspace, ConfigurationInfo configInfo)
		{
			_configInfo = configInfo;
			Text = Strings.Analysis_PLM_UpdatePLM;
			// Lookups that return null are skipped, and Distinct drops a signal that more than one
			// lookup returns, so each leg signal is listed once, already checked.
			foreach (var signal in new[] { SignalUtility.GetLeftLegSignal(workspace), SignalUtility.GetRightLegSignal(workspace), SignalUtility.GetAnyLegSignal(workspace) }
				.Where(s => s != null).Distinct())
				_signals.Items.Add(new SignalItem(signal), true);
			var settings = configInfo.Settings;
			// Assigning a NumericUpDown Value outside its Minimum..Maximum throws
			// ArgumentOutOfRangeException, so a stored MinimumNumberOfLMs of 0 fails here.
			_minimumNumber.Value = settings.MinimumNumberOfLMs;
			_minimumInterval.Value = (decimal)settings.MinimumLMInterval;
			_maximumInterval.Value = (decimal)settings.MaximumLMInterval;
			_joinIntoOnePLM.Checked = settings.JoinIntoOnePLM;

			// Controls fill the two columns row by row: each label, then its control. The join
			// check box goes alone into the first cell of the fourth row.
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
			table.Controls.Add(new Label { Text = Strings.Analysis_PLM_MinNumberofLMs_, AutoSize = true });
			table.Controls.Add(_minimumNumber);
			table.Controls.Add(new Label { Text = Strings.Analysis_PLM_MinimumInterval_, AutoSize = true });
			table.Controls.Add(_minimumInterval);
			table.Controls.Add(new Label { Text = Strings.Analysis_PLM_MaximumInterval_, AutoSize = true });
			table.Controls.Add(_maximumInterval);
			table.Controls.Add(_joinIntoOnePLM);
			// WinForms docks the last-added control first, so the caption label sits at the top,
			// the signal list below it, and the table fills the rest.
			Controls.Add(table);
			Controls.Add(_signals);
			Controls.Add(new Label { Text = Strings.Analysis_PLM_SignalToUpdate, Dock = DockStyle.Top });
		}

		public override void OnApply()
		{
			var settings = _configInfo.Settings.Copy();
			settings.MinimumNumberOfLMs = (int)_minimumNumber.Value;
			settings.MinimumLMInterval = (double)_minimumInterval.Value;
			settings.MaximumLMInterval = (double)_maximumInterval.Value;
			settings.JoinIntoOnePLM = _joinIntoOnePLM.Checked;
			_configInfo.Settings = settings;
			// Only checked signals are kept, in list order; if none is checked, Signals becomes an
			// empty array.
			_configInfo.Signals = _signals.CheckedItems.Cast<SignalItem>().Select(i => i.Signal).ToArray();
		}

		/// <summary>A listed signal, shown by its label.</summary>
		private sealed class SignalItem
		{
			public SignalItem(ISignal signal) { Signal = signal; }
			public ISignal Signal { get; }
			public override string ToString() => Signal.Info.Label;
		}
	}
}
