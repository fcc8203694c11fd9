/// <summary>
/// Internal contract to commit, query readiness and read an untyped state object.
/// </summary>
internal interface IStatusProvider
{
    void Commit();
    bool IsReady();
    object GetState();
}
