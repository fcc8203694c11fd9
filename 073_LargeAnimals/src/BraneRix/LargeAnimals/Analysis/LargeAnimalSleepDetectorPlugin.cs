/*
 * Registers the large-animal sleep detector with the host as a detector plugin. It supplies fixed
 * identity and help values, plus three factory methods that return a new detector, a new settings
 * object and a new property page on each call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.LargeAnimals.Analysis
{
    public sealed class LargeAnimalSleepDetectorPlugin : AppDetectorPlugin
    {
        #region construction

        public LargeAnimalSleepDetectorPlugin()
        {
        }
        #endregion construction

        #region Registration properties
        /// <summary>
        /// A fixed string equal to this class's full name, so renaming or moving the class does not
        /// change it.
        /// </summary>
        public override string ID
        {
            get { return "BraneRix.LargeAnimals.Analysis.LargeAnimalSleepDetectorPlugin"; }
        }

        public override string Name
        {
            get { return StringResources.GetErrorMessage(); }
        }

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string Description
        {
            get { return StringResources.GetLabelText(); }
        }

        public override string Category
        {
            get { return "Analysis"; }
        }

        public Image Image
        {
            get { return null; }
        }

        public override int HelpID
        {
            get { return 1706; }
        }

        #endregion Registration properties

        #region operations
        /// <summary>
        /// Each call builds a fresh detector; nothing is cached or shared between calls.
        /// </summary>
        public override IDetector CreateDetector()
        {
            return new SleepDetector();
        }

        /// <summary>
        /// Returns the settings type that AdvancedSettingsDialog edits in place.
        /// </summary>
        public override DetectorSettings CreateSettings()
        {
            return new LargeAnimalSleepDetectorSettings();
        }

        public override Control CreateUI()
        {
            return new LargeAnimalSleepDetectorPropertyPage();
        }
        #endregion operations
    }
}
