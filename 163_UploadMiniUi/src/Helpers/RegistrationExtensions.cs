/*
 * Registers the app's settings, connections, services, managers, views and view models with the
 * host's dependency injection container inside one ConfigureServices callback, which runs when the
 * host is built rather than when this method is called. Lifetimes matter here: navigation, device
 * listening, upload entries and the model managers are singletons shared across the app, while
 * connections, the activation handler, the main page and its view model are created anew on each
 * resolution.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Microsoft.UI.Xaml;
using MiniUi.Core.Contracts.Abstractions;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models;
using MiniUi.Core.Services;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo;
using Lorvitor.RecordingServerCore.Contract;
using Lorvitor.RecordingServerCore.Oidc;
using SharedUi.Contracts.Abstractions;
using SharedUi.Contracts.Services;
using SharedUi.Dialogs;
using SharedUi.Services;
using BraneRix.DataEngine;
using System.IO.Abstractions;
using UploadMiniUi.Activation;
using UploadMiniUi.Contracts.Managers;
using UploadMiniUi.Contracts.Services;
using UploadMiniUi.Managers;
using UploadMiniUi.Services;
using UploadMiniUi.ViewModels;
using UploadMiniUi.Views;

namespace UploadMiniUi.Helpers;

public static class RegistrationExtensions
{
    public static IHostBuilder ConfigureAppServices(this IHostBuilder hostBuilder)
    {
        hostBuilder.ConfigureServices((context, services) =>
        {
            // Add AppSettings
            var appSettings = new AppSettings();
            // Binds the whole configuration root onto AppSettings by matching property names, and
            // registers that single instance so every consumer sees the same values.
            context.Configuration.Bind(appSettings);
            services.AddSingleton(appSettings);

            // Activation Handlers
            services.AddTransient<ActivationHandler<LaunchActivatedEventArgs>, DefaultActivationHandler>();

            // Connections
            services.AddTransient<IRecordingImportService, RecordingImportService>();
            // The launch handler above is registered under the base ActivationHandler type for
            // launch arguments, so resolving that type yields DefaultActivationHandler.
            services.AddTransient<IRecordingInfoService, RecordingInfoService>();
            // Connections come from factory delegates that receive the service provider, so each
            // resolution builds a new connection.
            services
                .AddTransient<IConfigConnection>(s => ConnectionFactory.CreateRecordingServerConfigConnection(s));
            services
                .AddTransient<IUploadConnection>(s => ConnectionFactory.CreateRecordingServerUploadConnection(s));

            // Core Services
            services.AddTransient<IRoomAndDeviceManager, RoomAndDeviceManager>();
            services.AddSingleton<ICommandLineArgWrapper, CommandLineArgWrapper>();
            // Started and stopped together with the host.
            services.AddHostedService<DeviceListenerBackgroundService>();
            services.AddSingleton<IOidcLoginService, OidcLoginService>();
            // Forwards the interface to the LorvitorDeviceListener singleton registered on the
            // next line, so both types share one instance; the order does not matter because
            // resolution is deferred until first use.
            services.AddSingleton<IDeviceListenerExtended>(s => s.GetRequiredService<LorvitorDeviceListener>());
            services.AddSingleton<LorvitorDeviceListener>();
            services.AddSingleton<IUploadEntryManager, UploadEntryManager>();
            services.AddSingleton<ILocalSettingsService, LocalSettingsService>();
            services.AddSingleton<ILanguageSettingsService, LanguageSettingsService>();
            // Real file system behind IFileSystem, the abstraction FileTransferHelper works
            // through.
            services.AddSingleton<IFileSystem, FileSystem>();
            services.AddSingleton<IFileService, FileService>();

            // Activation
            services.AddSingleton<ILocalizationService, LocalizationService>();
            services.AddSingleton<IActivationService, ActivationService>();
            services.AddSingleton<IPageService, PageService>();
            services.AddSingleton<INavigationService, NavigationService>();

            // Abstractions
            services.AddSingleton<IDispatcherQueue, DispatcherQueueAbstraction>();

            // Managers
            services.AddSingleton<IModelTransactionManager, ModelTransactionManager>();
            // Singletons, so the device and recording lists outlive the transient page and view
            // model instances that display them.
            services.AddSingleton<IDeviceModelManager, DeviceModelManager>();
            services.AddSingleton<IRecordingModelManager, RecordingModelManager>();

            // Views and ViewModels
            services.AddTransient<MainViewModel>();
            // A new page instance per resolution, like its view model.
            services.AddTransient<MainPage>();
            services.AddSingleton<IWindowService, WindowService>();
            services.AddTransient<AboutApplicationContentDialog>();

            // Configuration
            services.AddSingleton<IResourceLoader, LocalizationAbstraction>();
            // Binds the LocalSettingsOptions section for the options pattern, so it is read
            // through IOptions<LocalSettingsOptions> rather than injected directly.
            services.Configure<LocalSettingsOptions>(context.Configuration.GetSection(nameof(LocalSettingsOptions)));
        });

        // Returns the same builder so further configuration can be chained.
        return hostBuilder;
    }
}
