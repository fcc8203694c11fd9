namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Values count on after OldLegacy: NewLegacy is 2, FirstGen 3, SecondGen 4. T3PSG is set
	/// explicitly to 666.
	/// </summary>
	public enum SetupParserVersion
	{
		Undefined = -1,
		OldLegacy = 1,
		NewLegacy,
		FirstGen,
		SecondGen,
		T3PSG = 666,
		Unknown = Undefined, Latest = SecondGen, // names 144's T3 and C1 template wizards give their device UI context
		V2 = NewLegacy, V3 = FirstGen, V4 = SecondGen, // 061's names: the version of SetupParser's VersionNSetupParser
		UseMarkerInformationParser3 = FirstGen, UseMarkerInformationParser4 = SecondGen, // 061's device versions (chosen: parser N is VN)
		T3Legacy = OldLegacy, T3LegacyUTC2 = NewLegacy, T3PSuiteLegacy = T3PSG, // 061's older T3 firmware (chosen)
		WavesetupV2 = V2, // 098's A1 online device: the setup file it sends the A1 (parser V2's form)
		Lorvitor6_V3_1 = V2 // 140's DeviceUIHandler: firmware above it takes the configuration files (061: V3 and V4 do)
	}
}
