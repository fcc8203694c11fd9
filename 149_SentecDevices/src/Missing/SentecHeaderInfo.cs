namespace BraneRix.Devices.SentecDevices
{
    // Written for this build (the other half of the partial class, in no part): the '#Data' header's barometric
    // pressure column and the unit ConvertTo_mmHG looks for (chosen).
    public partial class SentecHeaderInfo
    {
        public const string Spo2BarometricPressureChannel = "BP";
        public const string Spo2BarometricPressureUnit = "kPa";
    }
}
