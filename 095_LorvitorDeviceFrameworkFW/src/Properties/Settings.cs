// The library's settings, written from the DataBind proxy's use: the data bind service's address it starts with.
using Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses;

namespace Lorvitor.DeviceFrameworkFW.Properties
{
    internal sealed class Settings
    {
        public static readonly Settings Default = new Settings();

        public string Lorvitor_DeviceFrameworkFW_TxLinkClasses_NetworkApplianceInterface_DataBind
        {
            get { return string.Format(TxLinkParameters.DataBindUrl, "localhost"); }
        }
    }
}
