namespace BraneRix.GenericDetectors
{
    using BraneRix.ComponentModel;
    using BraneRix.DetectorLibrary.Components;
    using System;
    using System.Text;

    /// <summary>
    /// Stored detector settings. The field defaults below must match the defaults passed to Load
    /// and Save, since SaveIfDirty compares against those.
    /// </summary>
    public class GenericAmplitudeDetectorSettings : DetectorSettings
    {
        bool processAbsoluteData;
        double prependDuration;
        double appendDuration;
        /// <summary>
        /// Kept apart from markerType so Load and Save always compare against the original default,
        /// even after markerType changes.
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
        /// Reads each value or falls back to the same defaults as the field initialisers.
        /// </summary>
        protected override void Load()
        {
            this.threshold = this.LoadIfExists("Threshold", 1.0);
            this.processAbsoluteData = this.LoadIfExists("ProcessAbsoluteData", false);
            this.minimumDuration = this.LoadIfExists("MinimumDuration", 1.0);
            this.maximumDuration = this.LoadIfExists("MaximumDuration", 100.0);
            this.joinInterval = this.LoadIfExists("JoinInterval", 20.0);
            this.markerType = this.LoadIfExists("MarkerType", this.defaultMarkerType);
            // Storage keys differ from the property names: RequireExamDelta holds AppendDuration
            // and RequireDiffFieldDelta holds PrependDuration. Renaming a key loses saved values.
            this.appendDuration = this.LoadIfExists("RequireExamDelta", 0.0);

            this.prependDuration = this.LoadIfExists("RequireDiffFieldDelta", 0.0);
            // The operator is stored by name, so renaming an enum member makes Enum.Parse throw on
            // older saved settings.
            this.thresholdOperator = (ThresholdOperator) Enum.Parse(typeof(ThresholdOperator), 
                this.LoadIfExists("Operator", ThresholdOperator.Greater.ToString()));
        }

        /// <summary>
        /// Each default passed here must equal the one in Load, so unsaved values come back
        /// unchanged.
        /// </summary>
        protected override void Save()
        {
            this.SaveIfDirty("Threshold", this.threshold, 1.0);
            this.SaveIfDirty("ProcessAbsoluteData", this.processAbsoluteData, false);
            this.SaveIfDirty("MinimumDuration", this.minimumDuration, 1.0);
            this.SaveIfDirty("MaximumDuration", this.maximumDuration, 100.0);
            this.SaveIfDirty("JoinInterval", this.joinInterval, 20.0);
            this.SaveIfDirty("MarkerType", this.markerType, this.defaultMarkerType);
            this.SaveIfDirty("Operator", this.thresholdOperator.ToString(), 
                ThresholdOperator.Greater.ToString());
            this.SaveIfDirty("RequireExamDelta", this.appendDuration, 0.0);
            this.SaveIfDirty("RequireDiffFieldDelta", this.prependDuration, 0.0);
        }

        /// <summary>
        /// Summary text for the user. An operator value outside the four cases adds no condition
        /// line. The durations and join interval appear but padding and absolute mode do not.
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

        /// <summary>
        /// The scoring extension is the chosen marker type.
        /// </summary>
        public override string ScoringExtension
        {
            get
            {
                return this.markerType;
            }
        }

        /// <summary>
        /// Only "Input" is required; the other three sources are optional. Their names parallel the
        /// RequireExam and RequireDiffField storage keys.
        /// </summary>
        protected override void CreateInputSources()
        {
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
