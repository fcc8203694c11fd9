/*
 * Wizard page that lists every signal in the loaded recording except marker-sourced ones.
 * Selecting a signal writes it into the shared format at once, rather than in OnApply, fills
 * read-only boxes with its properties and raises a status change. The page is valid only while a
 * signal is selected.
 */
using System;
using System.Windows.Forms;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;
using BraneRix.UI.Forms;

namespace BraneRix.MarkerGridSheet
{
	using Lorvitor.ApplicationModel;
	using Lorvitor.ComponentModel;

	/// <summary>
	/// 
	/// </summary>
	public partial class MarkerSignalSelectionWizardPage
		: WizardPage
	{
		#region Private Fields

		private readonly MarkerSignalFormat _format;
		private readonly IWorkspace _workspace;

		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// 
		/// </summary>
		public MarkerSignalSelectionWizardPage(
			IWorkspace workspace,
			MarkerSignalFormat format
			)
		{
			InitializeComponent();
			Title = Strings.SelectSignal;
			base.Description = Strings.SelectColumnDescription;
			_format = format;
			_workspace = workspace;
		}

		#endregion Public Constructors

		#region Public Methods

		/// <summary>
		/// 
		/// </summary>
		public override void OnApply()
		{
		}

		#endregion Public Methods

		#region Public Properties

		/// <summary>
		/// 
		/// </summary>
		public override bool IsValid
		{
			get
			{
				// Reads the format with no null check, so the page needs a non-null format.
				return _format.Signal != null;
			}
		}

		#endregion Public Properties

		#region Private Methods

		private void MarkerSignalSelectionWizardPage_Load(object sender, EventArgs e)
		{
			// With no workspace or an unloaded one, the list stays empty, so the page can never
			// become valid.
			if (_workspace != null && _workspace.IsLoaded)
			{
				foreach (ISignal signal in _workspace.Recording.Signals)
				{
					if (signal.Info.SourceType != SourceType.Marker)
					{
						AddSignalToListView(signal);
					}
				}
			}
		}

		private void AddSignalToListView(ISignal signal)
		{
			var item = _availableSignals.Items.Add(signal.Info.Label);
			// The signal itself is kept in Tag so the selection handler can read it back without a
			// lookup.
			item.Tag = signal;
		}

		private void UpdateSignalProperties()
		{
			if (_format.Signal != null)
			{
				_labelTextBox.Text = _format.Signal.Info.Label;
				_signalTypeTextBox.Text = _format.Signal.Info.Type.ToString();
				_unitTextBox.Text = _format.Signal.Info.Unit;
				_startTimeTextBox.Text = _format.Signal.StartTime.ToString();
				// Duration is StopTime minus StartTime. Strings.TimeStamp receives hours, minutes,
				// seconds and days as arguments 0 to 3, so 1 day 2:03:04 passes 2, 3, 4, 1 and the
				// format string decides where the days appear.
				TimeSpan duration = _format.Signal.StopTime - _format.Signal.StartTime;
				_durationTextBox.Text = string.Format(Strings.TimeStamp,
															duration.Hours,
															duration.Minutes,
															duration.Seconds,
															duration.Days);
				if (_format.Signal.Sessions.Count > 0)
				{
					// Only the first session's rate is shown, rounded to two decimals, so 511.996
					// shows as 512 followed by the Hz string.
					_samplingRateTextBox.Text = Math.Round(_format.Signal.Sessions[0].SamplingRate, 2) + Strings.Hz;
				}
				else
				{
					_samplingRateTextBox.Text = Strings.NotAvailable;
				}
			}
			else
			{
				ClearSignalProperties();
			}
		}

		private void ClearSignalProperties()
		{
			_labelTextBox.Text = string.Empty;
			_signalTypeTextBox.Text = string.Empty;
			_unitTextBox.Text = string.Empty;
			_startTimeTextBox.Text = string.Empty;
			_durationTextBox.Text = string.Empty;
			_samplingRateTextBox.Text = string.Empty;
		}

		private void _availableSignals_SelectedIndexChanged(object sender, EventArgs e)
		{
			// MultiSelect is off in the designer, so at most one item is selected, and an empty
			// selection clears Signal.
			if (_availableSignals.SelectedIndices.Count > 0)
			{
				_format.Signal = _availableSignals.SelectedItems[0].Tag as ISignal;
			}
			else
			{
				_format.Signal = null;
			}
			UpdateSignalProperties();
			// Raised after Signal is updated, so the change reflects the new result of IsValid.
			RaiseStatusChanged();
		}

		#endregion Private Methods
	}
}
