/*
 * Code-behind for a device-diagram user control that defines no members besides its constructor,
 * so everything it shows and does is declared in the paired XAML markup.
 */
using System.Collections.Immutable;

using Microsoft.UI;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.Windows.AppLifecycle;
using Microsoft.Xaml.Interactivity;
using MiniUi.Core;

using WinUIEx;
using Serilog;
using SharedUi.Controls.Converter;
using SharedUi.Views;
using Windows.Web.Http;
using HttpResponseMessage = Windows.Web.Http.HttpResponseMessage;
using MessageDialog = Windows.UI.Popups.MessageDialog;
using HttpClient = Windows.Web.Http.HttpClient;
using Microsoft.UI.Xaml.Media.Imaging;

namespace ConfigMiniUi.Views;

public sealed partial class DeviceDiagramViewComponent : UserControl
{


    public DeviceDiagramViewComponent()
    {
        // Loads the markup and assigns the named element fields; code added to this constructor
        // that reads those elements belongs after this call.
        InitializeComponent();
    }
}
