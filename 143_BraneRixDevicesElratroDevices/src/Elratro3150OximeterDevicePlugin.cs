/*
 * Registers the serial Elratro 3150 with the plugin system. It reports fixed identity values and a
 * description, and creates Elratro3150OximeterDevice instances, loading stored properties when
 * given. Its ID equals the device's TypeID, and identification depends on the parent device id.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.Devices.ElratroDevices
{
    public class Elratro3150OximeterDevicePlugin : DevicePlugin
    {
        public override string ID
        {
            get { return "Elratro3150"; }
        }

        public override string Name
        {
            get { return Strings.Elratro3150Name; }
        }

        public override bool IsVirtual
        {
            get { return true; }
        }

        public override string Description
        {
            get { return Strings.Elratro3150_Description; }
        }

        public override DeviceGeneration Generation
        {
            get { return DeviceGeneration.First; }
        }

        public override DeviceFamily Family
        {
            get { return DeviceFamily.ElratroOximeter; }
        }

        /// <summary>
        /// Built again on each read, with the same arguments the BLE plugin uses.
        /// </summary>
        public override SPPTemplates SppChannels
        {
            get
            {
                return ElratroUtilities.CreateSppTemplates("Elratro3150", string.Empty, string.Empty, 6);
            }
        }

        /// <summary>
        /// Properties are loaded so that OnLoadSettings can restore the serial number and country
        /// code and rebuild the template.
        /// </summary>
        public override IDevice CreateDevice(DeviceInformation deviceInfo)
        {
            var device = new Elratro3150OximeterDevice();
            device.LoadProperties(deviceInfo.Properties);
            return device;
        }

        public override IDevice CreateDevice()
        {
            return new Elratro3150OximeterDevice();
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Oximeter; }
        }

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return true;
        }
        
        /// <summary>
        /// "3150" gives SelfIdentification and any other id gives ParentDevice. parentDeviceId must
        /// not be null, since Equals is called on it.
        /// </summary>
        public override DeviceIdentificationType IdentificationType(string parentDeviceId)
        {
            return parentDeviceId.Equals("3150") ? DeviceIdentificationType.SelfIdentification : DeviceIdentificationType.ParentDevice;
        }
    }
}
