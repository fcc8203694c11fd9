/*
 * Code-behind for a configuration-step user control that adds nothing beyond its constructor, so
 * its layout and behaviour come from the paired XAML markup.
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

using QuadeZo.QuadeZo;
using SharedUi.Views;
using QuadeZo.QuadeZo;


namespace ConfigMiniUi.Views;

public sealed partial class ConfigureStepViewComponent : UserControl
{
    
    public ConfigureStepViewComponent()
    {
        // Builds the visual tree from the markup; elements named there stay null until this
        // returns.
        InitializeComponent();
    }
}
