namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Four activation points, numbered 0 to 3 in the order declared.
    /// </summary>
    public enum CommandlineActivation
    {
        Immediate,
        Application,
        BeforeApplication,
        Compiled
    }
}
