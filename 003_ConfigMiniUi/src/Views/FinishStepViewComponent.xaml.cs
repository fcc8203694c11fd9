/*
 * Code-behind for the finish-step user control that gives the eject icon in its close button a
 * hover effect. The constructor saves the icon's starting brush, entering the button turns the
 * icon white, and leaving puts the saved brush back.
 */
using System.Collections.Immutable;


using Microsoft.UI;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.Windows.AppLifecycle;
using Microsoft.Xaml.Interactivity;
using MiniUi.Core;

using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using MiniUi.Core.ViewSupport;
using SharedUi.Views;
using Windows.Media.Casting;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using Serilog;

using Microsoft.UI.Xaml.Input;
using System.Numerics;
using Microsoft.UI;
using Microsoft.UI.Composition;
using Microsoft.UI.Xaml.Hosting;

using Microsoft.UI.Xaml.Media;
using WinRT.Interop;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Input;


using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;


namespace ConfigMiniUi.Views;

public sealed partial class FinishStepViewComponent : UserControl
{
    /// <summary>
    /// The brush the icon had right after construction, captured once; the exit handler restores
    /// this exact instance rather than rebuilding a color.
    /// </summary>
    private Brush _initialEjectIconColor;

    public FinishStepViewComponent()
    {
        // Must come before the next line, because EjectIconInCloseButton is only set once the
        // markup is loaded.
        InitializeComponent();
        _initialEjectIconColor = EjectIconInCloseButton.PrimaryColor;
    }

    private void EjectAndCloseButton_OnPointerEntered(object sender, RoutedEventArgs e)
    {
        // A fresh white brush is made on each entry; the earlier brush is not changed, so the
        // saved one stays intact.
        EjectIconInCloseButton.PrimaryColor = new SolidColorBrush(Colors.White);
    }

    private void EjectAndCloseButton_OnPointerExit(object sender, RoutedEventArgs e)
    {
        // If enter fires twice before exit, this still restores the original brush, since the
        // field is never overwritten.
        EjectIconInCloseButton.PrimaryColor = _initialEjectIconColor;
    }
}
