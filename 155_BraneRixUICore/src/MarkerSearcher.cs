// Written from its caller: the members MarkerSearchModel calls (the constructor, ISearch and ISearchWithAutocomplete).
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Searches the active scoring of a recording for markers of one type; completions are the marker
    /// types the active scoring holds.
    /// </summary>
    public class MarkerSearcher : ISearchWithAutocomplete
    {
        private readonly IApplication _application;
        private readonly IRecording _recording;
        private readonly MarkerSearchNavigator _navigator;

        public MarkerSearcher(IApplication application, IRecording recording, MarkerSearchNavigator navigator)
        {
            _application = application;
            _recording = recording;
            _navigator = navigator;
        }

        /// <summary>A type name must be typed whole (or picked from the completions).</summary>
        public bool CanSearchOnPartialTerm => false;

        /// <summary>Searches by a marker type, marker key or marker (its type).</summary>
        public ISearchNavigator Search(object searchItem)
        {
            var type = searchItem as MarkerType ?? (searchItem as MarkerKey)?.Type ?? (searchItem as Marker)?.Key.Type;
            return type == null ? null : Navigate(type);
        }

        /// <summary>Searches by a type name (or name-classification) that the active scoring holds, ignoring case.</summary>
        public ISearchNavigator Search(string searchTerm)
        {
            if (string.IsNullOrEmpty(searchTerm))
                return null;
            var term = searchTerm.Trim();
            var type = Types().FirstOrDefault(t => string.Equals(t.ToString(), term, StringComparison.InvariantCultureIgnoreCase)
                                                 || string.Equals(t.Name.ToString(), term, StringComparison.InvariantCultureIgnoreCase));
            return type == null ? null : Navigate(type);
        }

        public List<object> ListCompletionsFor(string partialTerm)
        {
            return Types().Where(t => t.ToString().IndexOf(partialTerm ?? string.Empty, StringComparison.InvariantCultureIgnoreCase) != -1)
                          .Cast<object>().ToList();
        }

        private IEnumerable<MarkerType> Types()
        {
            var active = _recording?.Scorings?.Active;
            if (active == null || active.MarkerKeys == null)
                return Enumerable.Empty<MarkerType>();
            return active.MarkerKeys.Select(k => k.Type).Where(t => t != null && !t.IsEmpty).Distinct();
        }

        private ISearchNavigator Navigate(MarkerType type)
        {
            var active = _recording?.Scorings?.Active;
            if (active == null)
                return null;
            _navigator.SetSearch(active, type);
            return _navigator.Count > 0 ? _navigator : null;
        }
    }
}
