// Written for this build (in no part), from its caller (the DataBind proxy's constructor): the library's settings, only the
// data bind service's address the proxy starts with (TxLinkData sets the device's own before every call).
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
