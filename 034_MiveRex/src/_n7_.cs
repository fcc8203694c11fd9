/// <summary>
/// Declares a processing contract and a restartable value-iteration contract.
/// </summary>
internal interface ITrackable
{
    void Process();

}

internal interface IIterationState
{
    bool HasNext();
    object GetValue();
    void Restart();
}
