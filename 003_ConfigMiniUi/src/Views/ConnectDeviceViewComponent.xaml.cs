/*
 * Code-behind for a device-connection user control whose only code is the constructor, which loads
 * the paired XAML markup and leaves all content and behaviour to it.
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
using MiniUi.Core;

using Lorvitor.ComponentModel;
using SharedUi.Views;
using Windows.Storage.Pickers;
using Lorvitor.DataManagement;
using QuadeZo;
using QuadeZo.QuadeZo;


namespace ConfigMiniUi.Views;

public sealed partial class ConnectDeviceViewComponent : UserControl
{
    

    public ConnectDeviceViewComponent()
    {
        // Must run before any named element from the markup is touched, since those fields are
        // assigned here.
        InitializeComponent();
    }
}
