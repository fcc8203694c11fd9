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
		Unknown = Undefined, Latest = SecondGen // names 144's T3 and C1 template wizards give their device UI context
	}
}
