/*
 * Holds low and high bounds on the position signal for the left, right, supine, prone and upright
 * positions, plus a flag that enables upright scoring. Values start from SettingDefaults and are
 * saved to and loaded from a settings description under the keys that SettingDefaults also
 * provides. ManualPositionPhase reads them sample by sample to classify the position. Six marker
 * descriptions are registered, one for each position plus Unknown, which the phase uses for values
 * that fall in no enabled range.
 */
using System;
using Lorvitor.ComponentModel;
using System.Drawing;
using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.Position
{
    public class ManualPositionDetectorSettings : AppDetectorSettings
    {
        /// <summary>
        /// The phase counts a value as inside a range when low &lt;= value &lt;= high, both bounds
        /// included; with the defaults, a reading of 2450 lies in the left range 2400 to 2500 and
        /// becomes Left.
        /// </summary>
        double leftLowValue = SettingDefaults.leftLowDefault;
        double leftHighValue = SettingDefaults.leftHighDefault;

        double rightLowValue = SettingDefaults.rightLowDefault;
        double rightHighValue = SettingDefaults.rightHighDefault;

        /// <summary>
        /// The phase tests supine before every other range, so if the supine range is changed to
        /// overlap another range, the shared values are classified as supine.
        /// </summary>
        double supineLowValue = SettingDefaults.supineLowDefault;
        double supineHighValue = SettingDefaults.supineHighDefault;

        double proneLowValue = SettingDefaults.proneLowDefault;
        double proneHighValue = SettingDefaults.proneHighDefault;

        /// <summary>
        /// Upright is tested last and only when scoreUpright is true; with the default false, a
        /// reading of 50 lies in the upright range 0 to 100 but matches no other range, so it
        /// becomes Unknown.
        /// </summary>
        double uprightLowValue = SettingDefaults.uprightLowDefault;
        double uprightHighValue = SettingDefaults.uprightHighDefault;

        bool scoreUpright = SettingDefaults.scoreUprightDefault;

        public ManualPositionDetectorSettings() { }

        /// <summary>
        /// Setters store the value as given and nothing keeps low at or below high; a pair with low
        /// above high makes the phase's inclusive test match no value, so that position is never
        /// assigned.
        /// </summary>
        public double LeftLowValue
        {
            get { return leftLowValue; }
            set { leftLowValue = value; }
        }

        public double LeftHighValue
        {
            get { return leftHighValue; }
            set { leftHighValue = value; }
        }

        public double RightLowValue
        {
            get { return rightLowValue; }
            set { rightLowValue = value; }
        }

        public double RightHighValue
        {
            get { return rightHighValue; }
            set { rightHighValue = value; }
        }

        public double SupineLowValue
        {
            get { return supineLowValue; }
            set { supineLowValue = value; }
        }

        public double SupineHighValue
        {
            get { return supineHighValue; }
            set { supineHighValue = value; }
        }

        public double ProneLowValue
        {
            get { return proneLowValue; }
            set { proneLowValue = value; }
        }

        public double ProneHighValue
        {
            get { return proneHighValue; }
            set { proneHighValue = value; }
        }

        public double UprightLowValue
        {
            get { return uprightLowValue; }
            set { uprightLowValue = value; }
        }

        public double UprightHighValue
        {
            get { return uprightHighValue; }
            set { uprightHighValue = value; }
        }

        public bool ScoreUpright
        {
            get { return scoreUpright; }
            set { scoreUpright = value; }
        }

        /// <summary>
        /// Unknown is registered alongside the five real positions because the phase emits it for
        /// out-of-range values; all six entries use a one-second TimeSpan and the same two false
        /// flags and differ only in type, label and colour.
        /// </summary>
        protected override void CreateMarkerDescriptions()
        {
            AddMarkerDescription(FullTypes.Position.Left, Strings.Left, Color.Orange, new TimeSpan(0, 0, 1), false, false);
            AddMarkerDescription(FullTypes.Position.Right, Strings.Right, Color.Green, new TimeSpan(0, 0, 1), false, false);
            AddMarkerDescription(FullTypes.Position.Prone, Strings.Prone, Color.Blue, new TimeSpan(0, 0, 1), false, false);
            AddMarkerDescription(FullTypes.Position.Supine, Strings.Supine, Color.Red, new TimeSpan(0, 0, 1), false, false);
            AddMarkerDescription(FullTypes.Position.Upright, Strings.Upright, Color.Purple, new TimeSpan(0, 0, 1), false, false);
            AddMarkerDescription(FullTypes.Position.Unknown, Strings.PositionUnknown, Color.Gray, new TimeSpan(0, 0, 1), false, false);
        }

        /// <summary>
        /// ManualPositionPhase returns false from Initialize when no stream named PositionInputName
        /// exists, so this input must be present for the detector to start.
        /// </summary>
        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe(Constants.PositionInputName, true));
        }

        protected override string GetSettingsSummary()
        {
            // Gives an empty summary, whereas the PTT and flow-limitation settings format their
            // values into a resource string.
            return string.Empty;
        }

        /// <summary>
        /// Writes all eleven values, ten bounds and the upright flag, under the same
        /// SettingDefaults keys that ApplyDetectorSpecificSettings reads, so a description produced
        /// here can be applied back unchanged.
        /// </summary>
        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            detectorSettingsDescription.Add(SettingDefaults.leftLowKey, leftLowValue);
            detectorSettingsDescription.Add(SettingDefaults.leftHighKey, leftHighValue);

            detectorSettingsDescription.Add(SettingDefaults.rightLowKey, rightLowValue);
            detectorSettingsDescription.Add(SettingDefaults.rightHighKey, rightHighValue);

            detectorSettingsDescription.Add(SettingDefaults.supineLowKey, supineLowValue);
            detectorSettingsDescription.Add(SettingDefaults.supineHighKey, supineHighValue);

            detectorSettingsDescription.Add(SettingDefaults.proneLowKey, proneLowValue);
            detectorSettingsDescription.Add(SettingDefaults.proneHighKey, proneHighValue);

            detectorSettingsDescription.Add(SettingDefaults.uprightLowKey, uprightLowValue);
            detectorSettingsDescription.Add(SettingDefaults.uprightHighKey, uprightHighValue);

            detectorSettingsDescription.Add(SettingDefaults.scoreUprightKey, scoreUpright);
        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // Each value is read with the key it is saved under and passes the matching
            // SettingDefaults value, the same one used by its field initializer, as the default
            // argument.
            leftLowValue = detectorSettingsDescription.LoadIfExists(SettingDefaults.leftLowKey, SettingDefaults.leftLowDefault);
            leftHighValue = detectorSettingsDescription.LoadIfExists(SettingDefaults.leftHighKey, SettingDefaults.leftHighDefault);

            rightLowValue = detectorSettingsDescription.LoadIfExists(SettingDefaults.rightLowKey, SettingDefaults.rightLowDefault);
            rightHighValue = detectorSettingsDescription.LoadIfExists(SettingDefaults.rightHighKey, SettingDefaults.rightHighDefault);

            supineLowValue = detectorSettingsDescription.LoadIfExists(SettingDefaults.supineLowKey, SettingDefaults.supineLowDefault);
            supineHighValue = detectorSettingsDescription.LoadIfExists(SettingDefaults.supineHighKey, SettingDefaults.supineHighDefault);

            proneLowValue = detectorSettingsDescription.LoadIfExists(SettingDefaults.proneLowKey, SettingDefaults.proneLowDefault);
            proneHighValue = detectorSettingsDescription.LoadIfExists(SettingDefaults.proneHighKey, SettingDefaults.proneHighDefault);

            uprightLowValue = detectorSettingsDescription.LoadIfExists(SettingDefaults.uprightLowKey, SettingDefaults.uprightLowDefault);
            uprightHighValue = detectorSettingsDescription.LoadIfExists(SettingDefaults.uprightHighKey, SettingDefaults.uprightHighDefault);

            // The flag goes through the bool overload of LoadIfExists, chosen by the type of
            // scoreUprightDefault.
            scoreUpright = detectorSettingsDescription.LoadIfExists(SettingDefaults.scoreUprightKey, SettingDefaults.scoreUprightDefault);
        }

        /// <summary>
        /// Single table of keys and defaults shared by the field initializers,
        /// GetDetectorSpecificSettings and ApplyDetectorSpecificSettings, so a key or default
        /// changed here changes all three at once.
        /// </summary>
        internal static class SettingDefaults
        {
            /// <summary>
            /// Keys come from LabelValues; changing a label changes the name a value is saved
            /// under, and a description written under the old name is no longer matched by the new
            /// key.
            /// </summary>
            internal static string leftLowKey = LabelValues.LeftLowValue;
            internal static string leftHighKey = LabelValues.LeftHighValue;
            internal static string rightLowKey = LabelValues.RightLowValue;
            internal static string rightHighKey = LabelValues.RightHighValue;
            internal static string supineLowKey = LabelValues.SupineLowValue;
            internal static string supineHighKey = LabelValues.SupineHighValue;
            internal static string proneLowKey = LabelValues.ProneLowValue;
            internal static string proneHighKey = LabelValues.ProneHighValue;
            internal static string scoreUprightKey = LabelValues.ScoreUpright;
            internal static string uprightLowKey = LabelValues.UprightLowValue;
            internal static string uprightHighKey = LabelValues.UprightHighValue;

            /// <summary>
            /// The default ranges do not overlap: prone 750 to 900, right 1600 to 1700, left 2400
            /// to 2500, supine 3200 to 3300 and upright 0 to 100. A reading between them, such as
            /// 1000, matches no range and becomes Unknown.
            /// </summary>
            internal static double leftLowDefault = 2400;
            internal static double leftHighDefault = 2500;
            internal static double rightLowDefault = 1600;
            internal static double rightHighDefault = 1700;
            internal static double supineLowDefault = 3200;
            internal static double supineHighDefault = 3300;
            internal static double proneLowDefault = 750;
            internal static double proneHighDefault = 900;
            internal static bool scoreUprightDefault = false;
            internal static double uprightLowDefault = 0;
            internal static double uprightHighDefault = 100;
        }
        
    }
}
