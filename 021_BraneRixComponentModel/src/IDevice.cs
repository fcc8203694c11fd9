using System.Windows.Forms;

namespace BraneRix.ComponentModel {

	/// <summary>
	///	Defines minimum interface for all devices.
	/// </summary>
	public interface IDevice {
		/// <summary>
		///	identifier for device
		/// </summary>
		string ID { get; }
		
        /// <summary>
        /// Descriptive information for the device, separate from its editable Properties.
        /// </summary>
        IDeviceInfo DeviceInfo { get; }

        /// <summary>
		///	Get or sets all available properties for device
		/// </summary>
		PropertyBag Properties { get; set; }

        /// <summary>
        /// Serial number for device.
        /// </summary>
        string Serial { get; }

        /// <summary>
        /// The name of the device provider.
        /// </summary>
        string Provider { get; }

        /// <summary>
        /// the name of the device
        /// </summary>
        string Name { get; }
        
        /// <summary>
        /// Callers may check this before offering UpgradeFirmware.
        /// </summary>
        bool IsFirmwareUpdateAvailable {
            get;
            }

        /// <summary>
        /// Upgrades the device firmware within the given workspace.
        /// </summary>
        void UpgradeFirmware( IWorkspace workspace );
		}
	}
