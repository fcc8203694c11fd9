/*
 * Provides signal search with autocomplete for one signal sheet. ListCompletionsFor offers the
 * recording's signals whose label or type name contains the typed text. Search(object) adds the
 * chosen signal to the sheet if it is absent and makes it the active signal. Both Search overloads
 * return null rather than a navigator.
 */
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core
{
    public class SignalSearcher : ISearchWithAutocomplete
    {
        private ISignalSheet _sheet;

        public SignalSearcher(ISignalSheet sheet)
        {
            _sheet = sheet;
        }

        public bool CanSearchOnPartialTerm => true;

        public ISearchNavigator Search(object searchItem)
        {
            var signal = searchItem as ISignal;
            if (signal != null)
            {
                // The Contains check stops the same signal from being added to the sheet twice.
                if (!_sheet.Contains(signal))
                    _sheet.Add(signal);
                _sheet.ActiveSignal = signal;
            }
            return null;
        }

        public ISearchNavigator Search(string searchTerm)
        {
            return null;
        }

        public List<object> ListCompletionsFor(string partialTerm)
        {
            List<object> completions = new List<object>();
            // When no recording is loaded in the workspace, the list of completions is empty.
            if (_sheet.Workspace.IsLoaded)
            {
                // The match can be anywhere in the text and ignores case, so "ead" matches a label
                // containing "Lead". A signal is added once even if both its label and its type
                // match.
                foreach (var signal in _sheet.Workspace.Recording.Signals)
                    if (signal.Info.Label.IndexOf(partialTerm, System.StringComparison.InvariantCultureIgnoreCase) != -1 ||
                        signal.Info.Type.ToString().IndexOf(partialTerm, System.StringComparison.InvariantCultureIgnoreCase) != -1)
                        completions.Add(signal);
            }
            return completions;
        }
    }
}
