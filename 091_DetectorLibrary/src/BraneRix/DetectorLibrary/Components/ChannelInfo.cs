namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Channel names BodySleepFeatureCalculator keys its input by. Each value is the member's own name,
    /// guessed; a caller keys its data with these same constants.
    /// </summary>
    internal static class ChannelInfo
    {
        public const string ABDOMEN_SIGNAL_A_MovementRespiration = "ABDOMEN_SIGNAL_A_MovementRespiration";
        public const string THORAX_SIGNAL_A_MovementRespiration = "THORAX_SIGNAL_A_MovementRespiration";
        public const string NOSEORMOUTH_AIRFLOW = "NOSEORMOUTH_AIRFLOW";
        public const string SNORE_MICROPHONE = "SNORE_MICROPHONE";
    }
}
