/*
 * Flags selecting which parts of a recording to load. Members combine with bitwise OR, and several
 * names are aliases of the same bit.
 */
using System;

namespace Lorvitor.ComponentModel
{
	[Flags]
	[FlagsBaseEnum(0, nameof(All))]
	public enum LoadOptions
	{
		Waveforms = 1 << 0,
		Markers = 1 << 1,
		Parameters = 1 << 2,
		Media = 1 << 3,
		FilesOnly = 1 << 4,
		DeviceEvents = 1 << 5,
		PatientInfoOnly = 1 << 6, Signals = Waveforms, Events = DeviceEvents, Files = FilesOnly, SubjectInfo = PatientInfoOnly,

		/// <summary>
		/// All is 1+2+4+8+32 = 47, so it leaves out FilesOnly (16) and PatientInfoOnly (64).
		/// </summary>
		All = Waveforms | Markers | Parameters | Media | DeviceEvents
	}
}
