/*
 * Base class for device UI plugins. It fixes the metadata that its subclasses share: supplier,
 * licensing, plugin type, default version and an empty description. Subclasses supply identity,
 * images, capabilities, firmware checks and handler registration. Status is the only stored state,
 * and outside code sets it. ToString and Title both fall back to the abstract Name, so a subclass
 * that only supplies Name still gets readable display text.
 */
using System.Drawing;

namespace BraneRix.ComponentModel
{
    public abstract class DeviceUIPlugin : IDeviceUIPlugin
    {
        private PluginStatus _status;

        public string FileName
        {
            // GetType resolves the runtime subclass rather than this base class, so this is the
            // location of the assembly that defines the concrete plugin.
            get { return GetType().Assembly.Location; }
        }

        public virtual string Description
        {
            get { return string.Empty; }
        }

        public abstract System.Drawing.Image LargerImage { get; }
        public abstract System.Drawing.Image LargeImage { get; }
        public abstract System.Drawing.Image SmallImage { get; }
        public string Supplier
        {
            get { return "Northwind Instruments"; }
        }

        public string SupplierURL
        {
            get { return "http://www.northwind-instruments.example"; }
        }

        public LicensingStatus Licensing
        {
            get { return LicensingStatus.NoneRequired; }
        }

        public PluginType Type
        {
            get { return PluginType.DeviceUI; }
        }

        public PluginStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public virtual System.Version Version
        {
            get { return new System.Version(1,0,0); }
        }

        public override string ToString()
        {
            return Name;
        }

        public virtual string Title
        {
            get { return Name; }
        }

        public abstract string DeviceID { get; }
        public abstract DeviceUICaps Caps { get; }

        public abstract bool FirmwareUpgradeAvailable(IDevice device);
        public abstract void RegisterUIHandlers(IDeviceUIHandler handler);

        public abstract string ID { get; }
        public abstract string Name { get; }
    }
}
