/*
 * Registers the C1 ADC as a signal-monitor device plugin that builds C1AdcDevice instances, either
 * blank or with saved properties loaded from a DeviceInformation.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace QuadeZo.QuadeZo.C1.Adc
{
    public class C1AdcPlugin : DevicePlugin
    {
        public override string ID
        {
            get { return nameof (C1.Adc.C1AdcPlugin); }
        }
        
        public override string Name
        {
            get { return Strings.LorvitorC1; }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.SignalMonitor; }
        }

        /// <summary>
        /// Rejects every recording type without looking at the argument.
        /// </summary>
        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return false;
        }

        public override IDevice CreateDevice()
        {
            return new C1AdcDevice();
        }

        public override IDevice CreateDevice(DeviceInformation deviceInfo)
        {
            var device = new C1AdcDevice();
            // deviceInfo must be non-null; its Properties are applied to the new device before it
            // is returned.
            device.LoadProperties(deviceInfo.Properties);
            return device;
        }
    }
}
