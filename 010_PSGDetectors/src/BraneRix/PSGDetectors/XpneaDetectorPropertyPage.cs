/*
 * Shows an XpneaSettings object in the designer-built table of numeric text boxes and check boxes,
 * and writes edits back to it. Setting DataSource copies the settings into the controls, and
 * reading it first runs Apply to copy the controls back, so the object handed out matches the
 * screen. Each TextChanged or CheckedChanged wired in InitializeComponent goes through
 * ruleValueChanged, which refreshes which controls are enabled and raises DataSourceChanged for
 * the host.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Settings;

namespace BraneRix.PSGDetectors
{
    public partial class XpneaDetectorPropertyPage : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Null until DataSource receives an XpneaDetectorSettings; while it is null, Apply and
        /// UpdateControlsFromData return at once.
        /// </summary>
        private XpneaDetectorSettings detectorSettings;
        private IWorkspace workspace;

        public XpneaDetectorPropertyPage()
        {
            InitializeComponent();
        }


        public event EventHandler DataSourceChanged;

        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// Converts each text box and copies each check box into the Base object in place. If a
        /// conversion throws, the catch swallows it: fields assigned before it keep their new
        /// values and later ones keep their old values. For example, a failure on desatDropTextbox
        /// leaves both percentages and both links updated but the durations unchanged.
        /// </summary>
        public void Apply()
        {
            if (detectorSettings == null) return;

            try
            {
                XpneaSettings settings = detectorSettings.Base;

                settings.ApneaDropPercentage = Utilities.DoubleStringToValue(apneaPercentageTextbox.Text);
                settings.HypopneaDropPercentage = Utilities.DoubleStringToValue(hypopPercentageTextbox.Text);
                settings.LinkHypopneasToDesats = linkHypToDesatsCheckbox.Checked;
                settings.LinkHypopneasToArousals = linkHypToArousalsCheckbox.Checked;
                settings.DesaturationDrop = Utilities.DoubleStringToValue(desatDropTextbox.Text);
                settings.LowestSaturationValue = Utilities.DoubleStringToValue(desatLowestTextbox.Text);
                settings.ShortestApneaHypopneaDurationSeconds = Utilities.DoubleStringToValue(shortestDurTextbox.Text);
                settings.LongestApneaHypopneaDurationSeconds = Utilities.DoubleStringToValue(longestDurTextbox.Text);
                settings.ScoreHypopneasStandAlone = scoreHyWithoutDesatsCheckbox.Checked;
                settings.HypopneaDropPercentageStandAlone = Utilities.DoubleStringToValue(hypopStandaloneTextbox.Text);

            }
            catch
            {
                // doing this incase there are issues parsing the input settings.
            }
        }


        public object DataSource
        {
            get
            {
                Apply();
                return detectorSettings;
            }
            set
            {
                // A value of any other type becomes null, after which the controls keep whatever
                // they last showed.
                detectorSettings = value as XpneaDetectorSettings;
                UpdateControlsFromData();
            }
        }

        public IWorkspace Workspace
        {
            get { return workspace; }
            set { workspace = value; }
        }

        /// <summary>
        /// Enable states are recomputed before subscribers hear of the change.
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            EnableDisableControls();

            if (DataSourceChanged != null)
            {
                DataSourceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Desaturation fields and the stand-alone option only apply when hypopneas are linked to
        /// desaturations. The stand-alone percentage follows only its own check box, so with
        /// linking off and stand-alone on, the check box is disabled but its text box stays
        /// enabled.
        /// </summary>
        private void EnableDisableControls()
        {
            desatDropTextbox.Enabled = linkHypToDesatsCheckbox.Checked;
            desatLowestTextbox.Enabled = linkHypToDesatsCheckbox.Checked;
            hypopStandaloneTextbox.Enabled = scoreHyWithoutDesatsCheckbox.Checked;
            scoreHyWithoutDesatsCheckbox.Enabled = linkHypToDesatsCheckbox.Checked;
        }

        private void UpdateControlsFromData()
        {
            if (detectorSettings == null) return;

            try
            {
                XpneaSettings settings = detectorSettings.Base;

                // Each assignment that changes a value fires the handlers wired in
                // InitializeComponent, so loading can raise DataSourceChanged several times.
                shortestDurTextbox.Text = Utilities.DoubleValueToString(settings.ShortestApneaHypopneaDurationSeconds);
                longestDurTextbox.Text = Utilities.DoubleValueToString(settings.LongestApneaHypopneaDurationSeconds);
                apneaPercentageTextbox.Text = Utilities.DoubleValueToString(settings.ApneaDropPercentage);
                hypopPercentageTextbox.Text = Utilities.DoubleValueToString(settings.HypopneaDropPercentage);
                linkHypToDesatsCheckbox.Checked = settings.LinkHypopneasToDesats;
                linkHypToArousalsCheckbox.Checked = settings.LinkHypopneasToArousals;
                desatDropTextbox.Text = Utilities.DoubleValueToString(settings.DesaturationDrop);
                desatLowestTextbox.Text = Utilities.DoubleValueToString(settings.LowestSaturationValue);
                scoreHyWithoutDesatsCheckbox.Checked = settings.ScoreHypopneasStandAlone;
                hypopStandaloneTextbox.Text = Utilities.DoubleValueToString(settings.HypopneaDropPercentageStandAlone);
                // Set directly because CheckedChanged fires only on a change, so a check box
                // already in the loaded state would not refresh this text box.
                hypopStandaloneTextbox.Enabled = scoreHyWithoutDesatsCheckbox.Checked;

            }
            catch
            {
                // doing this just incase there are issues parsing the settings.
            }
        }
        

        /// <summary>
        /// These task pane members return constants: the page may always close and collapse, shows
        /// its number and info, and has help ID 0.
        /// </summary>
        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return true; }
        }

        public int HelpID
        {
            get { return 0; }
        }

        public bool ShowNumber
        {
            get { return true; }
        }

        public bool CanCollapse
        {
            get { return true; }
        }
        

        ///  Event handlers
        private void ruleValueChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }
    }
}
