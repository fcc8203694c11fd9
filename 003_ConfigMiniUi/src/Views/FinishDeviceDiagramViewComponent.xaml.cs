/*
 * Code-behind for a finishing-stage diagram user control whose only code is the constructor, which
 * loads the paired XAML markup.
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

using SharedUi.Views;


namespace ConfigMiniUi.Views;

public sealed partial class FinishDeviceDiagramViewComponent : UserControl
{
    

    public FinishDeviceDiagramViewComponent()
    {
        // Named elements from the markup exist only after this call.
        InitializeComponent();
    }
}
