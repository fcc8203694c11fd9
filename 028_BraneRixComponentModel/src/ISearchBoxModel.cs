/*
 * Search box state: completions, whether previous and next are enabled, the found item and the
 * current search type, with an Invalidated event and Close.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface ISearchBoxModel
    {
        event EventHandler Invalidated;

        void Close();

        object[] Completions { get; }

        bool PreviousEnabled { get; }

        bool NextEnabled { get; }

        bool MatchesItem (object item);

        object FoundItem { get; }

        SearchType CurrentSearchType { get; }
    }
}
