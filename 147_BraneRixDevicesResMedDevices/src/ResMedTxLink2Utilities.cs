/*
 * Builds a 16-bit channel template for an adapter signal, or returns null for signal names that
 * ResMedTxLink2ChannelInfo does not recognise.
 */
using System;
using Lorvitor.ComponentModel;
using QuadeZo.ResMedTxLink2Communication;

namespace BraneRix.Devices.ResMedDevices
{
    public static class ResMedTxLink2Utilities
    {
        public static ChannelTemplate ConvertTxLink2ChannelInfo2ChannelTemplate(this TxLink2ChannelInfoResponse.ChannelInfo channelInfo, string signalName, string deviceId, string deviceSerial, string unit, double samplingRate)
        {
            const int maxResMedValue = short.MaxValue;
            const int minResMedValue = short.MinValue;

            // The range comes from the shared cache, so the first range seen for a name is used
            // even if this channelInfo differs.
            var lorvitorChannelInfo = ResMedTxLink2ChannelInfo.GetChannelInfo(signalName, channelInfo.Unit, channelInfo.Max, channelInfo.Min);

            if (lorvitorChannelInfo == null)
            {
                return null;
            }

            // With physical = raw × Scale + Offset, raw −32768 gives PhysicalMinimum and raw 32767
            // gives PhysicalMaximum. For example, a range of 0 to 120 gives Scale = 120/65535 ≈
            // 0.00183 and Offset = 32768 × 120/65535 ≈ 60.0009.
            return new ChannelTemplate
            {
                DeviceID = deviceId,
                Format = DataFormat.Int16,
                DeviceSerial = deviceSerial,
                Scale = ((lorvitorChannelInfo.PhysicalMaximum - lorvitorChannelInfo.PhysicalMinimum) / (maxResMedValue - minResMedValue)),
                Offset = (((double)maxResMedValue * lorvitorChannelInfo.PhysicalMinimum - (double)minResMedValue * lorvitorChannelInfo.PhysicalMaximum) / (maxResMedValue - minResMedValue)),
                Type = lorvitorChannelInfo.Type,
                Label = lorvitorChannelInfo.Label,
                Unit = unit,
                Source = $"TxLink2;{deviceSerial}",
                SamplingRate = samplingRate
            };
        }
    }
}
