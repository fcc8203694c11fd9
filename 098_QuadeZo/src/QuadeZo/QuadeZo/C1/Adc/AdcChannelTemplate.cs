/*
 * Builds the recording template for one C1 ADC input as a raw, bipolar, DC float channel at
 * AdcConstants.SamplingRate.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace QuadeZo.QuadeZo.C1.Adc
{
    public class AdcChannelTemplate
    {
        public AdcChannelTemplate() { }
        /// <summary>
        /// adcChannelNumber sets the channel number, type and name suffix, while channelNumberLabel
        /// sets only the label, so (0, 1) gives channel number 0 with a label ending in 1.
        /// </summary>
        public static ChannelTemplate GetChannelTemplate(int adcChannelNumber, int channelNumberLabel)
        {
            return new ChannelTemplate
            {
                DeviceID = DeviceConstants.Device_TypeID_LorvitorC1,
                DeviceSerial = DeviceConstants.Device_SerialNumber_LorvitorC1,
                Source = Strings.Device_Source_LorvitorC1,
                Format = DataFormat.Float,
                Label = Strings.DeviceChannel_Label_AdcChannel + channelNumberLabel,
                Type = new SignalType(Strings.DeviceChannel_Type_AdcChannel + adcChannelNumber),

                SamplingRate = AdcConstants.SamplingRate,
                Scale = 0.00015259255,
                Offset = 0.0,
                IsBipolar = true,
                IsDC = true,
                ChannelNumber = adcChannelNumber,

                Unit = Strings.DeviceChannel_Unit_AdcChannel,
                Name = Strings.DeviceChannel_Name_AdcChannel + adcChannelNumber,
                SourceType = SourceType.Raw
            };
        }
    }
}
