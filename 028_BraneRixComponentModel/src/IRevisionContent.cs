/*
 * Named, comparable revision content holding scoring keys and comments by category; it can be
 * cloned and marked deleted.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IRevisionContent : IComparable<IRevisionContent>
    {
        string Name { get; }

        ScoringKey [] Keys { get; }

        IScoringCommentsByCategory Comments { get; }

        bool Contains (ScoringKey key);

        bool IsDeleted { get; }

        IRevisionContent Clone ();

        void MarkDeleted ();
    }
}
