/// <summary>
/// Names of the inputs the detectors read (written from its callers). Each is the KnownInputs name of the
/// input the detector's settings declare, which is also the name of the stream its phases open.
/// </summary>
internal static class Constants
{
    /// <summary>The breathing flow (cannula flow) of the Cheyne-Stokes and flow-limitation detectors.</summary>
    public const string BreathRateInputName = "CannulaFlow";
    public const string PositionInputName = "Position";
    public const string UncalibratedPTTInputName = "PTT";
}

/// <summary>The settings key of the flow-limitation threshold (written from its callers; the key is its name).</summary>
internal static class FlowLimitationDetectionConstants
{
    public const string FlowLimitationThresholdLabel = "FlowLimitationThreshold";
}

/// <summary>The settings keys of the manual-position ranges (written from its callers; each key is its name).</summary>
internal static class LabelValues
{
    public const string LeftLowValue = "LeftLowValue";
    public const string LeftHighValue = "LeftHighValue";
    public const string RightLowValue = "RightLowValue";
    public const string RightHighValue = "RightHighValue";
    public const string SupineLowValue = "SupineLowValue";
    public const string SupineHighValue = "SupineHighValue";
    public const string ProneLowValue = "ProneLowValue";
    public const string ProneHighValue = "ProneHighValue";
    public const string ScoreUpright = "ScoreUpright";
    public const string UprightLowValue = "UprightLowValue";
    public const string UprightHighValue = "UprightHighValue";
}

namespace Neuro.Lib
{
    /// <summary>
    /// The plugin IDs of the detectors (written from its callers): the IDs of their older twins, so
    /// protocols saved with the older detectors find the newer ones.
    /// </summary>
    internal static class DetectorLibrary
    {
        public const string CheyneStokes = "57d5b947-5ab2-445b-ae65-86f85a18efc0";
        public const string FlowLimitation = "BraneRix.All.Respiratory.FlowLimitationDetectorPlugin";
        public const string ManualPosition = "ManualPosition";
        public const string PTTDrops = "BraneRix.PTTDropsDetector";
    }
}
