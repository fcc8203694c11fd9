using System;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Flags may be combined, for example Calibration and Impedance together give 6.
	/// </summary>
	[Flags]
	public enum DeviceUICaps
	{
		None = 0,
		Configuration = 1,
		Calibration = 2,
		Impedance = 4,
		Manage = 8,
		Photic = 16,
		Templates = 32,
		HasTemplates = Templates, // 140's name for it
		CapNetworkDevice = 128, // 148's TxLink UI plugins (a device reached over the network); a new flag
		Add = AddNew, // 158's generic video UI plugin's name for it
		AddNew = 64, // 101's LoFlo UI plugin (it adds new devices); a new flag
		Edit = 256, // 011's R40 UI plugin (editing only); a new flag
		AcceptsDevice = 512, // 013's playback UI plugin (a device it takes as it is); a new flag
		ByID = 1024, // 144's OnlineDeviceUIPlugin (an online device identified by its id and serial); a new flag
		Configure = Configuration, // 016's A1 PSG UI plugin's name for it
		Download = 2048, Acquisition = 4096, // 016's C1 and T3 UI plugins (a device that downloads, that records); new flags
		StartRecording = 8192, StopRecording = 16384, FirmwareUpgrade = 32768 // 016's A1 PSG and A1S UI plugins; new flags
	}
}
