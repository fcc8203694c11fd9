/*
 * Fixed C1 ADC values: channels per packet, default rate, per-call cap.
 */
namespace QuadeZo.QuadeZo.C1.Adc
{
    public class AdcConstants
    {
        public const int NumberOfChannels = 14;
        public const double SamplingRate = 250.02;

        public const int MaxPacketsPerCall = 50;
    }
}
