namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The operator used to combine conditions; values 0 and 1 are set explicitly.
    /// </summary>
    public enum OperatorType
    {
        Or = 0,
        And = 1
    }

    /// <summary>Function pointer used to resolve string representation of operators </summary>
    public delegate string OperatorAsStringDelegate(OperatorType op);

}
