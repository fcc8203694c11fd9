/*
 * Groups a search box's model, controller and current search text.
 */
namespace BraneRix.ComponentModel
{
    public interface ISearchable
    {
        ISearchBoxModel SearchModel { get; }
        ISearchBoxController SearchController { get; }
        string SearchText { get; set; }
    }
}
