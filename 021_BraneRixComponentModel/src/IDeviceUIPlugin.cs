/*
 * Describes the UI side of a device plugin: images in three sizes, the device id it serves, UI
 * capabilities, a title, a firmware-upgrade check and handler registration.
 */
#region Namespaces

using System.Drawing;
using BraneRix.ComponentModel;


#endregion

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// device plugin
	/// </summary>
	public interface IDeviceUIPlugin : IPlugin
	{
        Image LargerImage { get; }
		Image LargeImage { get; }
        Image SmallImage { get; }
		
		string DeviceID { get; }
		DeviceUICaps Caps { get; }

	    bool FirmwareUpgradeAvailable( IDevice device );
	    string Title { get; }

	    void RegisterUIHandlers( IDeviceUIHandler handler );
	}
}
