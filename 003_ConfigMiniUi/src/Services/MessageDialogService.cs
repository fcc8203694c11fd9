/*
 * Shows a modal two-button ContentDialog on the main window and reports whether the user picked
 * the first button.
 */
using Microsoft.UI.Xaml.Controls;
using MiniUi.Core.Contracts.Services;
using Windows.UI.WindowManagement;

namespace ConfigMiniUi.Services;

public class MessageDialogService: IMessageDialogService
{
    public async Task<bool> ShowMessageDialogAsync(string title, string content, string trueButton, string falseButton)
    {
        // A WinUI 3 ContentDialog needs a XamlRoot to show, so it is taken from the main window's
        // content. Calling this method before that content exists fails.
        var dlg = new ContentDialog
        {
            Title = title,
            Content = new TextBlock
            {
                Text = content,
                TextWrapping = Microsoft.UI.Xaml.TextWrapping.WrapWholeWords
            },
            PrimaryButtonText = trueButton,
            SecondaryButtonText = falseButton,
            XamlRoot = App.MainWindow.Content.XamlRoot
        };

        // Only the primary button gives true. The secondary button, or closing the dialog any
        // other way, gives false.
        return await dlg.ShowAsync() == ContentDialogResult.Primary;
    }
}
