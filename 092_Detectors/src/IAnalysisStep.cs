/// <summary>
/// Declares a step with a boolean Evaluate, an object-valued GetResult and a Flush.
/// </summary>
internal interface IAnalysisStep
{
    bool Evaluate();

    object GetResult();

    void Flush();
}
