/*
 * Bit flags for device UI features a plugin supports; several names are aliases sharing one bit.
 */
using System;

namespace Lorvitor.ApplicationModel
{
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
		HasTemplates = Templates,
		CapNetworkDevice = 128,
		/// <summary>
		/// Add is an alias of AddNew, bit 64, declared on the next line.
		/// </summary>
		Add = AddNew,
		AddNew = 64,
		Edit = 256,
		AcceptsDevice = 512,
		ByID = 1024,
		Configure = Configuration,
		Download = 2048, Acquisition = 4096,
		StartRecording = 8192, StopRecording = 16384, FirmwareUpgrade = 32768
	}
}
