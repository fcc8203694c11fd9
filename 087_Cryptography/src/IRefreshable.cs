/// <summary>
/// Internal contract exposing one parameterless Refresh operation to implementers.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
