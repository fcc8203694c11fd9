namespace Lorvitor.ComponentModel
{
    using System;

    /// <summary>
    /// Derived listeners supply only the ID, the name and the listener factory. Licensing, Type and
    /// Version are fixed here and cannot be overridden.
    /// </summary>
    public abstract class DeviceListenerPlugin : IDeviceListenerPlugin, IPlugin
    {
        /// <summary>
        /// Creates a new instance of the device listener
        /// </summary>
        /// <param name="manager">Room and Device Manager</param>
        /// <returns>Returns a device listener object</returns>
        public abstract IDeviceListener CreateListener(IRoomAndDeviceManager manager);

        /// <summary>
        /// Gets the Device listener ID
        /// </summary>
        public abstract string ID { get; }

        /// <summary>
        /// Gets the Device listener name
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the Device listener description
        /// </summary>
        public virtual string Description
        {
            get
            {
                // Listeners that do not override this report an empty description, never null.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the licensing status of the device listener
        /// </summary>
        public LicensingStatus Licensing
        {
            get
            {
                // Every derived listener reports a valid licence, because this property is not
                // virtual.
                return LicensingStatus.HasValidLicense;
            }
        }

        /// <summary>
        /// Gets the Device listener type
        /// </summary>
        public PluginType Type
        {
            get
            {
                // The kind is fixed, so hosts can always treat these plugins as device listeners.
                return PluginType.DeviceListener;
            }
        }

        /// <summary>
        /// Gets or sets the Device listener status
        /// </summary>
        public PluginStatus Status { get; set; }

        /// <summary>
        /// Gets the device listener version
        /// </summary>
        public Version Version
        {
            get
            {
                // Each call returns a new 1.0.0 instance, whatever the derived listener's own
                // release is.
                return new Version(1, 0, 0);
            }
        }
    }
}
