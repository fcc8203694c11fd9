/*
 * Holds the parameters for limb movement scoring: amplitude and duration limits for single
 * movements, a choice between manual onset/offset thresholds kept in volts and automatic
 * thresholds kept unscaled, and interval and count limits for periodic limb movements. Each
 * setting lives in a private field. The same default value appears in three places: the field
 * initializer, the fallback passed to LoadIfExists in Load, and the default passed to SaveIfDirty
 * in Save. The overridden AppDetectorSettings hooks supply the storage keys, the marker types,
 * four leg and ankle input channels, and a readable summary.
 */
using BraneRix.CommonStrings;
using System;
using System.Text;
using BraneRix.ComponentModel;
using System.Drawing;

namespace BraneRix.PSGDetectors
{
    public class LimbMovementSettings : AppDetectorSettings
    {
        /// <summary>
        /// Stored as the member name, not the number: Save writes ToString() and Load parses it
        /// with Enum.Parse, so renaming Automatic or Manual makes previously saved names fail to
        /// parse. Automatic being 0 means an unloaded myType already equals the Automatic default
        /// used by Load and Save.
        /// </summary>
        public enum ThresholdType
        {
            Automatic = 0,
            Manual = 1,
        }

        ThresholdType myType;
        public ThresholdType Type
        {
            get { return myType; }
            set { myType = value; }
        }

        /// <summary>
        /// The same quotient is repeated as the fallback in Load and the default in Save; keep all
        /// three equal or a new instance and a freshly loaded one start with different limits.
        /// </summary>
        double myMaximumAllowedAmplitude = 300.0 / 1000000.0; // Microvolts to volts
        public double MaximumAllowedAmplitude
        {
            get { return myMaximumAllowedAmplitude; }
            set { myMaximumAllowedAmplitude = value; }
        }

        double myMinimumLMDuration = 0.5;
        public double MinimumLMDuration
        {
            get { return myMinimumLMDuration; }
            set { myMinimumLMDuration = value; }
        }

        double myMaximumLMDuration = 10;
        public double MaximumLMDuration
        {
            get { return myMaximumLMDuration; }
            set { myMaximumLMDuration = value; }
        }

        double myJoinInterval = 0.5;
        public double JoinInterval
        {
            get { return myJoinInterval; }
            set { myJoinInterval = value; }
        }

        /// <summary>
        /// Persisted under the key OnsetThreshold, not the property name; 8 / 1000000.0 gives 8e-6
        /// V, which GetSettingsSummary multiplies back by 1000000 to show 8.
        /// </summary>
        double myOnsetThreshold = 8 / 1000000.0;
        public double ManualOnsetThreshold
        {
            get { return myOnsetThreshold; }
            set { myOnsetThreshold = value; }
        }

        /// <summary>
        /// Persisted under the key OffsetThreshold; 2 / 1000000.0 is 2e-6 V. Neither offset
        /// threshold appears in GetSettingsSummary.
        /// </summary>
        double myOffsetThreshold = 2 / 1000000.0;

        public double ManualOffsetThreshold
        {
            get { return myOffsetThreshold; }
            set { myOffsetThreshold = value; }
        }

        /// <summary>
        /// Unlike the manual pair, the automatic thresholds carry no volt scaling, and the summary
        /// prints AutomaticOnsetThreshold exactly as stored.
        /// </summary>
        double myAutomaticOnsetThreshold = 5;
        public double AutomaticOnsetThreshold
        {
            get { return myAutomaticOnsetThreshold; }
            set { myAutomaticOnsetThreshold = value; }
        }

        double myAutomaticOffsetThreshold = 3;
        public double AutomaticOffsetThreshold
        {
            get { return myAutomaticOffsetThreshold; }
            set { myAutomaticOffsetThreshold = value; }
        }

        double myMinimumPLMInterval = 5;
        public double MinimumPLMInterval
        {
            get { return myMinimumPLMInterval; }
            set { myMinimumPLMInterval = value; }
        }

        double myMaximumPLMInterval = 90;
        public double MaximumPLMInterval
        {
            get { return myMaximumPLMInterval; }
            set { myMaximumPLMInterval = value; }
        }

        int myMinimumNumberOfLMs = 4;
        public int MinimumNumberOfLMs
        {
            get { return myMinimumNumberOfLMs; }
            set { myMinimumNumberOfLMs = value; }
        }

        bool myExcludeMovement = true;
        public bool ExcludeMovement
        {
            get { return myExcludeMovement; }
            set { myExcludeMovement = value; }
        }

        bool myJoinToOnePLM = true;
        public bool JoinToOnePLM
        {
            get { return myJoinToOnePLM; }
            set { myJoinToOnePLM = value; }
        }

        /// <summary>
        /// Each LoadIfExists call passes that field's initializer value as its second argument,
        /// with literals written to match the field type (10.0 and 5.0 for doubles, 4 for the int,
        /// true for bools).
        /// </summary>
        protected override void Load()
        {
            myMaximumAllowedAmplitude = this.LoadIfExists("MaximumAllowedAmplitude", 300.0 / 1000000.0);
            myMinimumLMDuration = this.LoadIfExists("MinimumLMDuration", 0.5);
            myMaximumLMDuration = this.LoadIfExists("MaximumLMDuration", 10.0);
            myJoinInterval = this.LoadIfExists("JoinInterval", 0.5);

            myOnsetThreshold = this.LoadIfExists("OnsetThreshold", 8 / 1000000.0);
            myOffsetThreshold = this.LoadIfExists("OffsetThreshold", 2 / 1000000.0);

            myAutomaticOnsetThreshold = this.LoadIfExists("AutomaticOnsetThreshold", 5.0);
            myAutomaticOffsetThreshold = this.LoadIfExists("AutomaticOffsetThreshold", 3.0);

            // The stored value is text: with nothing stored the fallback "Automatic" parses to
            // ThresholdType.Automatic, and a stored "Manual" parses to ThresholdType.Manual.
            // Enum.Parse throws ArgumentException for text matching neither name.
            myType = (ThresholdType)Enum.Parse(typeof(ThresholdType), this.LoadIfExists("Type", ThresholdType.Automatic.ToString()));

            myMinimumPLMInterval = this.LoadIfExists("MinimumPLMInterval", 5.0);
            myMaximumPLMInterval = this.LoadIfExists("MaximumPLMInterval", 90.0);
            myMinimumNumberOfLMs = this.LoadIfExists("MinimumNumberOfLMs", 4);
            myExcludeMovement = this.LoadIfExists("ExcludeMovement", true);
            myJoinToOnePLM = this.LoadIfExists("JoinToOnePLM", true);
        }

        /// <summary>
        /// Uses the same key strings as Load; a key changed in only one of the two methods means a
        /// value written under one name is never read back under the other.
        /// </summary>
        protected override void Save()
        {
            this.SaveIfDirty("MaximumAllowedAmplitude", myMaximumAllowedAmplitude, 300.0 / 1000000.0);
            this.SaveIfDirty("MinimumLMDuration", myMinimumLMDuration, 0.5);
            this.SaveIfDirty("MaximumLMDuration", myMaximumLMDuration, 10.0);
            this.SaveIfDirty("JoinInterval", myJoinInterval, 0.5);

            this.SaveIfDirty("OnsetThreshold", myOnsetThreshold, 8 / 1000000.0);
            this.SaveIfDirty("OffsetThreshold", myOffsetThreshold, 2 / 1000000.0);

            // Written as the name string so Load's Enum.Parse can turn it back into the enum.
            this.SaveIfDirty("Type", myType.ToString(), ThresholdType.Automatic.ToString());
            this.SaveIfDirty("AutomaticOnsetThreshold", myAutomaticOnsetThreshold, 5.0);
            this.SaveIfDirty("AutomaticOffsetThreshold", myAutomaticOffsetThreshold, 3.0);

            this.SaveIfDirty("MinimumPLMInterval", myMinimumPLMInterval, 5.0);
            this.SaveIfDirty("MaximumPLMInterval", myMaximumPLMInterval, 90.0);
            this.SaveIfDirty("MinimumNumberOfLMs", myMinimumNumberOfLMs, 4);
            this.SaveIfDirty("ExcludeMovement", myExcludeMovement, true);
            this.SaveIfDirty("JoinToOnePLM", myJoinToOnePLM, true);
        }

        protected override void CreateMarkerDescriptions()
        {
            // Default and Twitch share one display name and differ only in colour; both use a
            // 2-second span, while the periodic marker uses 10 seconds.
            AddMarkerDescription(FullTypes.LimbMovement.Default, Strings.LimbMovementMarkerName, Color.Yellow, TimeSpan.FromSeconds(2), true, false);
            AddMarkerDescription(FullTypes.LimbMovement.Twitch, Strings.LimbMovementMarkerName, Color.Orange, TimeSpan.FromSeconds(2), true, false);
            AddMarkerDescription(FullTypes.LimbMovements.Periodic, "Periodic limb movements", Color.Purple, TimeSpan.FromSeconds(10), true, false);
        }

        protected override void CreateInputSources()
        {
            // The two leg channels are named by path strings and the ankles by KnownInputs
            // constants; all four pass false as the second argument.
            AddInputSource(KnownInputs.Describe("Left_Leg/TA", false));
            AddInputSource(KnownInputs.Describe("Right_Leg/TA", false));
            AddInputSource(KnownInputs.Describe(KnownInputs.LeftAnkle, false));
            AddInputSource(KnownInputs.Describe(KnownInputs.RightAnkle, false));
        }

        /// <summary>
        /// Builds the text in three parts: a single-movement line chosen by Type, then the periodic
        /// line, then an exclusion note only when ExcludeMovement is set. JoinInterval, the offset
        /// thresholds, MaximumAllowedAmplitude and JoinToOnePLM are not mentioned.
        /// </summary>
        protected override string GetSettingsSummary()
        {
            var message = new StringBuilder();

            // The manual onset is stored in volts, so it is multiplied by 1000000 for display: the
            // default 8e-6 becomes 8. The automatic onset is passed through unchanged.
            if (Type == ThresholdType.Automatic)
                message.AppendLine(string.Format(Strings.LMAutomaticDescription, this.AutomaticOnsetThreshold, this.MinimumLMDuration, this.MaximumLMDuration));
            else
                message.AppendLine(string.Format(Strings.LMManualDescription, this.ManualOnsetThreshold * 1000000, this.MinimumLMDuration, this.MaximumLMDuration));

            // AppendLine has already ended the previous line, so this space becomes the first
            // character of the periodic description's line.
            message.Append(' ');

            message.AppendLine(string.Format(Strings.PLMDescription, this.MinimumNumberOfLMs, this.MinimumPLMInterval, this.MaximumPLMInterval));

            if (ExcludeMovement)
                message.AppendLine(Strings.Analysis_PLMBodyMovementsExcludeLimbmovements);
            return message.ToString();
        }
    }
}
