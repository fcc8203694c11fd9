// Written from its callers: the names under which PowerbandAnalysisPhase finds its channels, the
// input sources the settings declare, in their order (the first, the one required, is the EEG the phase cannot do without).
internal static class Signals
{
	public const string ChannelEEG = "SomeEMGChannel1";
	public const string ChannelEMG = "SomeEMGChannel2";
	public const string ChannelCO2 = "SomeEMGChannel3";
	public const string ChannelTCO2 = "SomeAccel";
}
