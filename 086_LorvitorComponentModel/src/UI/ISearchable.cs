namespace Lorvitor.ComponentModel.UI
{
    public interface ISearchable
    {
        /// <summary>
        /// Gets the SearchBoxModel that is used by a SearchBoxControl.
        /// </summary>
        ISearchBoxModel SearchModel { get; }
        
        /// <summary>
        /// Gets the SearchBoxController that is used by a SearchBoxControl.
        /// </summary>
        ISearchBoxController SearchController { get; }

        /// <summary>
        /// Search text kept next to the search model and controller.
        /// </summary>
        string SearchText { get; set; }
    }
}
