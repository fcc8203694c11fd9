namespace BraneRix.SignalProcessing.Base
{
	/// <summary>
	/// The message texts that the Base classes (SignalProcessingV3.cs) ask Resources for. No resources
	/// came with the part, so each text is its name.
	/// </summary>
	internal static class Resources
	{
		internal const string ERR_BAD_ARRAY_LENGTH = "ERR_BAD_ARRAY_LENGTH";
		internal const string ERR_BAD_SPECTRA_LENGTH = "ERR_BAD_SPECTRA_LENGTH";
		internal const string ERR_ILLEGAL_DROP_VALUE = "ERR_ILLEGAL_DROP_VALUE";
	}
}
