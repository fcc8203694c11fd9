/*
 * A wizard page that turns the checked radio button into a MarkerProcessingMode and reads the trim
 * checkbox. Both values are written into the shared MarkerStatisticsFormat on OnApply. Count is
 * checked by default and the page is always valid. The activation hooks do nothing.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;

using MarkerProcessingMode = BraneRix.DataSpreadSheet.MarkerProcessingMode;
namespace BraneRix.MarkerGridSheet
{
    public partial class MarkerValuesWizardPage : WizardPage
    {
        private IWorkspace _workspace;
        private MarkerStatisticsFormat _markerFormat;

        public MarkerValuesWizardPage(IWorkspace workspace, MarkerStatisticsFormat markerFormat)
        {
            InitializeComponent();
            _workspace = workspace;            
            _markerFormat = markerFormat;

            Title = Strings.EventValuesWizardPageTitle;
            Description = Strings.EventValuesWizardPageDescription;
        }

        public override void OnApply()
        {
            // The first checked button in this chain decides the mode. If none is checked,
            // Processing keeps its previous value.
            if (_markerCountButton.Checked)
                _markerFormat.Processing = MarkerProcessingMode.Count;
            else if (_markerIndexButton.Checked)
                _markerFormat.Processing = MarkerProcessingMode.Index;
            else if (_markerDurationButton.Checked)
                _markerFormat.Processing = MarkerProcessingMode.Duration;
            else if (_markerCoverageButton.Checked)
                _markerFormat.Processing = MarkerProcessingMode.Coverage;
            else if (_averageDurationButton.Checked)
                _markerFormat.Processing = MarkerProcessingMode.AverageDuration;
            else if (_minimumDurationButton.Checked)
                _markerFormat.Processing = MarkerProcessingMode.MinimumDuration;
            else if (_maximumDurationButton.Checked)
                _markerFormat.Processing = MarkerProcessingMode.MaximumDuration;
            else if (_sdDurationButton.Checked)
                _markerFormat.Processing = MarkerProcessingMode.SDDuration;
            // Trim is written on every apply, whichever processing mode is chosen.
            _markerFormat.Trim = this._trimCheckBox.Checked;
        }

        public override void OnSetActive()
        {            
        }

        public override void OnKillActive()
        {            
        }

        /// <summary>
        /// Always valid, because nothing on this page has to be entered before moving on.
        /// </summary>
        public override bool IsValid
        {
            get { return true; }            
        }
    }
}
