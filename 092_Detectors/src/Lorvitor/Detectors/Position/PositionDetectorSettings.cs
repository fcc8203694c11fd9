/*
 * Holds the position detector's two tunable values, a minimum duration and a minimum upright
 * angle, and exposes them to the settings base class through its overrides. The overrides register
 * six position markers and two input streams, format a summary from both values, and round-trip
 * the values through a settings description under fixed keys.
 */
namespace Lorvitor.Detectors.Position
{
    using System;
    using System.Drawing;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;

    public class PositionDetectorSettings : AppDetectorSettings
    {
        #region Member Variables
        private double  minimumDuration       = 5;
        /// <summary>
        /// These initial values must match the fallbacks in ApplyDetectorSpecificSettings (5.0 and
        /// 53.13). Otherwise a new object and one loaded from a description without these keys
        /// would differ.
        /// </summary>
        private double  minimumUprightAngle   = 53.13;
        #endregion

        #region Properties
        public double MinimumDuration
        {
            get
            {
                return this.minimumDuration;
            }

            set
            {
                this.minimumDuration = value;
            }
        }

        public double MinimumUprightAngle
        {
            get
            {
                return this.minimumUprightAngle;
            }

            set
            {
                this.minimumUprightAngle = value;
            }
        }
        #endregion

        #region Methods
        ///<inheritdoc/>
        protected override void CreateMarkerDescriptions()
        {
            // Each position gets its own display colour and the same one-second TimeSpan, and
            // Unknown is registered alongside the five named positions.
            this.AddMarkerDescription(FullTypes.Position.Left, Strings.Left, Color.Orange, TimeSpan.FromSeconds(1));
            this.AddMarkerDescription(FullTypes.Position.Right, Strings.Right, Color.Green, TimeSpan.FromSeconds(1));
            this.AddMarkerDescription(FullTypes.Position.Prone, Strings.Prone, Color.Blue, TimeSpan.FromSeconds(1));
            this.AddMarkerDescription(FullTypes.Position.Supine, Strings.Supine, Color.Red, TimeSpan.FromSeconds(1));
            this.AddMarkerDescription(FullTypes.Position.Upright, Strings.Upright, Color.Purple, TimeSpan.FromSeconds(1));
            this.AddMarkerDescription(FullTypes.Position.Unknown, Strings.PositionUnknown, Color.Gray, TimeSpan.FromSeconds(1));
        }

        ///<inheritdoc/>
        protected override void CreateInputSources()
        {
            this.AddInputSource(KnownInputs.Describe("PositionIndex", true));
            this.AddInputSource(KnownInputs.Describe("UprightActigraphy", true));
        }

        ///<inheritdoc/>
        protected override string GetSettingsSummary()
        {
            // MinimumDuration goes in as format item 0 and MinimumUprightAngle as item 1, so the
            // localized format string must use those indices to show the right value in each
            // place.
            return String.Format(Strings.PositionAnalysisDescription, this.MinimumDuration, this.MinimumUprightAngle);
        }

        ///<inheritdoc/>
        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // These keys must match the ones read in ApplyDetectorSpecificSettings, or a saved
            // value will not be found on load.
            detectorSettingsDescription.Add("MinimumDuration",     this.MinimumDuration);
            detectorSettingsDescription.Add("MinimumUprightAngle", this.MinimumUprightAngle);
        }

        ///<inheritdoc/>
        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // Both values are assigned on every call, so an absent key resets the value to its
            // default rather than keeping the current one. For example, a description without
            // MinimumUprightAngle yields 53.13.
            this.MinimumDuration     = detectorSettingsDescription.LoadIfExists("MinimumDuration",    5.0);
            this.MinimumUprightAngle = detectorSettingsDescription.LoadIfExists("MinimumUprightAngle", 53.13);
        }
        #endregion
    }
}
