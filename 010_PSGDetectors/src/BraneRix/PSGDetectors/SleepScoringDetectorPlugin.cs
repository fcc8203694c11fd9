/*
 * Registers the sleep-category scoring plugin, which offers no custom UI and creates a
 * CompositeDetector with SleepScoringDetectorSettings under the fixed ID "SleepScoringPlugin". It
 * also defines StageEntry, a record that pairs a stage label with a confidence value.
 */
using System;
using System.Windows.Forms;

using Lorvitor.ComponentModel;

using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;


namespace BraneRix.PSGDetectors
{
    public class SleepScoringDetectorPlugin : AppDetectorPlugin
    {
        public SleepScoringDetectorPlugin()
        {
        }

        public override Control CreateUI()
        {
            return null;
        }

        public override string Category
        {
            get { return Strings.CategorySleep; }
        }

        public override IDetector CreateDetector()
        {
            return new CompositeDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new SleepScoringDetectorSettings();
        }

        public override string ID
        {
            get { return "SleepScoringPlugin"; }
        }

        public override string Name
        {
            get { return Strings.SleepScoring; }
        }


        public override System.Version Version
        {
            get { return new Version(1, 0, 0); }
        }
    }

    public class StageEntry
    {
        /// <summary>
        /// Both stage properties start as the given label; FinalStage can later be reassigned while
        /// OriginalStage still holds the label passed in.
        /// </summary>
        public StageEntry(string stage, double confidense)
        {
            this.OriginalStage = stage;
            this.FinalStage = stage;
            this.Confidense = confidense;
        }

        /// <summary>
        /// Holds the confidence passed to the constructor; nothing in this class checks its range.
        /// </summary>
        public double Confidense
        {
            get;
            set;
        }

        public string OriginalStage
        {
            get;
            set;
        }

        public string FinalStage
        {
            get;
            set;
        }
    }

}
