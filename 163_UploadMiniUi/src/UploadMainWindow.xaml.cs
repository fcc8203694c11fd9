/*
 * Builds the main window: it sets the icon from the app directory, clears the content, and picks
 * the title from the host configuration by region.
 */
using System;
using System.IO;
using Microsoft.Extensions.Hosting;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml.Media;
using MiniUi.Core.Helpers;
using WinUIEx;

namespace UploadMiniUi;

public sealed partial class UploadMainWindow : WindowEx
{
    public UploadMainWindow()
    {
        InitializeComponent();
        AppWindow.SetIcon(Path.Combine(AppContext.BaseDirectory, "Assets/WindowIcon.ico"));
        Content = null;
        Title = RegionHelper.GetTitleBasedOnRegion(App.GetService<HostBuilderContext>().Configuration);
    }
}
