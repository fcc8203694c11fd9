namespace BraneRix.Devices.SentecDevices
{
    // Written from its callers (the other half of the partial class): the '#Data' header's barometric
    // pressure column and the unit ConvertTo_mmHG looks for (chosen).
    public partial class SentecHeaderInfo
    {
        public const string Spo2BarometricPressureChannel = "BP";
        public const string Spo2BarometricPressureUnit = "kPa";
    }
}
