using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.LargeAnimals.Analysis {
    public partial class AdvancedSettingsDialog : Form
    {
        #region construction
        private LargeAnimalSleepDetectorSettings settings;

        /// <summary>
        /// The dialog edits this instance in place; callers see changes as soon as OK is clicked.
        /// </summary>
        public AdvancedSettingsDialog(LargeAnimalSleepDetectorSettings settings)
        {
            InitializeComponent();

            this.settings = settings;
        }
        #endregion construction

        #region event handlers
        /// <summary>
        /// Wired to the form's Load event, so the boxes reflect the settings each time the dialog
        /// is first shown. The box names do not match the properties they carry; keep this mapping
        /// in step with the one in SaveSettings.
        /// </summary>
        private void LoadFromSettings(object sender, EventArgs e)
        {
            // Values are formatted with the current culture, but SaveSettings parses invariantly,
            // which can disagree where the decimal separator is a comma.
            numericTextBoxPismaltronMaxBehaviorHoldTime.Text = settings.LightSleepThreshold.ToString();
            numericTextBoxPismaltronMinSleepTime.Text = settings.DeepSleepThreshold.ToString();
            numericTextBoxPismaltronTwitchOff.Text = settings.WakeWeight.ToString();

            numericTextBoxCageEquilibrium.Text = settings.ArtifactThreshold.ToString();
            numericTextBoxRecompute.Text = settings.WakeThreshold.ToString();
            numericTextBoxPismFreq.Text = settings.ParadoxicalThreshold.ToString();
            numericTextBoxRemThreshold.Text = settings.RemThreshold.ToString();
            numericTextBoxPadsBreath.Text = settings.SwsWeight.ToString();
            numericTextBoxPadsBreathFreq.Text = settings.RemWeight.ToString();

            numericTextBoxPismaltronIterations.Text = settings.ArtifactWeight.ToString();
            numericTextBoxPismaltronMotionLevel.Text = settings.ParadoxWeight.ToString();
            numericTextBoxPismaltronIterationTime.Text = settings.ScoreCutoff.ToString();
        }

        /// <summary>
        /// Runs on the OK button's Click, before the dialog closes with DialogResult.OK; Cancel
        /// never calls it, so the settings object stays untouched.
        /// </summary>
        private void SaveSettings(object sender, EventArgs e)
        {
            // One scratch variable is reused; each field is written only inside its own successful
            // parse, so a stale value never leaks into the next field.
            double value;

            // An entry that fails to parse is skipped silently and the earlier value is kept, so a
            // blank or malformed box leaves its setting unchanged.
            if (Utilities.TryParseInvariant(numericTextBoxPismaltronMaxBehaviorHoldTime.Text, out value))
            {
                settings.LightSleepThreshold = value;
            }

            if (Utilities.TryParseInvariant(numericTextBoxPismaltronMinSleepTime.Text, out value))
            {
                settings.DeepSleepThreshold = value;
            }

            if (Utilities.TryParseInvariant(numericTextBoxPismaltronTwitchOff.Text, out value))
            {
                settings.WakeWeight = value;
            }

            if (Utilities.TryParseInvariant(numericTextBoxCageEquilibrium.Text, out value))
            {
                settings.ArtifactThreshold = value;
            }

            if (Utilities.TryParseInvariant(numericTextBoxRecompute.Text, out value))
            {
                settings.WakeThreshold = value;
            }

            if (Utilities.TryParseInvariant(numericTextBoxPismFreq.Text, out value))
            {
                settings.ParadoxicalThreshold = value;
            }

            if (Utilities.TryParseInvariant(numericTextBoxRemThreshold.Text, out value))
            {
                settings.RemThreshold = value;
            }

            if (Utilities.TryParseInvariant(numericTextBoxPadsBreath.Text, out value))
            {
                settings.SwsWeight = value;
            }

            if (Utilities.TryParseInvariant(numericTextBoxPadsBreathFreq.Text, out value))
            {
                settings.RemWeight = value;
            }

            if (Utilities.TryParseInvariant(numericTextBoxPismaltronIterations.Text, out value))
            {
                settings.ArtifactWeight = value;
            }

            if (Utilities.TryParseInvariant(numericTextBoxPismaltronMotionLevel.Text, out value))
            {
                settings.ParadoxWeight = value;
            }

            if (Utilities.TryParseInvariant(numericTextBoxPismaltronIterationTime.Text, out value))
            {
                settings.ScoreCutoff = value;
            }
        }
        #endregion event handlers

    }
}
