using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A cursor over search matches. CurrentLocation only sets where the next jump starts from;
    /// FoundItem holds the match reached last.
    /// </summary>
    public interface ISearchNavigator
    {
        int Count { get; }

        void JumpToFirst();
        void JumpToLast();
        void JumpToNext();
        void JumpToPrevious();

        DateTime CurrentLocation { set; }

        SearchType SearchType { get; }
        object FoundItem { get; }

        /// <summary>
        /// Value used to indicate if more matches can be found from the current position
        /// </summary>
        bool CanJumpForward { get; }
        /// <summary>
        /// Value used to indicate if fewer matches can be found from the current position
        /// </summary>
        bool CanJumpBackwards { get; }

        /// <summary>
        /// Tells whether an item is a match for the current search, without moving the cursor.
        /// </summary>
        bool MatchesItem(object item);
    }
}
