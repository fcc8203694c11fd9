using System;

namespace Lorvitor.ComponentModel.UI
{
    /// <summary>
    /// NotSet is the last member, so it is not the default; the default is Epoch.
    /// </summary>
    public enum SearchType
    {
        Epoch,
        Time,
        Marker,
        Signals,
        Text,
        NotSet,
        All,
        Expression
    }

    /// <summary>
    /// Interface for a controller that controls a search box.
    /// </summary>
    public interface ISearchBoxController
    {
        /// <summary>
        /// The text currently typed in the search box.
        /// </summary>
        string Input { get; set; }

        /// <summary>
        /// Navigation commands; the model's FoundItem shows the result.
        /// </summary>
        void First();
        void Last();
        void Previous();
        void Next();
        /// <summary>
        /// One overload searches by text and the other by a given object.
        /// </summary>
        void Find(string searchTerm);
        void Find(object item);
    }

    /// <summary>
    /// Interface that defines a model for a search box.
    /// </summary>
    public interface ISearchBoxModel
    {
        /// <summary>
        /// Raised when the box should refresh its completions or enabled state.
        /// </summary>
        event EventHandler Invalidated;
        void Close();

        /// <summary>
        /// The completion list shown in the search box.
        /// </summary>
        object[] Completions { get; }
        /// <summary>
        /// The search box uses these to enable or disable its previous and next buttons.
        /// </summary>
        bool PreviousEnabled { get; }
        bool NextEnabled { get; }

        /// <summary>
        /// Returns true if the given item is the one that is being searched for.
        /// </summary>
        bool MatchesItem(object item);

        /// <summary>
        /// The item that was found when searching (see First, Last,... in ISearchBoxController).
        /// </summary>
        object FoundItem { get; }
        /// <summary>
        /// The kind of search that is active now.
        /// </summary>
        SearchType CurrentSearchType { get; }
    }
}
