/*
 * Navigation hooks: one receives an untyped parameter, the other takes none.
 */
namespace ConfigMiniUi.Contracts.ViewModels;

public interface INavigationAware
{
    void OnNavigatedTo(object parameter);

    void OnNavigatedFrom();
}
