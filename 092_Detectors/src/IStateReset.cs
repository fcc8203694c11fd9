/// <summary>
/// Declares one parameterless, void Reset operation for implementers to supply.
/// </summary>
internal interface IStateReset
{
    void Reset();
}
