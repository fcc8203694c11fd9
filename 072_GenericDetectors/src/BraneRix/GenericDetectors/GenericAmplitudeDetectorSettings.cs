/*
 * Holds the amplitude detector's parameters, reads and writes them under named keys in a
 * DetectorSettingsDescription, and builds a short text summary. The field initialisers match the
 * defaults passed when loading. As a result, a new object and one loaded from a description with
 * no keys hold the same numbers, apart from the operator. Saving and loading must use the same
 * keys, and CreateInputSources declares the four named inputs the detector takes.
 */
namespace BraneRix.GenericDetectors
{
    using Lorvitor.ComponentModel;
    using Lorvitor.ApplicationModel;
    using BraneRix.DetectorLibrary.Components;
    using System;
    using System.Text;

    public class GenericAmplitudeDetectorSettings : DetectorSettings
    {
        bool processAbsoluteData;
        double prependDuration;
        double appendDuration;
        /// <summary>
        /// Fallback marker type used when loading a description that has no MarkerType key.
        /// </summary>
        string defaultMarkerType = FullTypes.Signal.Elevated.ToString();
        double threshold = 1;
        double minimumDuration = 1;
        double joinInterval = 20;
        string markerType = FullTypes.Signal.Elevated.ToString();
        double maximumDuration = 100;

        public GenericAmplitudeDetectorSettings()
        {
        }

        public double Threshold
        {
            get
            {
                return this.threshold;
            }

            set
            {
                this.threshold = value;
            }
        }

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

        public double JoinInterval
        {
            get
            {
                return this.joinInterval;
            }

            set
            {
                this.joinInterval = value;
            }
        }

        public string MarkerType
        {
            get
            {
                return this.markerType;
            }

            set
            {
                this.markerType = value;
            }
        }

        public double MaximumDuration
        {
            get
            {
                return this.maximumDuration;
            }

            set
            {
                this.maximumDuration = value;
            }
        }

        public ThresholdOperator Operator
        {
            get
            {
                return this.thresholdOperator;
            }

            set
            {
                this.thresholdOperator = value;
            }
        }
        /// <summary>
        /// Left uninitialised, so a new object holds ThresholdOperator's zero value, whereas
        /// loading without an Operator key gives Greater.
        /// </summary>
        ThresholdOperator thresholdOperator;
        public bool ProcessAbsoluteData
        {
            get
            {
                return this.processAbsoluteData;
            }

            set
            {
                this.processAbsoluteData = value;
            }
        }

        public double PrependDuration
        {
            get
            {
                return this.prependDuration;
            }

            set
            {
                this.prependDuration = value;
            }
        }

        public double AppendDuration
        {
            get
            {
                return this.appendDuration;
            }

            set
            {
                this.appendDuration = value;
            }
        }
        /// <summary>
        /// Loads each value and falls back to the given default when a key is missing, so a
        /// description lacking some keys still loads.
        /// </summary>
        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            this.threshold = settingsDescription.LoadIfExists("Threshold", 1.0);
            this.processAbsoluteData = settingsDescription.LoadIfExists("ProcessAbsoluteData", false);
            this.minimumDuration = settingsDescription.LoadIfExists("MinimumDuration", 1.0);
            this.maximumDuration = settingsDescription.LoadIfExists("MaximumDuration", 100.0);
            this.joinInterval = settingsDescription.LoadIfExists("JoinInterval", 20.0);
            this.markerType = settingsDescription.LoadIfExists("MarkerType", this.defaultMarkerType);
            // Append and prepend durations use the keys RequireExamDelta and
            // RequireDiffFieldDelta, not their property names. Renaming these keys would stop
            // values already saved under them from loading.
            this.appendDuration = settingsDescription.LoadIfExists("RequireExamDelta", 0.0);

            this.prependDuration = settingsDescription.LoadIfExists("RequireDiffFieldDelta", 0.0);
            // The operator is saved as its enum name and parsed back here. A name that is not a
            // ThresholdOperator member makes Enum.Parse throw ArgumentException.
            this.thresholdOperator = (ThresholdOperator) Enum.Parse(typeof(ThresholdOperator), 
                settingsDescription.LoadIfExists("Operator", ThresholdOperator.Greater.ToString()));
        }

        /// <summary>
        /// Writes the same keys that ApplyDetectorSpecificSettings reads, with the operator as its
        /// name, so saving and loading round-trip.
        /// </summary>
        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            settingsDescription.Add("Threshold", this.threshold);
            settingsDescription.Add("ProcessAbsoluteData", this.processAbsoluteData);
            settingsDescription.Add("MinimumDuration", this.minimumDuration);
            settingsDescription.Add("MaximumDuration", this.maximumDuration);
            settingsDescription.Add("JoinInterval", this.joinInterval);
            settingsDescription.Add("MarkerType", this.markerType);
            settingsDescription.Add("Operator", this.thresholdOperator.ToString());
            settingsDescription.Add("RequireExamDelta", this.appendDuration);
            settingsDescription.Add("RequireDiffFieldDelta", this.prependDuration);
        }

        /// <summary>
        /// With the default numbers and operator Greater, this gives the lines "Threshold = 1",
        /// "Marker type = " plus the marker name, and "Conditional = "&gt;"". It ends with "1-100
        /// seconds, join @ 20 seconds" and no trailing newline. An operator outside the four cases
        /// adds no Conditional line.
        /// </summary>
        protected override string GetSettingsSummary()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(string.Format("Threshold = {0}", this.Threshold));
            builder.AppendLine(string.Format("Marker type = {0}", this.MarkerType));
            switch (this.Operator)
            {
                case ThresholdOperator.Greater:
                    builder.AppendLine("Conditional = \">\"");
                    break;

                case ThresholdOperator.GreaterOrEqual:
                    builder.AppendLine("Conditional = \">=\"");
                    break;

                case ThresholdOperator.Less:
                    builder.AppendLine("Conditional = \"<\"");
                    break;

                case ThresholdOperator.LessOrEqual:
                    builder.AppendLine("Conditional = \"<=\"");
                    break;
            }
            builder.Append(string.Format("{0}-{1} seconds, join @ {2} seconds", 
                this.MinimumDuration, this.MaximumDuration, this.JoinInterval));
            return builder.ToString();
        }

        public override string ScoringExtension
        {
            get
            {
                // Returns the marker type, so the scoring extension changes whenever a different
                // marker type is chosen.
                return this.markerType;
            }
        }

        protected override void CreateInputSources()
        {
            // Declares four inputs that pass the same resource string and empty strings. Only
            // Input passes true as the final argument.
            base.AddInputSource("Input", ResourceStrings.GetResourceString03(), string.Empty, 
                string.Empty, string.Empty, true);
            base.AddInputSource("InputExcluded", ResourceStrings.GetResourceString03(), 
                string.Empty, string.Empty, string.Empty, false);
            base.AddInputSource("RequireExam", ResourceStrings.GetResourceString03(), 
                string.Empty, string.Empty, string.Empty, false);
            base.AddInputSource("RequireDiffField", ResourceStrings.GetResourceString03(), 
                string.Empty, string.Empty, string.Empty, false);
        }
    }
}
