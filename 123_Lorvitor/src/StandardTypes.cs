// Written from its callers: no part holds these names of the inputs; the values are chosen from their callers
// (RipAbdomenCalibratedSignal looks up the Thorax type labelled "THORAX CAL", so the calibrated labels follow it).

/// <summary>Main signal types that the standard derived signals look their inputs up by.</summary>
internal static class StandardTypes
{
    public const string Thorax = "Thorax";
    public const string ThoraxCal = "ThoraxCal";
    public const string AbdomenCal = "AbdomenCal";
    public const string Acceleration = "Acceleration";
    public const string Acceleration_2 = "Acceleration.2";
    public const string Acceleration_3 = "Acceleration.3";
}

/// <summary>Channel labels (references) the standard derived signals look their inputs up by.</summary>
internal static class StandardChannelLabels
{
    public const string Thorax_Cal = "THORAX CAL";
    public const string Abdomen_Cal = "ABDOMEN CAL";
    public const string AccelerationX = "X";
    public const string AccelerationY = "Y";
}

/// <summary>Names of the pressure plugin's recording file, which the snore signal reads its input from.</summary>
internal static class PlugInIdentification
{
    public const string PressureFile = "Pressure";
    public const string PressurePlugInFileName = "PressurePlugIn";
}
