/*
 * Backs a search box by trying a fixed chain of searchers in order: markers, time, epoch, then
 * signal. It keeps the navigator from the first one that returns non-null, and that navigator
 * answers match, found-item and jump-direction queries. Invalidated is raised when the sheet's
 * selected marker changes or the active scoring's query source changes. Close detaches the handler
 * on the active scoring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core
{
    public class MarkerSearchModel : ISearchBoxModel
    {
        public event EventHandler Invalidated;
        /// <summary>
        /// Held lower-cased, as set by SetSearchTerm.
        /// </summary>
        private string _searchTerm;
        private List<ISearch> _searches;
        private ISearchNavigator _navigator;
        private IRecording _recording;

        public MarkerSearchModel(IApplication application, IRecording recording, ISignalSheet sheet)
        {
            _recording = recording;
            recording.Scorings.Active.QuerySourceChanged += OnPerspectiveChanged;

            _searches = new List<ISearch>();
            _searches.Add(new MarkerSearcher(application, recording, new SheetMarkerSearchNavigator(sheet)));
            _searches.Add(new TimeSearcher(recording, sheet));
            _searches.Add(new EpochSearcher(recording, sheet));
            _searches.Add(new SignalSearcher(sheet));

            // Keeps a marker navigator's current position in step with the sheet's selection.
            sheet.SelectedMarkerChanged += new EventHandler<MarkerSelectionArgs>(sheet_SelectedMarkerChanged);
        }

        private void sheet_SelectedMarkerChanged(object sender, MarkerSelectionArgs e)
        {
            var navigator = _navigator as SheetMarkerSearchNavigator;
            if (navigator != null)
            {
                navigator.Current = e.NewSelection;
            }
            if (Invalidated != null)
            {
                Invalidated(this, EventArgs.Empty);
            }
        }

        public bool MatchesItem(object item)
        {
            return _navigator != null && _navigator.MatchesItem(item);
        }

        public SearchType CurrentSearchType
        {
            // A "#" anywhere in the term reports Expression whatever the navigator is; without a
            // navigator the result is NotSet.
            get { return _navigator != null ? (_searchTerm != null && _searchTerm.Contains("#")) ? SearchType.Expression : _navigator.SearchType : SearchType.NotSet; }
        }

        public object FoundItem
        {
            get { return _navigator != null ? _navigator.FoundItem : null; }
        }

        public void Close()
        {
            if (_recording != null)
                _recording.Scorings.Active.QuerySourceChanged -= OnPerspectiveChanged;
        }

        private void OnPerspectiveChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            if (Invalidated != null)
                Invalidated(this, new EventArgs());
        }

        internal ISearchNavigator Navigator
        {
            get { return _navigator; }
        }

        internal void InitializeNavigator(object searchItem)
        {
            // Reset first so the navigator stays null when no searcher matches; the order of
            // _searches decides which searcher wins.
            _navigator = null;
            foreach (var search in _searches)
                if ((_navigator = search.Search(searchItem)) != null)
                    break;
        }

        internal void InitializeNavigator(string searchTerm, bool isPartialTerm)
        {
            _navigator = null;
            // An empty term leaves no navigator, and a partial term skips searchers that cannot
            // search on partial terms.
            if (!String.IsNullOrEmpty(searchTerm))
                foreach (var search in _searches)
                    if ((!isPartialTerm || search.CanSearchOnPartialTerm) && (_navigator = search.Search(searchTerm)) != null)
                        break;
        }

        internal void SetSearchTerm(object searchItem)
        {
            InitializeNavigator(searchItem);
        }

        internal void SetSearchTerm(string term, bool isPartialTerm)
        {
            // A new search runs unless a navigator exists and the lower-cased term equals the
            // stored one, e.g. "REM" after "rem" does nothing. A null term clears both the term
            // and the navigator.
            if (_searchTerm == null || _navigator == null || term == null || _searchTerm.Length == 0 || _searchTerm != term.ToLower())
            {
                if (term == null)
                {
                    _searchTerm = null;
                    InitializeNavigator((object)null);
                }
                else
                {
                    _searchTerm = term.ToLower();
                    InitializeNavigator(term, isPartialTerm);
                }
            }
        }

        public object[] Completions
        {
            get
            {
                // Gathers suggestions from the searchers that support autocomplete, in list order,
                // passing an empty string when there is no term.
                List<object> completions = new List<object>();
                foreach (var search in _searches)
                {
                    var completionSearcher = search as ISearchWithAutocomplete;
                    if (completionSearcher != null)
                    {
                        var term = _searchTerm ?? string.Empty;
                        var completionsForSearcher = completionSearcher.ListCompletionsFor(term);
                        completions.AddRange(completionsForSearcher);
                    }
                }
                return completions.ToArray();
            }
        }

        public bool PreviousEnabled
        {
            get { return _navigator != null && _navigator.CanJumpBackwards; }
        }

        public bool NextEnabled
        {
            get { return _navigator != null && _navigator.CanJumpForward; }
        }
    }
}
