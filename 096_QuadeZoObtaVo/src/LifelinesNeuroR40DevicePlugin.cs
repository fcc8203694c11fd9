/*
 * Registers the device type with the host by supplying a fixed identifier, display name and
 * category, and by allowing use only for the FW recording type. It builds LifelinesNeuroR40Device
 * instances whose HardwareSampleRate and BaudRate always end as "F250" and 115200.
 * GetDeviceInformation takes the base result and overrides its connection type and category.
 */
using Lorvitor.ComponentModel;
using QuadeZo.ObtaVo.Models;
using log4net;
using Lorvitor.CommonStrings;

namespace QuadeZo.ObtaVo
{
    public class LifelinesNeuroR40DevicePlugin: DevicePlugin
    {
        #region Overrides

        public LifelinesNeuroR40DevicePlugin()
        {
        }

        public override string ID
        {
            get { return "{F890335E-A843-4BDD-8118-9661A1AB68C3}"; }
        }

        public override string Name
        {
            get { return Strings.LifelinesNeuroR40; }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Polysomnography; }
        }

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return recordingType == RecordingTypeEnum.FW;
        }

        public override IDevice CreateDevice()
        {
            return new LifelinesNeuroR40Device
            {
                Properties = 
                {
                    ["HardwareSampleRate"] = "F250",
                    ["BaudRate"] = 115200
                }
            };
        }

        public override IDevice CreateDevice(DeviceInformation deviceInformation)
        {
            LifelinesNeuroR40Device device = new LifelinesNeuroR40Device();
            device.LoadProperties(deviceInformation.Properties);
            // Stored properties are loaded first so that these two assignments win over any saved
            // HardwareSampleRate or BaudRate; swapping the order would let saved values through.
            device.Properties["HardwareSampleRate"] = "F250";
            device.Properties["BaudRate"] = 115200;
            return device;
        }

        public override DeviceInformation GetDeviceInformation()
        {
            DeviceInformation deviceInformation = base.GetDeviceInformation();
            deviceInformation.ConnectionType = ConnectionType.WiFi;
            deviceInformation.Category = DeviceCategory.Polysomnography1;
            return deviceInformation;
        }

        #endregion
    }
}
