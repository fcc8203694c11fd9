/*
 * Holds the three PTT drop parameters with defaults of 10, 4 and 4, and persists them through the
 * base class's LoadIfExists and SaveIfDirty under the Schema keys. It also adds an orange PTTDrop
 * marker description with a 5-second duration and a PTT input source. The settings summary is
 * formatted from the current values.
 */
using System;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.FullTypes;
using BraneRix.PSGPTT.Properties;

namespace BraneRix.PSGPTT
{
    public class PTTDropsSettings : AppDetectorSettings
    {
        const double MinimumPTTDropValue = 10;
        const double MovingAverageDurationValue = 4;
        const double MinimumArousalDurationValue = 4;
                
        private static class Schema
        {
            internal const string MinimumPTTDrop = "MinimumPTTDrop";
            internal const string MovingAverageDuration = "MovingAverageDuration";
            internal const string MinimumArousalDuration = "MinimumArousalDuration";
        }

        double _minimumPTTDrop = MinimumPTTDropValue;
        double _movingAverageDuration = MovingAverageDurationValue;
        double _minimumArousalDuration = MinimumArousalDurationValue;

        /// <summary>
        /// The setters store any value unchecked; range checking lives only in the property page.
        /// </summary>
        public double MinimumPTTDrop
        {
            get
            {
                return _minimumPTTDrop;
            }

            set
            {
                _minimumPTTDrop = value;
            }
        }

        public double MovingAverageDuration
        {
            get
            {
                return _movingAverageDuration;
            }

            set
            {
                _movingAverageDuration = value;
            }
        }

        public double MinimumArousalDuration
        {
            get
            {
                return _minimumArousalDuration;
            }

            set
            {
                _minimumArousalDuration = value;
            }
        }

        protected override void Load()
        {
            // A missing key gives back the constant default for that setting.
            _minimumPTTDrop = LoadIfExists(Schema.MinimumPTTDrop, MinimumPTTDropValue);
            _movingAverageDuration = LoadIfExists(Schema.MovingAverageDuration, MovingAverageDurationValue);
            _minimumArousalDuration = LoadIfExists(Schema.MinimumArousalDuration, MinimumArousalDurationValue);
}

        protected override void Save()
        {
            // Each value is passed together with its default constant.
            SaveIfDirty(Schema.MinimumPTTDrop, _minimumPTTDrop, MinimumPTTDropValue);
            SaveIfDirty(Schema.MovingAverageDuration, _movingAverageDuration, MovingAverageDurationValue);
            SaveIfDirty(Schema.MinimumArousalDuration, _minimumArousalDuration, MinimumArousalDurationValue);
        }

        protected override void CreateMarkerDescriptions()
        {
            AddMarkerDescription(PTT.PTTDrop, Resources.Drop, Color.Orange, TimeSpan.FromSeconds(5), true, false);
        }

        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe("PTT", true));
        }

        protected override string GetSettingsSummary()
        {
            // String.Format fills {0}, {1} and {2} in this order: moving-average duration, minimum
            // drop, then minimum arousal duration. Reordering these arguments requires changing
            // the resource text as well.
            return String.Format(Resources.PTTAnalysisDescription, 
                MovingAverageDuration,
                MinimumPTTDrop,
                MinimumArousalDuration);
        }
    }
}
