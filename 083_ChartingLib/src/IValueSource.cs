/// <summary>
/// Contract for a value provider that reports availability, returns its value as an untyped object,
/// and can be reset.
/// </summary>
internal interface IValueSource
{
	bool IsAvailable();

	object GetValue();

	void Reset();
}
