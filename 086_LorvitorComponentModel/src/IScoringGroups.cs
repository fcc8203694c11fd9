/*
 * A named scoring group holds scoring keys and categorised comments, tracks modification and
 * deletion, and can revert its keys; a collection creates, opens and finds groups by name or by
 * match expression.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface IScoringGroup
    {
        event EventHandler Updated;
        event EventHandler KeysModified;
        ScoringKey[] Revert();

        string Name { get; set; }
        IScoringCommentsByCategory Comments { get; }
        void AddComments(ScoringCommentCategory category, string key, string comment);

        bool IsModified { get; }
        DateTime DateModified { get; }

        DateTime DateCreated { get; }

        void Clear();

        bool Add(ScoringKey key);
        bool Remove(ScoringKey key);
        void ClearContent();

        bool Contains(ScoringKey key);
        /// <summary>
        /// Overload matching by detector name instead of a full scoring key.
        /// </summary>
        bool Contains(string detectorName);

        ScoringKey[] ScoringKeys { get; }

        void MarkDeleted();

        bool IsDeleted { get; }
    }
    public interface IScoringGroups
    {
        int Count { get; }
        IScoringGroup New();
        IScoringGroup New(string name);
        IScoringGroup Open(string name);

        IScoringGroup this[string name]
        {
            get;
        }
        string[] Names { get;   }

        bool Contains(string name);
        /// <summary>
        /// Takes an expression string rather than an exact name, unlike Contains.
        /// </summary>
        bool ContainsMatch(string expression);
    }
}
