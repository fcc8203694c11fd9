/*
 * Holds the settings for an arousal-adjustment run, read from and written as JSON, and checks
 * them. The four Apply flags must be present when JSON is read. Validate checks each duration for
 * being non-negative only when its matching flag is set; spontaneous arousal has no duration and
 * no check.
 */
using Newtonsoft.Json;

namespace Lorvitor.ComponentModel
{
    public class ArousalToolConfiguration
    {
        [JsonProperty(Required = Required.Always)]
        public bool ApplyRespiratoryArousal { get; set; }

        public double RespiratoryArousalDuration { get; set; }

        [JsonProperty(Required = Required.Always)]
        public bool ApplyPLMArousal { get; set; }

        public double PLMArousalDuration { get; set; }

        [JsonProperty(Required = Required.Always)]
        public bool ApplyLMArousal { get; set; }

        /// <summary>
        /// The duration properties are not marked required, so a missing duration reads as 0.0,
        /// which passes its check.
        /// </summary>
        public double LMArousalDuration { get; set; }

        [JsonProperty(Required = Required.Always)]
        public bool ApplySpontaneousArousal { get; set; }

        public Validation Validate()
        {
            return new[]
            {
                Validation.CreateIf(ApplyRespiratoryArousal, RespiratoryArousalDuration >= 0.0,
                    "RespiratoryArousalDuration must be greater or equal to 0"),
                Validation.CreateIf(ApplyPLMArousal, PLMArousalDuration >= 0.0,
                    "PLMArousalDuration must be greater or equal to 0"),
                Validation.CreateIf(ApplyLMArousal, LMArousalDuration >= 0.0,
                    "LMArousalDuration must be greater or equal to 0")
            }.ToValidation(";");
        }
    }
}
