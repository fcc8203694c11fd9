/*
 * Declares navigation over search hits: jumps to first, last, next and previous, with flags for
 * whether each direction can move.
 */
using System;

namespace Lorvitor.ComponentModel.UI
{
    public interface ISearchNavigator
    {
        int Count { get; }

        void JumpToFirst();

        void JumpToLast();
        
        void JumpToNext();
        
        void JumpToPrevious();

        /// <summary>
        /// Write-only; there is no getter.
        /// </summary>
        DateTime CurrentLocation { set; }

        SearchType SearchType { get; }

        object FoundItem { get; }

        /// <returns>IsTrue if item is matching navigator object type, false otherwise</returns>
        bool MatchesItem(object item);

        bool CanJumpForward { get; }
        bool CanJumpBackwards { get; }
    }
}
