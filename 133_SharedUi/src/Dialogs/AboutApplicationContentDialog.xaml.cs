/*
 * Code-behind for an About dialog that builds its own view model from the injected services and
 * shows the view model's EULA as read-only RTF.
 */
using Microsoft.Extensions.Logging;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml.Controls;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Models;
using SharedUi.ViewModels;
using Windows.Foundation;

namespace SharedUi.Dialogs;

public sealed partial class AboutApplicationContentDialog : ContentDialog
{
    public AboutDialogViewModel ViewModel { get; }

    public AboutApplicationContentDialog(AppSettings appSettings, ILanguageSettingsService languageSettingsService, ILogger<AboutDialogViewModel> logger)
    {
        InitializeComponent();
        ViewModel = new AboutDialogViewModel(appSettings, languageSettingsService, logger);
        // Runs last because it needs both the loaded EulaTextBox and the assigned ViewModel.
        PopulateRtf();
    }

    private void PopulateRtf()
    {
        string rtfContent = ViewModel.EulaContent;
        EulaTextBox.Document.SetText(TextSetOptions.FormatRtf, rtfContent);
        // The text box is made read-only only after the text is set.
        EulaTextBox.IsReadOnly = true;
    }

    private void OnCloseButtonClick(ContentDialog sender, ContentDialogButtonClickEventArgs args)
    {
        Hide();
    }
}
