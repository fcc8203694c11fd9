/*
 * Base for device plugins. Subclasses give identity, category, recording-type support and device
 * creation, while this class fixes the plugin type, reports a valid license and a 0.0.0 version,
 * and supplies defaults for pairing, docking, family and generation. GetDeviceInformation turns
 * these plugin values into a DeviceInformation, and ToString tags ambulatory and online recorders.
 */
using System;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Base device plugin
	/// </summary>
	/// <seealso cref="T:Lorvitor.ComponentModel.IDevicePlugin"/>
	public abstract class DevicePlugin : IDevicePlugin, IPlugin
	{
		public abstract string ID { get; }
		public abstract string Name { get; }
		public abstract DeviceCategory Category { get; }
		public abstract bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType);
		public abstract IDevice CreateDevice();
		public abstract IDevice CreateDevice(DeviceInformation deviceInformation);

		public virtual string Description => string.Empty;

		public LicensingStatus Licensing => LicensingStatus.HasValidLicense;

		public PluginType Type => PluginType.Device;

        public virtual SPPTemplates SppChannels { get; private set; }

        public virtual DeviceIdentificationType IdentificationType(string parentDeviceId)
        {
            return DeviceIdentificationType.None;
        }

        public virtual bool RequiresDock => false;

        public virtual bool DevicePairingPossible => false;

        /// <summary>
        /// The device family this device belongs to.
        /// </summary>
        public virtual DeviceFamily Family => DeviceFamily.Unknown;

        /// <summary>
        /// The device generation the device belongs to.
        /// </summary>
        public virtual DeviceGeneration Generation => DeviceGeneration.Unknown;

        public PluginStatus Status { get; set; }

        /// <summary>
        /// A new 0.0.0 Version on each read; because GetDeviceInformation copies it into
        /// HardwareVersion, the resulting DeviceInformation reports no hardware version.
        /// </summary>
        public Version Version => new Version(0, 0, 0);

        public virtual bool IsVirtual => false;

        public virtual DeviceInformation GetDeviceInformation()
		{
			// Name fills both Name and TypeName and Description becomes DeviceSummary; a fresh
			// GUID comes from the DeviceInformation constructor.
			return new DeviceInformation
			{
				Id = ID,
				Name = Name,
				TypeName = Name,
				Category = Category,
				HardwareVersion = Version,
				DeviceSummary = Description
			};
		}

		public override string ToString()
		{
            // Only the two recorder categories get a localized suffix; every other category shows
            // the bare Name.
            if (Category == DeviceCategory.DownloadRecorder)
			{
				return Name + " (" + Strings.ambulatory + ")";
            }

			if (Category == DeviceCategory.OnlineRecorder)
            {
                return Name + " (" + Strings.online + ")";
            }

			return Name;
		}
	}
}
