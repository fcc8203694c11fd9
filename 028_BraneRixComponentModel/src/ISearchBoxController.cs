/*
 * Drives a search box: settable input text, first, last, previous and next navigation, and Find by
 * term or by item.
 */
namespace BraneRix.ComponentModel
{
    public interface ISearchBoxController
    {
        string Input { get; set; }

        void First();
        void Last();
        void Previous();
        void Next();
        void Find (string searchTerm);
        void Find (object item);
    }
}
