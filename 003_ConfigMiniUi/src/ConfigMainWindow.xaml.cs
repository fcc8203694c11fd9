/*
 * Main window shell: it sets the icon from the app folder, shows a Splash view, and takes its
 * title from region settings in the host configuration.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using WinUIEx;

namespace ConfigMiniUi;

public sealed partial class ConfigMainWindow : WindowEx
{

    public ConfigMainWindow()
    {
        InitializeComponent();

        this.AppWindow.SetIcon(Path.Combine(AppContext.BaseDirectory, "Assets/WindowIcon.ico"));
        Content = new Views.Splash();
        Title = MiniUi.Core.Helpers.RegionHelper.GetTitleBasedOnRegion(App.GetService<HostBuilderContext>().Configuration);
    }
}
