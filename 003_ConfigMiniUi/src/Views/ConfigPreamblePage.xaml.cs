/*
 * Code-behind for a WinUI page that takes its view model and logger from the app's service
 * container, logs and rethrows XAML parse failures while constructing, opens an about dialog on a
 * button click and flips the page theme from a keyboard accelerator.
 */
using System;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Markup;
using Microsoft.Windows.AppNotifications;

using SharedUi.Dialogs;

using System.CodeDom.Compiler;
using System.Runtime;

using MiniUi.Core.ViewModels;
// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.
using System.Runtime.CompilerServices;

using Microsoft.UI.Xaml.Automation.Peers;
using Windows.Foundation.Diagnostics;

namespace ConfigMiniUi.Views;

// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.
public sealed partial class ConfigPreamblePage : Page
{
    
    public ConfigPreambleViewModel ViewModel { get; }

    public bool InDebug => InDebugMode();
    
    public ConfigPreamblePage()
    {
        // Resolved before InitializeComponent, so markup bindings to ViewModel find it already
        // set.
        ViewModel = App.GetService<ConfigPreambleViewModel>();
        var logger = App.GetService<ILogger<ConfigPreamblePage>>();
        try
        {
            InitializeComponent();
        }
        catch (XamlParseException e)
        {
            logger.LogError("Got error");
            logger.LogError("Message {Message}", e.Message);
            logger.LogError("Data {Data}", e.Data);

            // Rethrowing keeps the original stack trace, so the page still fails to construct
            // after the details are logged.
            throw;
        }
        
        
    }

    public async void On_AboutBtnClicked(object sender, RoutedEventArgs e)
    {
        var aboutDialog = App.GetService<AboutApplicationContentDialog>();
        // A ContentDialog needs a XamlRoot before ShowAsync; the main window's root is given to
        // both the page and the dialog.
        aboutDialog.XamlRoot = this.XamlRoot = App.MainWindow.Content.XamlRoot;
        await aboutDialog.ShowAsync();
    }

    private bool InDebugMode()
    {
        return false;
    }

    private void KeyboardAccelerator_ChangeTheme_OnInvoked(KeyboardAccelerator sender,
                                                           KeyboardAcceleratorInvokedEventArgs args)
    {
        // Only Dark maps to Light; Default and Light both become Dark.
        RequestedTheme = RequestedTheme == ElementTheme.Dark ? ElementTheme.Light : ElementTheme.Dark;
    }
}
