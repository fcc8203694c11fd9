/*
 * Holds a low and a high bound for each of five body positions (left, right, supine, prone,
 * upright) plus a flag for scoring upright, and persists them under fixed keys. PositionDefaults
 * pairs each key string with its default, so the field initializers, the Load fallbacks and the
 * Save defaults all read from one place. The class also declares six position marker types,
 * including Unknown, and a single Position input. It returns an empty settings summary.
 */
using System;
using System.Xml.Serialization;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using System.Drawing;

namespace BraneRix.PSGDetectors
{
    public class ManualPositionDetectorSettings : AppDetectorSettings
    {
        /// <summary>
        /// Load and Save both index into this class, so renaming a key string here changes where
        /// every stored value is read and written. Because the fields are static and not readonly,
        /// assigning one changes the default for every instance and for later Load and Save calls.
        /// </summary>
        internal static class PositionDefaults
        {
            internal static string leftLowKey = "LeftLowValue";
            internal static string leftHighKey = "LeftHighValue";
            internal static string rightLowKey = "RightLowValue";
            internal static string rightHighKey = "RightHighValue";
            internal static string supineLowKey = "SupineLowValue";
            internal static string supineHighKey = "SupineHighValue";
            internal static string proneLowKey = "ProneLowValue";
            internal static string proneHighKey = "ProneHighValue";
            internal static string scoreUprightKey = "ScoreUpright";
            internal static string uprightLowKey = "UprightLowValue";
            internal static string uprightHighKey = "UprightHighValue";

            /// <summary>
            /// Each position has a Low/High pair, and the default bands do not overlap: prone
            /// 750–900, right 1600–1700, left 2400–2500, supine 3200–3300, upright 0–100. The
            /// setters and Load accept any number, so nothing in this class keeps a Low value below
            /// its High.
            /// </summary>
            internal static Double leftLowDefault = 2400;
            internal static Double leftHighDefault = 2500;
            internal static Double rightLowDefault = 1600;
            internal static Double rightHighDefault = 1700;
            internal static Double supineLowDefault = 3200;
            internal static Double supineHighDefault = 3300;
            internal static Double proneLowDefault = 750;
            internal static Double proneHighDefault = 900;
            internal static bool scoreUprightDefault = false;
            internal static Double uprightLowDefault = 0;
            internal static Double uprightHighDefault = 100;
        }

        /// <summary>
        /// Each field starts from PositionDefaults, so an instance that has not been loaded already
        /// holds the same values Load passes as fallbacks.
        /// </summary>
        Double leftLowValue = PositionDefaults.leftLowDefault;
        public Double LeftLowValue
        {
            get { return leftLowValue; }
            set { leftLowValue = value; }
        }

        Double leftHighValue = PositionDefaults.leftHighDefault;
        public Double LeftHighValue
        {
            get { return leftHighValue; }
            set { leftHighValue = value; }
        }

        Double rightLowValue = PositionDefaults.rightLowDefault;
        public Double RightLowValue
        {
            get { return rightLowValue; }
            set { rightLowValue = value; }
        }

        Double rightHighValue = PositionDefaults.rightHighDefault;
        public Double RightHighValue
        {
            get { return rightHighValue; }
            set { rightHighValue = value; }
        }

        Double supineLowValue = PositionDefaults.supineLowDefault;
        public Double SupineLowValue
        {
            get { return supineLowValue; }
            set { supineLowValue = value; }
        }

        Double supineHighValue = PositionDefaults.supineHighDefault;
        public Double SupineHighValue
        {
            get { return supineHighValue; }
            set { supineHighValue = value; }
        }

        Double proneLowValue = PositionDefaults.proneLowDefault;
        public Double ProneLowValue
        {
            get { return proneLowValue; }
            set { proneLowValue = value; }
        }

        Double proneHighValue = PositionDefaults.proneHighDefault;
        public Double ProneHighValue
        {
            get { return proneHighValue; }
            set { proneHighValue = value; }
        }

        Double uprightLowValue = PositionDefaults.uprightLowDefault;
        public Double UprightLowValue
        {
            get { return uprightLowValue; }
            set { uprightLowValue = value; }
        }

        Double uprightHighValue = PositionDefaults.uprightHighDefault;
        public Double UprightHighValue
        {
            get { return uprightHighValue; }
            set { uprightHighValue = value; }
        }

        /// <summary>
        /// On the settings page this flag enables or disables the two upright text boxes. The
        /// upright marker description is added whatever its value.
        /// </summary>
        bool scoreUpright = PositionDefaults.scoreUprightDefault;
        public bool ScoreUpright
        {
            get { return scoreUpright; }
            set { scoreUpright = value; }
        }

        /// <summary>
        /// Restores all eleven settings from their PositionDefaults keys, passing the matching
        /// default for each: doubles for the ten bounds and a bool for scoreUpright.
        /// </summary>
        protected override void Load()
        {
            leftLowValue = LoadIfExists(PositionDefaults.leftLowKey, PositionDefaults.leftLowDefault);
            leftHighValue = LoadIfExists(PositionDefaults.leftHighKey, PositionDefaults.leftHighDefault);
            rightLowValue = LoadIfExists(PositionDefaults.rightLowKey, PositionDefaults.rightLowDefault);
            rightHighValue = LoadIfExists(PositionDefaults.rightHighKey, PositionDefaults.rightHighDefault);
            supineLowValue = LoadIfExists(PositionDefaults.supineLowKey, PositionDefaults.supineLowDefault);
            supineHighValue = LoadIfExists(PositionDefaults.supineHighKey, PositionDefaults.supineHighDefault);
            proneLowValue = LoadIfExists(PositionDefaults.proneLowKey, PositionDefaults.proneLowDefault);
            proneHighValue = LoadIfExists(PositionDefaults.proneHighKey, PositionDefaults.proneHighDefault);
            scoreUpright = LoadIfExists(PositionDefaults.scoreUprightKey, PositionDefaults.scoreUprightDefault);
            uprightLowValue = LoadIfExists(PositionDefaults.uprightLowKey, PositionDefaults.uprightLowDefault);
            uprightHighValue = LoadIfExists(PositionDefaults.uprightHighKey, PositionDefaults.uprightHighDefault);
        }

        /// <summary>
        /// Writes the same eleven keys with the same defaults as Load; a key changed in only one of
        /// the two methods would stop a saved value from coming back.
        /// </summary>
        protected override void Save()
        {
            this.SaveIfDirty(PositionDefaults.leftLowKey, leftLowValue, PositionDefaults.leftLowDefault);
            this.SaveIfDirty(PositionDefaults.leftHighKey, leftHighValue, PositionDefaults.leftHighDefault);
            this.SaveIfDirty(PositionDefaults.rightLowKey, rightLowValue, PositionDefaults.rightLowDefault);
            this.SaveIfDirty(PositionDefaults.rightHighKey, rightHighValue, PositionDefaults.rightHighDefault);
            this.SaveIfDirty(PositionDefaults.supineLowKey, supineLowValue, PositionDefaults.supineLowDefault);
            this.SaveIfDirty(PositionDefaults.supineHighKey, supineHighValue, PositionDefaults.supineHighDefault);
            this.SaveIfDirty(PositionDefaults.proneLowKey, proneLowValue, PositionDefaults.proneLowDefault);
            this.SaveIfDirty(PositionDefaults.proneHighKey, proneHighValue, PositionDefaults.proneHighDefault);
            this.SaveIfDirty(PositionDefaults.scoreUprightKey, scoreUpright, PositionDefaults.scoreUprightDefault);
            this.SaveIfDirty(PositionDefaults.uprightLowKey, uprightLowValue, PositionDefaults.uprightLowDefault);
            this.SaveIfDirty(PositionDefaults.uprightHighKey, uprightHighValue, PositionDefaults.uprightHighDefault);
        }

        /// <summary>
        /// All six position markers use a 1-second span and the same two false flags, and Unknown
        /// is described alongside the five named positions.
        /// </summary>
        protected override void CreateMarkerDescriptions()
        {
            AddMarkerDescription(FullTypes.Position.Left, Strings.PositionLeft, Color.Orange, TimeSpan.FromSeconds(1), false, false);
            AddMarkerDescription(FullTypes.Position.Right, Strings.PositionRight, Color.Green, TimeSpan.FromSeconds(1), false, false);
            AddMarkerDescription(FullTypes.Position.Prone, Strings.PositionProne, Color.Blue, TimeSpan.FromSeconds(1), false, false);
            AddMarkerDescription(FullTypes.Position.Supine, Strings.PositionSupine, Color.Red, TimeSpan.FromSeconds(1), false, false);
            AddMarkerDescription(FullTypes.Position.Upright, Strings.PositionUpright, Color.Purple, TimeSpan.FromSeconds(1), false, false);
            AddMarkerDescription(FullTypes.Position.Unknown, Strings.PositionUnknown, Color.Gray, TimeSpan.FromSeconds(1), false, false);
        }

        protected override void CreateInputSources()
        {
            // Reads a single channel described by the name Position, passing true where the limb
            // movement settings pass false.
            AddInputSource(KnownInputs.Describe("Position", true));
        }

        /// <summary>
        /// No summary text is produced; callers receive an empty string rather than null.
        /// </summary>
        protected override string GetSettingsSummary()
        {
            return string.Empty;
        }

    }
}
