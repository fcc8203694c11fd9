/*
 * Registers the finger-link device type with the data engine's plugin system. It reports a fixed
 * ID, name and Bluetooth category, and builds LorvitorFingerLinkDevice instances, either blank or
 * filled from stored device information. Devices are identified by name, pairing is reported as
 * not possible, and the type is marked as virtual and as needing a dock.
 */
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;

namespace Lorvitor.FingerLinkDevice
{
    public class LorvitorFingerLinkDevicePlugin : DevicePlugin
    {
        public override string ID
        {
            get { return DeviceIds.LorvitorFingerLinkID; }
        }

        public override string Name
        {
            get { return Strings.LorvitorFingerLink; }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Bluetooth; }
        }

        /// <summary>
        /// The recording type is not inspected, so every recording type is accepted.
        /// </summary>
        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return true;
        }

        public override bool DevicePairingPossible
        {
            get { return false; }
        }

        public override DeviceIdentificationType IdentificationType(string parentDeviceId)
        {
            return DeviceIdentificationType.DeviceName;
        }

        public override bool RequiresDock
        {
            get { return true; }
        }

        public override bool IsVirtual
        {
            get
            {
                return true;
            }
        }

        public override IDevice CreateDevice()
        {
            return new LorvitorFingerLinkDevice();
        }

        /// <summary>
        /// Each read builds a new collection with one serial-port template at 9600 baud and flow
        /// control off, so changes made to the returned collection are not kept.
        /// </summary>
        public override SPPTemplates SppChannels
        {
            get
            {
                SPPTemplates templates = new SPPTemplates();
                SPPTemplate template = new SPPTemplate
                {
                    DeviceID = DeviceIds.LorvitorFingerLinkID,
                    BluetoothID = string.Empty,
                    DeviceSerial = string.Empty,
                    BaudRate = 9600,
                    Flowcontrol = SPPTemplate.FlowControl.Off
                };
                templates.Add(template);
                return templates;
            }
        }

        /// <summary>
        /// deviceInformation must not be null, because its Properties are read here and applied to
        /// the new device through LoadProperties.
        /// </summary>
        public override IDevice CreateDevice(DeviceInformation deviceInformation)
        {
            var device = new LorvitorFingerLinkDevice();
            device.LoadProperties(deviceInformation.Properties);
            return device;
        }
    }
}
