using System.Collections.Generic;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Library search by free text or by a chosen item, with each search returning a navigator over
    /// the matches.
    /// </summary>
    public interface ISearch
    {
        /// <summary>
        /// Tells callers whether a partial term can be searched directly.
        /// </summary>
        bool CanSearchOnPartialTerm { get; }
        /// <summary>
        /// Search on name or id
        /// </summary>
        ISearchNavigator Search(string searchTerm);

        ISearchNavigator Search(object searchItem);
    }


    /// <summary>
    /// Adds completion lists for partial terms, kept internal to this assembly.
    /// </summary>
    internal interface ISearchWithAutocomplete : ISearch
    {
        /// <summary>
        /// Completes on name or id
        /// </summary>
        List<object> ListCompletionsFor(string partialTerm);
    }
}
