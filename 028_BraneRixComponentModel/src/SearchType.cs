/*
 * Kind of search; NotSet is last (5), so a default SearchType is Epoch.
 */
namespace BraneRix.ComponentModel
{
    public enum SearchType
    {
        Epoch, 
        Time, 
        Marker, 
        Signals,
        Text,
        NotSet
    }
}
