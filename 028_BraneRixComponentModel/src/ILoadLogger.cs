/*
 * Logger of load actions, each passed to LogAction as one string.
 */
namespace BraneRix.ComponentModel
{
    public interface ILoadLogger
    {
        void LogAction(string action);
    }
}
