using System.Runtime.Versioning;
using System.Management;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Helpers;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo;
using QuadeZo.QuadeZo.A1;

namespace MiniUi.Core.Services;

/// <summary>
/// BackgroundService for the device listener
/// Used to detect connected devices
/// </summary>
[SupportedOSPlatform("windows")]
public class DeviceListenerBackgroundService : IHostedService, IDisposable
{
    private Timer _timer;
    private ManagementEventWatcher _usbDeviceEventWatcher;

    /// <summary>
    /// the underlying device listener for Lorvitor devices
    /// </summary>
    public LorvitorDeviceListener Listener { get; }

    private readonly ILogger<DeviceListenerBackgroundService> _logger;

    /// <summary>
    /// default constructor
    /// </summary>
    /// <param name="listener">the LorvitorDeviceListener</param>
    /// <param name="logger">the Logger</param>
    public DeviceListenerBackgroundService(LorvitorDeviceListener listener, ILogger<DeviceListenerBackgroundService> logger)
    {
        Listener = listener;
        Listener.DeviceAdded += _DeviceListener_DeviceAdded;

        _logger = logger;
        _logger.LogCallerInfo();

        // One-shot timer: a single scan one second after construction, never repeated; later scans
        // come only from USB change events.
        _timer = new Timer(ScanDevices, Listener, TimeSpan.FromSeconds(1), Timeout.InfiniteTimeSpan);
       
        _usbDeviceEventWatcher = new ManagementEventWatcher();
        // EventType 2 and 3 are device arrival and removal in Win32_DeviceChangeEvent, so both
        // plugging and unplugging trigger a rescan.
        var watcherQuery = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 2 OR EventType = 3");

        _usbDeviceEventWatcher.EventArrived += WatcherEventArrived;
        _usbDeviceEventWatcher.Query = watcherQuery;
    }

    /// <summary>
    /// Raised when watcher has an event arrive (usb device arrived)
    /// </summary>
    /// <param name="_"></param>
    /// <param name="__"></param>
    private void WatcherEventArrived(object _, EventArrivedEventArgs __)
    {
        // Runs on the WMI event thread, so it can overlap the timer's initial scan.
        ScanDevices(null);
    }

    /// <summary>
    /// fires after a device has been added
    /// handle additional business logic post addition
    /// </summary>
    /// <param name="sender">listener</param>
    /// <param name="e">device info</param>
    private void _DeviceListener_DeviceAdded(object sender, DeviceInformationEventArgs e)
    {
        _logger.LogInformation("Raise device added for Device SN: {Serial}", e?.Device?.Serial);
    }

    /// <summary>
    /// fires when the BackgroundService starts
    /// </summary>
    /// <param name="cancellationToken">cancellation</param>
    /// <returns>a task</returns>
    public Task StartAsync(CancellationToken cancellationToken)
    {
        _logger.LogCallerInfo();
        // The watcher starts only when the host starts, while the timer is already running from
        // construction.
        _usbDeviceEventWatcher.Start();
        return Task.CompletedTask;
    }

    /// <summary>
    /// callback for use by the timer to scan devices
    /// </summary>
    /// <param name="state">the state object, the event listener</param>
    private void ScanDevices(object? state)
    {
        _logger.LogTrace("Checking connections");

        // Removals are raised before the scan so a device that was unplugged and plugged back in
        // is re-added by the scan.
        CheckConnections();

        _logger.LogTrace("Starting Listener.Scan()");

        Listener.Scan();
    }

    /// <summary>
    /// check the device connections
    /// </summary>
    private void CheckConnections()
    {
        var connectedDevices = Listener.GetAllConnectedDevices();

        _logger.LogTrace("Connected USB devices: {Count}", connectedDevices?.Count);

        var list = Listener.GetActiveDeviceInformationList();

        _logger.LogTrace("Active USB device count: {Count}", list?.Count);

        // If the connected list is null no device counts as disconnected, so nothing is removed.
        var activeDevicesNotConnected = list?.Where(ad => connectedDevices != null && connectedDevices.All(cd => ad.Serial != cd.Serial)).ToArray();

        if (activeDevicesNotConnected == null)
            return;
        
        foreach (var activeDevice in activeDevicesNotConnected)
        {
            // A1 portable devices are never reported as removed from this check.
            if (activeDevice is A1PortableDeviceInformation)
                continue;
            _logger.LogInformation("Raise device removed for Device SN: {Serial}", activeDevice?.Serial);          

            Listener.OnDeviceRemoved(activeDevice);
        }
    }

    /// <summary>
    /// Stops the background service
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public Task StopAsync(CancellationToken cancellationToken)
    {
        _logger.LogCallerInfo("Stopping");

        // Stopping the timer leaves the USB watcher running until Dispose.
        _timer?.Change(-1, -1);        
        
        return Task.CompletedTask;
    }

    /// <summary>
    /// Disposes the underlying timer used in the background service
    /// </summary>
    public void Dispose()
    {
        _logger.LogCallerInfo("Disposing");

        _timer?.Dispose();
        _usbDeviceEventWatcher?.Dispose();
    }
}
