namespace BraneRix.DetectorLibrary
{
    /// <summary>
    /// The input streams the detector phases open by name. A phase's streams carry the names of the
    /// detector's input sources (Lorvitor.ComponentModel.KnownInputs), so these are those names;
    /// CannulaFlow is the signal type the cannula-flow artifact phase matches.
    /// </summary>
    internal static class SignalTypes
    {
        public const string SpO2 = "Saturation";
        public const string PTT = "PTT";
        public const string AbdomenEffort = "Abdomen";
        public const string ThoraxEffort = "Thorax";
        public static readonly Lorvitor.ComponentModel.SignalType CannulaFlow = Lorvitor.ComponentModel.SignalTypes.CannulaFlow;
    }
}
