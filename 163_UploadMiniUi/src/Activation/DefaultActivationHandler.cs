/*
 * Handles a launch activation only when no earlier handler has put content into the navigation
 * frame, and then navigates to the page keyed by the main view model's full type name, passing the
 * launch arguments on.
 */
using Microsoft.UI.Xaml;
using UploadMiniUi.Contracts.Services;
using UploadMiniUi.ViewModels;

namespace UploadMiniUi.Activation;

public class DefaultActivationHandler(INavigationService navigationService) : ActivationHandler<LaunchActivatedEventArgs>
{
    private readonly INavigationService _navigationService = navigationService;

    protected override bool CanHandleInternal(LaunchActivatedEventArgs args) =>
        // None of the ActivationHandlers has handled the activation.
        _navigationService.Frame?.Content == null;

    protected override async Task HandleInternalAsync(LaunchActivatedEventArgs args)
    {
        _navigationService.NavigateTo(typeof(MainViewModel).FullName!, args.Arguments);

        // Navigation itself is synchronous, so the completed task only satisfies the async
        // signature.
        await Task.CompletedTask;
    }
}
