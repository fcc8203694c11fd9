namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Numbering starts at 1, so 0 has no named value. Parameters is 2 and Impedance is 9.
	/// </summary>
	public enum SourceType
	{
		Raw = 1,
		Parameters,
		Filter,
		Rereference,
		Transform,
		Epoch,
		Epoch3D,
		UniPolarRaw,
		Impedance,
		Derived, DerivedSignal = Derived // the type derived signals (008, 020) give themselves
	}

}
