/*
 * Models versioned scoring revisions: each revision has a version, owner, creation date and
 * content of scoring keys and comments, and a collection finds revisions by name, optionally by
 * version, and lists the heads.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface IRevision : IComparable<IRevision>
    {
        int Version { get; }
        string Owner { get; }
        DateTime DateCreated { get; }
        IRevisionContent Content { get; }
    }

    public interface IRevisionContent : IComparable<IRevisionContent>
    {
        string Name { get; }
        ScoringKey[] Keys { get; }
        IScoringCommentsByCategory Comments { get; }
        bool Contains(ScoringKey key);
        bool IsDeleted { get; }
        IRevisionContent Clone();
        void MarkDeleted();
    }

    public interface IRevisions
    {
        bool Contains(string name);
        bool Contains(string name, int version);

        IRevision this[string name] { get; }
        IRevision this[string name, int version] { get; }
        IRevision[] Heads { get; }
    }
}
