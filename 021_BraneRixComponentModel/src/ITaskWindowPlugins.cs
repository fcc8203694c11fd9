/*
 * Read-only set of task window plugins, listed whole or found by string id.
 */
namespace BraneRix.ComponentModel
{
    public interface ITaskWindowPlugins
    {
        ITaskWindowPlugin[] Plugins { get; }

        ITaskWindowPlugin Find(string id);
    }
}
