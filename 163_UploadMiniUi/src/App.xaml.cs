/*
 * Starts the upload app: an early file logger records startup, then a generic host is built from
 * upload-appsettings.json with app services and file logging. Services resolved from the host
 * initialize static helpers, and a failure there ends the process. The constructor then starts the
 * host's background services, registers device plugins and loads icon SVGs. On launch, a
 * single-instance check sends later launches to the first instance, and the window's previous
 * position is restored and tracked. Closing is refused while any recording is recording or
 * downloading.
 */
using System;
using System.Diagnostics;
using System.IO.Abstractions;
using System.Linq;
using FontAwesome6.Svg;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using MiniUi.Core.Contracts.Abstractions;
using MiniUi.Core.Helpers;
using Lorvitor.ComponentModel;
using QuadeZo.LorvitorDevicePlugins;
using Lorvitor.RecordingServerCore.Oidc;
using UploadMiniUi.Contracts.Services;
using UploadMiniUi.Helpers;
using UploadMiniUi.ViewModels;
using UploadMiniUi.Views;
using WinRT;
using WinUIEx;
using CommandLineArgWrapper = MiniUi.Core.Helpers.CommandLineArgWrapper;
using IRecordingImportService = MiniUi.Core.Contracts.Services.IRecordingImportService;
using IRecordingInfoService = MiniUi.Core.Contracts.Services.IRecordingInfoService;
using IWindowService = SharedUi.Contracts.Services.IWindowService;
using ResourceExtensions = MiniUi.Core.Helpers.ResourceExtensions;
using Microsoft.Windows.AppLifecycle;

namespace UploadMiniUi;

/// <summary>
///     Provides application-specific behavior to supplement the default Application class.
/// </summary>
public partial class App : Application
{
    private IWindowService? _windowService;

    public App()
    {
        // Get early logger
        MiniUi.Core.Models.LoggingDefaults.Initialize(new FileSystem());
        // This logger exists before the host is built, so steps up to and during Build can be
        // logged; it writes to the same file the host's logging uses later.
        var loggerFactory = new LoggerFactory();
        var logFilePath = MiniUi.Core.Models.LoggingDefaults.GetLogPath("lorvitor_uploadUi.log");
        // Each log file may reach 1024*1024*1024 = 1,073,741,824 bytes (1 GiB), and at most 31
        // files are kept.
        var early_logger = loggerFactory.AddFile(logFilePath,
            minimumLevel: LogLevel.Debug,
            fileSizeLimitBytes: 1024 * 1024 * 1024,
            retainedFileCountLimit: 31,
            outputTemplate: MiniUi.Core.Models.LoggingDefaults.SerilogFileMessageTemplate
        ).CreateLogger<App>();
        
        early_logger.LogInformation("*");
        early_logger.LogInformation("**");
        early_logger.LogInformation("***");
        early_logger.LogInformation("Starting App");

        early_logger.LogInformation("Registering unhandled exceptions handler");
        // The handler resolves its logger from the host, so it logs through the same file
        // configuration as the rest of the app.
        UnhandledException += App_UnhandledException;

        RequestedTheme = ApplicationTheme.Light;

        InitializeComponent();

        early_logger.LogInformation("Configuring Services");
        // The content root is the executable's directory, so the relative JSON file name below is
        // looked up next to the binaries.
        Host = Microsoft.Extensions.Hosting.Host.CreateDefaultBuilder()
                .UseContentRoot(AppContext.BaseDirectory)
                .ConfigureAppConfiguration((context, config) =>
                {
                    // Because optional is false, a missing file makes Build throw; because
                    // reloadOnChange is true, edits are picked up while the app runs.
                    config.AddJsonFile("upload-appsettings.json", false, true);
                })
                .ConfigureAppServices()
            .ConfigureLogging(logging =>
            {
                logging.AddFile(MiniUi.Core.Models.LoggingDefaults.GetLogPath("lorvitor_uploadUi.log"),
                    minimumLevel: LogLevel.Debug,
                    fileSizeLimitBytes: 1024 * 1024 * 1024,
                    retainedFileCountLimit: 31,
                    outputTemplate: MiniUi.Core.Models.LoggingDefaults.SerilogFileMessageTemplate
                );
            })
            .Build();

        // A missing or empty Version section is only logged and does not stop startup.
        var version = GetService<IConfiguration>().GetSection("Version").Value;
        if (!string.IsNullOrEmpty(version))
        {
            early_logger.LogInformation("### Got version info: {version}", version);
        }
        else
        {
            early_logger.LogInformation("### No version info, debug mode?");
        }

        // Order matters here: CommandLineArgWrapper must be initialized before SessionIdHelper
        // reads TenantId from it.
        try
        {
            ResourceExtensions.Initialize(GetService<IResourceLoader>(),
                GetService<ILogger<IResourceLoader>>());
            CommandLineArgWrapper.Initialize(GetService<ILogger<CommandLineArgWrapper>>(),
                Environment.GetCommandLineArgs());
            SessionIdHelper.Initialize(CommandLineArgWrapper.TenantId);

            FileTransferHelper.Initialize(
                GetService<ILogger<FileTransferHelper>>(), 
                GetService<IFileSystem>(),
                GetService<IRecordingInfoService>(), 
                GetService<IRecordingImportService>());
        }
        catch (Exception ex)
        {
            early_logger.LogError(ex, "Error in dependency registrations");
            // FailFast ends the process at once, so no later startup step or exception handler
            // runs.
            Environment.FailFast("Error in dependency registrations", ex);
        }

        early_logger.LogInformation("Starting background services");
        // The returned task is not awaited, so the constructor goes on while hosted services
        // start.
        Host.RunAsync();
        
        early_logger.LogInformation("Loading Plugins");
        PluginLoader.RegisterPlugins(DevicePlugins.DownloadDevices().ToArray());
        
        early_logger.LogInformation("Loading Font svgs");
        // The embedded JSON resource is read from this assembly by its full resource name.
        var assembly = System.Reflection.Assembly.GetCallingAssembly();
        const string resourceId = "UploadMiniUi.SharedAssets.FontAwesomeSvg.json";
        early_logger.LogInformation("Starting font load");
        FontAwesomeSvg.LoadFromResource(resourceId, assembly);
        early_logger.LogInformation("Finished Font svgs");
    }

    /// <summary>
    ///     Gets the service of type <typeparamref name="T" />.
    /// </summary>
    /// <exception cref="ArgumentException"></exception>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T GetService<T>() where T : class
    {
        // This needs Host to be built, and it throws ArgumentException when T is not registered
        // instead of returning null.
        if ((Current as App)!.Host.Services.GetService(typeof(T)) is not T service)
            throw new ArgumentException($"{typeof(T)} needs to be registered in ConfigureServices within App.xaml.cs.");

        return service;
    }

    private void App_UnhandledException(object sender, Microsoft.UI.Xaml.UnhandledExceptionEventArgs e)
    {
        // Only logs. Handled is left unchanged, so the exception's default handling goes on.
        GetService<ILogger<App>>().LogCritical(e.Exception, "Unhandled exception: {Message}", e.Message);
    }

    public IHost Host { get; }

    private ILogger<App>? _logger;
    /// <summary>
    /// Resolved lazily on first use. OnLaunched sets it eagerly.
    /// </summary>
    private ILogger<App> Logger
    {
        get { return _logger ??= GetService<ILogger<App>>(); }
    }

    protected override async void OnLaunched(LaunchActivatedEventArgs args)
    {
        _logger = GetService<ILogger<App>>();
        _logger.LogCallerInfo();

        // The first process to register this key becomes the main instance, and any later process
        // sees IsCurrent as false.
        var appInstance = AppInstance.FindOrRegisterForKey("UploadMiniUi");

        if (!appInstance.IsCurrent)
        {
            // Redirect the activation (and args) to the "main" instance, and exit.
            var activatedEventArgs = AppInstance.GetCurrent().GetActivatedEventArgs();
            await appInstance.RedirectActivationToAsync(activatedEventArgs);
            // The secondary process is killed after handing over its activation, so the rest of
            // this method runs only in the main instance.
            Process.GetCurrentProcess().Kill();
        }
        // Register for activation redirection.
        AppInstance.GetCurrent().Activated += AppInstanceActivated;
        

        
        // deals with setting the window back to where it should be
        _windowService = GetService<IWindowService>();
        // The saved position is applied before tracking starts. After that, the Closing handler is
        // attached and activation runs.
        await _windowService.SetWindowToPreviousPosition(MainWindow);
        _windowService.TrackWindowPosition(MainWindow);
        MainWindow.AppWindow.Closing += AppWindowOnClosing;
        base.OnLaunched(args);
        await GetService<IActivationService>().ActivateAsync(args);

    }

    private void AppWindowOnClosing(AppWindow sender, AppWindowClosingEventArgs args)
    {
        // Closing is cancelled by default and allowed again only when no recording is Recording or
        // Downloading. For example, a single Downloading model keeps the window open and shows the
        // dialog instead.
        args.Cancel = true;
        // This cast needs the window content to be a MainPage by the time closing is attempted.
        if (((MainPage)MainWindow.Content).ViewModel.RecordingModels.Any(rm =>
                rm.CurrentRecordingState is RecordingState.Recording or RecordingState.Downloading))
        {
            var content = "UploadInProgressDialogContent".GetLocalized();
            var title = "UploadInProgressDialogTitle".GetLocalized();
            MainWindow.ShowMessageDialogAsync(content, title);
        }
        else
        {
            args.Cancel = false;
        }
    }

    private void AppInstanceActivated(object? sender, AppActivationArguments e)
    {
        Logger.LogInformation("Application activated by another instance");
        
        // Try to bring the window to the front
        MainWindow.DispatcherQueue.TryEnqueue(DispatcherQueuePriority.Low, () =>
        {
            Logger.LogInformation("Attempting to bring the window to the front");
            if (!MainWindow.BringToFront())
            {
                // When BringToFront returns false, a minimize followed by a restore is used to
                // show the window again.
                MainWindow.Minimize();
                MainWindow.Restore();
            }
        });
    }

    /// <summary>
    /// One window for the whole process. Its constructor calls App.GetService, so Host must already
    /// be built when it is created.
    /// </summary>
    public static WindowEx MainWindow { get; } = new UploadMainWindow();
}
