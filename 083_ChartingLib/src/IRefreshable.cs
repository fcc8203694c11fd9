/// <summary>
/// Contract for objects that can be told to refresh themselves through one parameterless call.
/// </summary>
internal interface IRefreshable
{
	void Refresh();
}
