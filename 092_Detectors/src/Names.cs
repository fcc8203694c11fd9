/// <summary>
/// Names of the input streams the detectors' phases open (written from its callers). A phase's stream
/// carries the name of the detector's input source (KnownInputs.Describe), so each value is the input name that
/// the detector's settings declare for the stream the phase reads.
/// </summary>
internal static class Names
{
    internal static class Streams
    {
        public const string Spo2Masimo = "Saturation";
        public const string CannulaPressure = "flow_press.flow_press";
        public const string EffortBands = "Thorax";
        public const string NasalPressure = "NasalPressure";
        public const string Thermistor = "Thermistor";
        // The activity signal: the activity detector and the snoring detector's movement exclusion read it.
        public const string SnoringSignal = "Activity";
        public const string BodyAngle = "PositionIndex";
        public const string AccelerometerDc = "UprightActigraphy";
        public const string Emg2 = "AMG";
    }
}

/// <summary>
/// Canonical stream names of the snoring and pulse-artifact inputs (written from its callers), the input
/// names their detectors' settings declare.
/// </summary>
internal static class Canonical
{
    internal static class Oximetry
    {
        public const string PlethysmographAmplitude = "PulseArtifactFinalSignal";
    }

    internal static class Snore
    {
        public const string Energy1 = "Snores";
        public const string Energy2 = "FineMovementDetectorNuisanceFlags";
    }

    internal static class Respiratory
    {
        public const string Position = "CoarseMovementDetectorPositiveFlags";
    }
}
