
namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Display text for each value comes from its EnumDescription key in NsrStrings, so a new value
	/// should get a resource key as well. Unknown is 0, the default.
	/// </summary>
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
		// named by 156's DeviceStatusCtrl and 100's LoFlo device (status images: OK, Busy/Warning)
		[EnumDescription("OK_ONLINE_STATUS", typeof(NsrStrings))]
		OK,
		[EnumDescription("BUSY_ONLINE_STATUS", typeof(NsrStrings))]
		Busy,
		[EnumDescription("WARNING_ONLINE_STATUS", typeof(NsrStrings))]
		Warning,
		[EnumDescription("LOST_ONLINE_STATUS", typeof(NsrStrings))]
		Lost, // named by 130's UpdateSignalStatusBarCommand (connection to the device lost)
		Disconnected, // named by 143's Elratro 3150 (its serial link is gone)
		Online, // named by 109's Radical-7 device (data arrives)
		Connecting, Complete, // named by 156's InitializeOnlineDeviceDialog (the device is connecting / its initialisation has ended)
		Online_only_devices, Stopping, // named by 094's Dispatcher (online / only its devices online / stopping)
		Started, Connected, Stopped, // named by 044's FingerLink device (its writer set / data arriving / stopped); Started also by 157
		NotStarted, Starting, Previewing, Ending, Available, NotFound, // named by 157's video devices (video stream states)
		Configuring, DeviceNotConnected, ReceiveingRecordingData, // named by 096's R40 amplifier (configuring / heartbeat lost / data arriving)
		Activated, Deactivated, Searching // named by 098's C1 ADC device (its data arrives / stopped) and access point (looking for a recorder)
	}
}
