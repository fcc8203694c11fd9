/*
 * Drives marker search from a search box. Setting Input or calling a string Find passes the term
 * to MarkerSearchModel and then steps with Next, while First, Last, Previous and Next move the
 * model's navigator. Previous and Next wrap: past either end, they jump to the opposite end when
 * matches remain in the other direction.
 */
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core
{
    public class MarkerSearchController : ISearchBoxController
    {
        MarkerSearchModel _searchModel;
        string _input;
            
        public MarkerSearchController(MarkerSearchModel model)
        {
            _input = string.Empty;
            _searchModel = model;
            
        }

        public string Input
        {
            get { return _input; }
            set 
            { 
                _input = value;
                // Typed input counts as a partial term; Find() repeats it as a full term.
                InnerFind(_input, true);
            }
        }

        public void First()
        {
            if (_searchModel.Navigator != null)
                _searchModel.Navigator.JumpToFirst();
        }

        public void Last()
        {
            if (_searchModel.Navigator != null)
                _searchModel.Navigator.JumpToLast();
        }

        public void Previous()
        {
            if (_searchModel.PreviousEnabled)
            {
                _searchModel.Navigator.JumpToPrevious();
            }
            else if (_searchModel.NextEnabled)
            {
                // With nothing before the current match but something after it, this wraps to the
                // last match.
                _searchModel.Navigator.JumpToLast();
            }
            else
            {
                if (_searchModel.Navigator != null)
                    _searchModel.Navigator.JumpToFirst();
            }
        }

        public void Next()
        {
            if (_searchModel.NextEnabled)
            {
                _searchModel.Navigator.JumpToNext();
            }
            else if (_searchModel.PreviousEnabled)
            {
                // Likewise, this wraps to the first match when only earlier matches remain.
                _searchModel.Navigator.JumpToFirst();
            }
            else
            {
                if (_searchModel.Navigator != null)
                    _searchModel.Navigator.JumpToFirst();
            }
        }

        public void Find()
        {
            InnerFind(_input, false);
        }

        public void Find(string term)
        {
            InnerFind(term, false);
        }

        public void Find(object item)
        {
            // Searching by item only sets the term and does not step to a match.
            _searchModel.SetSearchTerm(item);
        }

        private void InnerFind(string term, bool isPartialTerm)
        {
            _searchModel.SetSearchTerm(term, isPartialTerm);
            this.Next();
        }
    }
}
