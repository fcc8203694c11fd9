
/*
 * Device and connection status values. The first fifteen members, Unknown through Lost, each carry
 * an EnumDescription that pairs a string key with the NsrStrings type; the rest carry none. Values
 * are positional from Unknown = 0, so a default OnlineStatus is Unknown.
 */
namespace Lorvitor.ComponentModel
{
	public enum OnlineStatus
	{
		[EnumDescription("UNKNOWN_ONLINE_STATUS", typeof(NsrStrings))]
		Unknown,
		[EnumDescription("OFFLINE_ONLINE_STATUS", typeof(NsrStrings))]
		Offline,
		[EnumDescription("IDLE_ONLINE_STATUS", typeof(NsrStrings))]
		Idle,
		[EnumDescription("RECORDING_ONLINE_STATUS", typeof(NsrStrings))]
		Recording,
		[EnumDescription("STREAMING_ONLINE_STATUS", typeof(NsrStrings))]
		Streaming,
		[EnumDescription("PAUSED_ONLINE_STATUS", typeof(NsrStrings))]
		Paused,
		[EnumDescription("ERROR_ONLINE_STATUS", typeof(NsrStrings))]
		Error,
		[EnumDescription("INITIALIZING_ONLINE_STATUS", typeof(NsrStrings))]
		Initializing,
		[EnumDescription("READY_ONLINE_STATUS", typeof(NsrStrings))]
		Ready,
		[EnumDescription("FIRMWARE_UPDATE_REQUIRED_ONLINE_STATUS", typeof(NsrStrings))]
		FirmwareUpgradeNeeded,
		[EnumDescription("CANCELLED_STATUS", typeof(NsrStrings))]
		Cancelled,
		// named by the DeviceStatusCtrl and LoFlo device (status images: OK, Busy/Warning)
		[EnumDescription("OK_ONLINE_STATUS", typeof(NsrStrings))]
		OK,
		[EnumDescription("BUSY_ONLINE_STATUS", typeof(NsrStrings))]
		Busy,
		[EnumDescription("WARNING_ONLINE_STATUS", typeof(NsrStrings))]
		Warning,
		[EnumDescription("LOST_ONLINE_STATUS", typeof(NsrStrings))]
		Lost,
		/// <summary>
		/// Members from here on have no EnumDescription. Each takes the next number (Disconnected
		/// is 15), so adding at the end keeps existing values, while inserting earlier renumbers
		/// every member after it.
		/// </summary>
		Disconnected,
		Online,
		Connecting, Complete,
		Online_only_devices, Stopping,
		Started, Connected, Stopped,
		NotStarted, Starting, Previewing, Ending, Available, NotFound,
		Configuring, DeviceNotConnected, ReceiveingRecordingData,
		Activated, Deactivated, Searching
	}
}
