/*
 * Looks up revisions by name, or by name and version number, and lists the heads.
 */
namespace BraneRix.ComponentModel
{
    public interface IRevisions
    {
        bool Contains(string name);

        bool Contains(string name, int version);

        IRevision this [string name] { get; }

        IRevision this [string name, int version] { get; }

        IRevision [] Heads { get; }
    }
}
