/*
 * Declares a sheet that exposes its search box controller.
 */
namespace Lorvitor.ComponentModel.UI
{
    public interface ISearchSheet
    {
        ISearchBoxController SearchController { get; } 
    }
}
