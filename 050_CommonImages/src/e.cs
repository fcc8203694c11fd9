/// <summary>
/// Declares two contracts without behaviour: a refresh action, and readiness checks with untyped
/// status and reset.
/// </summary>
internal interface IRefreshable
{
	void Refresh();
}

internal interface IStatusSource
{
	bool IsReady();

	object GetStatus();

	void Reset();
}
