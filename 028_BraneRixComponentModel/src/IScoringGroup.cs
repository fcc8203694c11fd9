/*
 * A named group of scoring keys with comments by category, modified and created dates, and a
 * deleted mark. Updated and KeysModified are plain events with no details.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IScoringGroup
    {
        event EventHandler Updated;
        event EventHandler KeysModified;

        /// <summary>
        /// Revert returns an array of scoring keys.
        /// </summary>
        ScoringKey[] Revert ();

        string Name { get; set; }

        IScoringCommentsByCategory Comments { get; }

        void AddComments(ScoringCommentCategory category, string key, string comment);

        bool IsModified { get; }

        DateTime DateModified { get; }

        DateTime DateCreated { get; }

        void Clear();

        /// <summary>
        /// Add and Remove return bools, unlike Clear and ClearContent.
        /// </summary>
        bool Add (ScoringKey key);

        bool Remove (ScoringKey key);

        void ClearContent ();

        bool Contains(ScoringKey key);

        ScoringKey [] ScoringKeys { get; }

        void MarkDeleted ();

        bool IsDeleted { get; }
    }
}
