/*
 * Wizard page that picks one statistic through eight radio buttons. On load it checks the button
 * that matches the shared format's current Processing, and OnApply writes the checked button's
 * value back. Both steps are skipped when the format is null. The page always reports itself
 * valid.
 */
using System;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;
using BraneRix.UI.Forms;

namespace BraneRix.MarkerGridSheet
{
	/// <summary>
	/// 
	/// </summary>
	public partial class MarkerSignalProcessingWizardPage
		: WizardPage
	{
		#region Private Fields

		private readonly MarkerSignalFormat _format;

		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// 
		/// </summary>
		public MarkerSignalProcessingWizardPage(
			MarkerSignalFormat format
			)
		{
			InitializeComponent();
			Title = Strings.SelectProcessing;
			base.Description = Strings.SelectrocessingDescription;
			_format = format;
		}

		#endregion Public Constructors

		#region Public Methods

		/// <summary>
		/// 
		/// </summary>
		public override void OnApply()
		{
			if (_format != null)
			{
				// The eight buttons all sit directly on this page, so at most one can be checked.
				// If none is checked, Processing keeps its previous value.
				if (_averageButton.Checked)
				{
					_format.Processing = MarkerSignalFormat.NumberProcessing.Average;
				}
				else if (_minimumButton.Checked)
				{
					_format.Processing = MarkerSignalFormat.NumberProcessing.Minimum;
				}
				else if (_maximumButton.Checked)
				{
					_format.Processing = MarkerSignalFormat.NumberProcessing.Maximum;
				}
				else if (_p2pButton.Checked)
				{
					_format.Processing = MarkerSignalFormat.NumberProcessing.PeakToPeak;
				}
				else if (_sdButton.Checked)
				{
					_format.Processing = MarkerSignalFormat.NumberProcessing.StandardDeviation;
				}
				else if (_varianceButton.Checked)
				{
					_format.Processing = MarkerSignalFormat.NumberProcessing.Variance;
				}
				else if (_rmsButton.Checked)
				{
					_format.Processing = MarkerSignalFormat.NumberProcessing.RootMeanSquare;
				}
				else if (_sumButton.Checked)
				{
					_format.Processing = MarkerSignalFormat.NumberProcessing.Sum;
				}
			}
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
				// The page accepts any state, including having no button checked, since OnApply
				// then leaves the format unchanged.
				return true;
			}
		}

		#endregion Public Properties

		#region Private Methods

		private void MarkerSignalProcessingWizardPage_Load(object sender, EventArgs e)
		{
			if (_format != null)
			{
				// A Processing value that matches none of the cases leaves every button unchecked.
				// Because OnApply then writes nothing, that value passes through unchanged.
				switch (_format.Processing)
				{
					case MarkerSignalFormat.NumberProcessing.Average:
						_averageButton.Checked = true;
						break;

					case MarkerSignalFormat.NumberProcessing.Minimum:
						_minimumButton.Checked = true;
						break;

					case MarkerSignalFormat.NumberProcessing.Maximum:
						_maximumButton.Checked = true;
						break;

					case MarkerSignalFormat.NumberProcessing.PeakToPeak:
						_p2pButton.Checked = true;
						break;

					case MarkerSignalFormat.NumberProcessing.StandardDeviation:
						_sdButton.Checked = true;
						break;

					case MarkerSignalFormat.NumberProcessing.Variance:
						_varianceButton.Checked = true;
						break;

					case MarkerSignalFormat.NumberProcessing.RootMeanSquare:
						_rmsButton.Checked = true;
						break;

					case MarkerSignalFormat.NumberProcessing.Sum:
						_sumButton.Checked = true;
						break;
				}
			}
		}

		#endregion Private Methods
	}
}
