/*
 * Edits a LargeAnimalSleepDetectorSettings instance that the caller passes in, using twelve
 * numeric text boxes. When the form loads, LoadFromSettings copies each setting into its box as
 * text. Clicking OK runs SaveSettings, which parses each box and writes the result back into that
 * same instance; the button's OK dialog result then closes the form. Cancel never calls
 * SaveSettings, so the instance keeps its earlier values. Which box goes with which property is
 * set only by the matching lines in the two handlers, so change both together.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.LargeAnimals.Analysis {
    public partial class AdvancedSettingsDialog : Form
    {
        #region construction
        /// <summary>
        /// Holds the caller's object itself rather than a copy, so SaveSettings writes straight
        /// into what the caller holds.
        /// </summary>
        private LargeAnimalSleepDetectorSettings settings;

        public AdvancedSettingsDialog(LargeAnimalSleepDetectorSettings settings)
        {
            // Must run first: it creates the boxes and hooks Load and OK's Click to the two
            // handlers below.
            InitializeComponent();

            this.settings = settings;
        }
        #endregion construction

        #region event handlers
        /// <summary>
        /// Runs on the form's Load event, so the boxes are filled before the user sees them. Box
        /// names do not follow the properties they show: for example, the hold-time box shows
        /// LightSleepThreshold.
        /// </summary>
        private void LoadFromSettings(object sender, EventArgs e)
        {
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
        /// Handles OK's Click. Each box is parsed on its own, so one failed parse does not stop the
        /// rest from being saved. A box whose text does not parse leaves its property unchanged,
        /// with no message. For example, if the cage-equilibrium box holds "abc", ArtifactThreshold
        /// keeps its old value.
        /// </summary>
        private void SaveSettings(object sender, EventArgs e)
        {
            // Reused for every box and read only after a parse succeeds, so a failed parse never
            // leaks the previous box's value.
            double value;

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxPismaltronMaxBehaviorHoldTime.Text, out value))
            {
                settings.LightSleepThreshold = value;
            }

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxPismaltronMinSleepTime.Text, out value))
            {
                settings.DeepSleepThreshold = value;
            }

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxPismaltronTwitchOff.Text, out value))
            {
                settings.WakeWeight = value;
            }

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxCageEquilibrium.Text, out value))
            {
                settings.ArtifactThreshold = value;
            }

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxRecompute.Text, out value))
            {
                settings.WakeThreshold = value;
            }

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxPismFreq.Text, out value))
            {
                settings.ParadoxicalThreshold = value;
            }

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxRemThreshold.Text, out value))
            {
                settings.RemThreshold = value;
            }

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxPadsBreath.Text, out value))
            {
                settings.SwsWeight = value;
            }

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxPadsBreathFreq.Text, out value))
            {
                settings.RemWeight = value;
            }

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxPismaltronIterations.Text, out value))
            {
                settings.ArtifactWeight = value;
            }

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxPismaltronMotionLevel.Text, out value))
            {
                settings.ParadoxWeight = value;
            }

            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(numericTextBoxPismaltronIterationTime.Text, out value))
            {
                settings.ScoreCutoff = value;
            }
        }
        #endregion event handlers

    }
}
