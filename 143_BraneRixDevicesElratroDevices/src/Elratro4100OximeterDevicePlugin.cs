using BraneRix.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.ElratroDevices
{
    public class Elratro4100OximeterDevicePlugin : DevicePlugin
    {
        /// <summary>
        /// The ID of this plugin
        /// </summary>
        public override string ID
        {
            get
            {
                // This uses the same helper constant as Elratro4100OximeterDevice.ID, so the plugin
                // and the devices it creates share one ID.
                return ElratroOximeterHelper.OximeterPluginID;
            }
        }

        /// <summary>
        /// The name of this device
        /// </summary>
        public override string Name
        {
            get
            {
                return Strings.Elratro4100_Name;
            }
        }

        /// <summary>
        /// Property to indicate that the plugin can create a device
        /// </summary>
        public override bool CanCreate
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Property to indicate that the plugin is virtual
        /// </summary>
        public override bool IsVirtual
        {
            get
            { return true; }
        }

        /// <summary>
        /// Function to create a new device
        /// </summary>
        /// <returns>The created device</returns>
        public override IDevice CreateDevice()
        {
            // Each call returns a new device with no PIN, so Serial stays null until its settings
            // are loaded.
            return new Elratro4100OximeterDevice();
        }

        /// <summary>
        /// Function to create a device listener
        /// For this device the return value is null
        /// </summary>
        /// <returns>Always null</returns>
        public override IDeviceListener CreateListener()
        {
            // The device is virtual, so it is only ever obtained through CreateDevice and never
            // through a listener.
            return null;
        }

        /// <summary>
        /// Category of this device
        /// </summary>
        public override DeviceCategory Category
        {
            get { return DeviceCategory.Oximeter; }
        }

        /// <summary>
        /// Description of this device
        /// </summary>
        public override string Description
        {
            get
            {
                return Strings.Elratro4100_Description;
            }
        }
    }
}
