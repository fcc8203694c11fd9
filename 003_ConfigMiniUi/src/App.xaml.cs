/*
 * Starts the desktop configuration app. The constructor writes a bootstrap file log, builds the
 * generic host from a required JSON settings file, hands resolved services to static helpers,
 * starts hosted services, registers device plugins found by reflection and loads embedded icon
 * data. OnLaunched keeps a single running instance: a second launch is forwarded to the first and
 * then killed. On the main instance it restores and raises the static main window. GetService is
 * the shared lookup into the host's container for all of these steps.
 */
using System.Diagnostics;

using ConfigMiniUi.Contracts.Services;

using Serilog;

using ConfigMiniUi.Helpers;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Microsoft.Windows.AppLifecycle;
using WinUIEx;
using MiniUi.Core.ViewModels;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Contracts.Abstractions;
using MiniUi.Core.Helpers;

namespace ConfigMiniUi;

[System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.
public partial class App : Application
{
    public IHost Host
    {
        get;
    }

    /// <summary>
    /// Created once per process by a static initializer; its constructor resolves a service through
    /// GetService, so it relies on Host already being built.
    /// </summary>
    public static WindowEx MainWindow { get; } = new ConfigMainWindow();

    private SharedUi.Contracts.Services.IWindowService? _windowService;
    private ILogger<App>? _logger;

    /// <summary>
    /// Resolves T from the host's container and turns an unregistered type into an
    /// ArgumentException. Any failure, including one raised before Host exists, is written by a
    /// fresh file logger that does not depend on the container, then rethrown unchanged.
    /// </summary>
    public static T GetService<T>()
        where T : class
    {
        try
        {
            if ((Current as App)!.Host.Services.GetService(typeof(T)) is not T service)
            {
                throw new ArgumentException($"{typeof(T)} needs to be registered in ConfigureServices within App.xaml.cs.");
            }
            return service;
        }
        catch (Exception err)
        {
            ILoggerFactory loggerFactory = new LoggerFactory();
            var fileName = MiniUi.Core.Models.LoggingDefaults.GetLogPath("lorvitor_confUi.log");
            var logger = loggerFactory.AddFile(fileName, LogLevel.Debug, outputTemplate: MiniUi.Core.Models.LoggingDefaults.SerilogFileMessageTemplate)
                                      .CreateLogger<App>();
            logger.LogError(err, "Could not get " + typeof(T).Name);
            throw;
        }

    }

    public App()
    {
        // The real file system is given to LoggingDefaults first so GetLogPath works before the
        // container exists; it is re-initialized with the container's IFileSystem further down.
        MiniUi.Core.Models.LoggingDefaults.Initialize(new System.IO.Abstractions.FileSystem());

        // Bootstrap logger used until the host is built; it writes to the same file with the same
        // template that the host's logging is configured with below.
        ILoggerFactory factory = new LoggerFactory();
        var fileName = MiniUi.Core.Models.LoggingDefaults.GetLogPath("lorvitor_confUi.log");

        var logger = factory.AddFile(fileName, LogLevel.Debug, outputTemplate: MiniUi.Core.Models.LoggingDefaults.SerilogFileMessageTemplate)
                            .CreateLogger<App>();
        logger.LogInformation("*");
        logger.LogInformation("**");
        logger.LogInformation("***");
        logger.LogInformation("Starting App");

        logger.LogInformation("Registering unhandled exceptions handler");
        UnhandledException += App_UnhandledException;

        RequestedTheme = ApplicationTheme.Light;
        InitializeComponent();

        logger.LogInformation("Configuring Services");
        Host = Microsoft.Extensions.Hosting.Host.CreateDefaultBuilder()
                        .UseContentRoot(AppContext.BaseDirectory)
                        .ConfigureAppConfiguration(
                            (context, config) =>
                            {
                                // The file is not optional, so Build throws when it is missing;
                                // reloadOnChange rereads it when it is edited on disk.
                                config.AddJsonFile("config-appsettings.json", false, reloadOnChange: true);
                            }
                        )
                        .ConfigureAppServices()
                        .ConfigureLogging(logging =>
            {
                logging.AddFile(MiniUi.Core.Models.LoggingDefaults.GetLogPath("lorvitor_confUi.log"),
                                LogLevel.Debug,
                                outputTemplate: MiniUi.Core.Models.LoggingDefaults.SerilogFileMessageTemplate);
            }
                        ).Build();

        // An empty or absent Version value only changes the log line; startup continues either
        // way.
        var version = GetService<IConfiguration>().GetSection("Version").Value;
        if (!String.IsNullOrEmpty(version))
        {
            logger.LogInformation("### Got version info: {version}", version);
        }
        else
        {
            logger.LogInformation("### No version info, debug mode?");
        }

        try
        {
            // Static helpers receive their dependencies here. Any failure ends the process through
            // FailFast, which skips finally blocks and the unhandled-exception handler.
            MiniUi.Core.Helpers.ResourceExtensions.Initialize(GetService<IResourceLoader>(), 
                                                              GetService<ILogger<IResourceLoader>>());
            MiniUi.Core.Helpers.DeviceHelper.Initialize(GetService<ILogger<MiniUi.Core.Helpers.DeviceHelper>>());
            MiniUi.Core.Helpers.LorvitorDeviceUtilitiesHelper.Initialize(GetService<ILogger<MiniUi.Core.Helpers.LorvitorDeviceUtilitiesHelper>>(), 
                                                                    GetService<System.IO.Abstractions.IFileSystem>());
            MiniUi.Core.Models.LoggingDefaults.Initialize(GetService<System.IO.Abstractions.IFileSystem>());
            MiniUi.Core.Helpers.LorvitorAuxDeviceUtilitiesHelper.Initialize(GetService<ILogger<MiniUi.Core.Helpers.LorvitorAuxDeviceUtilitiesHelper>>());
            MiniUi.Core.Helpers.CommandLineArgWrapper.Initialize(GetService<ILogger<MiniUi.Core.Helpers.CommandLineArgWrapper>>(), 
                                                                 System.Environment.GetCommandLineArgs());

            // Must follow CommandLineArgWrapper.Initialize, because the tenant id passed here is
            // read from that wrapper.
            Lorvitor.RecordingServerCore.Oidc.SessionIdHelper.Initialize(MiniUi.Core.Helpers.CommandLineArgWrapper.TenantId);

        }
        catch (Exception e)
        {
            logger.LogError(e, "Error in dependency registrations");
            Environment.FailFast("Error in dependency registrations", e);
        }

        logger.LogInformation("Starting background services");
        // The returned task is not awaited: hosted services start in the background while the
        // constructor continues.
        Host.RunAsync();

        logger.LogInformation("Loading Plugins");

        // IsSubclassOf excludes the DevicePlugin base itself, so only derived types from the two
        // plugin assemblies are collected.
        var deviceTypes = typeof(QuadeZo.LorvitorDevicePlugins.DevicePlugins).Assembly.GetTypes()
                                                .Where(c => c.IsSubclassOf(typeof(Lorvitor.ComponentModel.DevicePlugin)));
        var elratroDeviceTypes = typeof(BraneRix.Devices.ElratroDevices.ElratroDevicePlugins).Assembly.GetTypes()
                                                .Where(c => c.IsSubclassOf(typeof(Lorvitor.ComponentModel.DevicePlugin)));


        // Each type is created through its parameterless constructor and must cast to IPlugin.
        // ToArray builds every instance first, so one failure throws before any plugin is
        // registered.
        Lorvitor.ComponentModel.PluginLoader.RegisterPlugins(deviceTypes.Concat(elratroDeviceTypes).Select(Activator.CreateInstance).Cast<Lorvitor.ComponentModel.IPlugin>().ToArray());

        logger.LogInformation("Loading Font svgs");
        // The embedded JSON resource is looked up in the assembly that called this constructor.
        var thisAsm = System.Reflection.Assembly.GetCallingAssembly();

        logger.LogInformation("Starting font load");
        FontAwesome6.Svg.FontAwesomeSvg.LoadFromResource("ConfigMiniUi.SharedAssets.FontAwesomeSvg.json", thisAsm); // Load all
        logger.LogInformation("Finished Font svgs");

        logger.LogInformation("Initializing Notification Service");
        GetService<IAppNotificationService>().Initialize();
    }

    private void App_UnhandledException(object sender, Microsoft.UI.Xaml.UnhandledExceptionEventArgs e)
    {
        // Before _logger is set, the logger is resolved from the container, and that lookup can
        // itself throw.
        var logger = _logger ?? GetService<ILogger<App>>();
        if (logger != null)
        {
            // A null event argument still logs, with an empty Exception in its place.
            logger.LogCritical(e?.Exception ?? new Exception(), "Unhandled exception: {Message}", e?.Message);
        }

        // Flushes the static Serilog logger; e.Handled is not changed, so the exception stays
        // unhandled.
        Serilog.Log.CloseAndFlush();
    }

    protected override async void OnLaunched(LaunchActivatedEventArgs args)
    {
        string[] commandLineArgsPreExistingSession = Environment.GetCommandLineArgs();
        _logger = GetService<ILogger<App>>();
        _logger.LogCallerInfo();

        await GetService<IActivationService>().ActivateAsync(args);
        // The first process to register this key becomes the main instance; later processes get
        // that instance back with IsCurrent false.
        var instance = AppInstance.FindOrRegisterForKey("ConfigMiniUi");
        if (!instance.IsCurrent)
        {
            _logger.LogInformation("Application is not the main instance, redirecting activation to main instance");

            // Awaited, so redirection and Kill happen only after the user dismisses the dialog.
            await DisplayInUseMessage();

            var activatedEventArgs = AppInstance.GetCurrent().GetActivatedEventArgs();
            await instance.RedirectActivationToAsync(activatedEventArgs);
            // Close this instance of the app.
            Process.GetCurrentProcess().Kill();
            return;
        }

        // Only the main instance subscribes, so activations redirected from later launches reach
        // AppInstanceActivated.
        AppInstance.GetCurrent().Activated += AppInstanceActivated;

        _windowService = GetService<SharedUi.Contracts.Services.IWindowService>();
        await _windowService.SetWindowToPreviousPosition(MainWindow);
        _windowService.TrackWindowPosition(MainWindow);

        RaiseWindow();

        base.OnLaunched(args);

        // Runs after the window has been positioned and raised.
        await GetService<ConfigPreambleViewModel>().InitializeAsync();

        if (commandLineArgsPreExistingSession is not null &&
            commandLineArgsPreExistingSession.Any())
        {
            _logger.LogDebug("Command Line args:");
            foreach (var arg in commandLineArgsPreExistingSession)
            {
                _logger.LogDebug(arg);
            }
        }

        _logger.LogInformation("OnLaunched() finished");
    }

    private static async Task DisplayInUseMessage()
    {
        // A MessageDialog in a desktop app must be tied to a window handle through
        // InitializeWithWindow before ShowAsync.
        var hwnd = WinRT.Interop.WindowNative.GetWindowHandle(MainWindow);
        var dialog = new Windows.UI.Popups.MessageDialog($"{MiniUi.Core.Helpers.ResourceExtensions.GetLocalized("Application_OngoingConfiguration")}\n\n" +
                                                         $"{MiniUi.Core.Helpers.ResourceExtensions.GetLocalized("Application_AlreadyOpen")}")
        {
            Commands =
            {
                new Windows.UI.Popups.UICommand("OK"),
            },
            Title = MiniUi.Core.Helpers.ResourceExtensions.GetLocalized("Dalbevik_Configuration")
        };
        WinRT.Interop.InitializeWithWindow.Initialize(dialog, hwnd);

        await dialog.ShowAsync();
    }

    private ILogger<App> Logger
    {
        // Lazily resolves and caches the logger, so RaiseWindow also works when it runs before
        // OnLaunched assigns _logger.
        get => _logger ??= GetService<ILogger<App>>();
    }

    private void RaiseWindow()
    {
        Logger.LogInformation("Attempting to bring the window to the front");

        var windowService = GetService<IBringWindowToFrontService>();
        windowService.BringAppWindowToFront();
    }

    private void AppInstanceActivated(object? sender, AppActivationArguments e)
    {
        Logger.LogInformation("Application activated by another instance");

        // Queued onto the main window's dispatcher so that RaiseWindow runs on that window's UI
        // thread.
        MainWindow.DispatcherQueue.TryEnqueue(Microsoft.UI.Dispatching.DispatcherQueuePriority.Low, () => { RaiseWindow(); });
    }
}
