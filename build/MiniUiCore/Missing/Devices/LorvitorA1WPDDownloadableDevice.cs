// STAND-IN while Core leaves out 098's A1 download device (098's LorvitorA1WPDDownloadableDevice.cs, the devices
// issue's): its type and the members 061 asks of it, so that 061's checks for a connected A1 compile; nothing makes
// one here, so they answer false. build/MiniUiCore takes this file only while build/Core/parts/098_QuadeZo.props
// leaves 098's file out.
using Lorvitor.ComponentModel;

namespace QuadeZo.QuadeZo.A1;

public abstract class LorvitorA1WPDDownloadableDevice
{
    public abstract IDeviceStream GetFileStream(string path);

    public abstract long GetFileStreamLength(string path);
}
