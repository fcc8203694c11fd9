/*
 * Callbacks a view model implements to react to navigation to and from its page.
 */
namespace UploadMiniUi.Contracts.ViewModels;

public interface INavigationAware
{
    void OnNavigatedTo(object parameter);

    void OnNavigatedFrom();
}
