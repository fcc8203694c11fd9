/*
 * Decides whether a device's drives can be used. For a Neuro-version device whose format check
 * fails or which has a corrupt file, it asks the user through an alarm toast whether to format.
 * DeviceFormatIsValid creates the device, runs both checks, and awaits ShowFormatNeededToast. That
 * method parks a TaskCompletionSource in _tcs, which the toast's Activated or Dismissed handler
 * completes with the user's answer. Each toast replaces _tcs.
 */
using CommunityToolkit.WinUI.Notifications;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;
using Lorvitor.ComponentModel;
using Windows.UI.Notifications;

namespace ConfigMiniUi.Services;

[System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
public class FormatDeviceService : IFormatDeviceService
{
    private TaskCompletionSource<bool>? _tcs;
    /// <summary>
    /// The logger comes from the App service locator when the field is initialised, not from the
    /// constructor.
    /// </summary>
    private readonly ILogger<FormatDeviceService> _logger = App.GetService<ILogger<FormatDeviceService>>();
    private readonly IDownloadDeviceFactory _deviceFactory;

    private static string DeviceIsCorrupted => "Device_Is_Corrupted".GetLocalized();
    private static string DeviceHasIncorrectFormat => "Device_Has_Incorrect_Format".GetLocalized();
    private static string ConfirmDeviceFormatQuestion => "Confirm_Device_Format_Question".GetLocalized();
    private static string DeviceNeedsFormattingTitle => "Device_Needs_Formatting_Title".GetLocalized();

    public FormatDeviceService(IDownloadDeviceFactory deviceFactory)
    {
        _deviceFactory = deviceFactory;
    }

    public async Task<bool> DeviceFormatIsValid(DownloadDeviceInformation deviceInformation)
    {
        _logger.LogCallerInfo();
        var version = deviceInformation.GetVersionFromDevice();
        // Devices of any other version pass at once, without creating a device or checking its
        // drives.
        if (version != SetupParserVersion.Neuro)
        {
            return true;
        }

        // If the factory returns no device, both checks are null. The test below then fails and
        // the toast uses the incorrect-format text, because the corrupt flag falls back to false.
        var (device, _) = _deviceFactory.CreateFromDeviceInformation(deviceInformation);
        var driveFormatIsValid = device?.CheckDriveFormatValid();
        var driveHasCorruptFile = device?.DriveHasCorruptFile;
        // The device counts as valid only when the format check is true and the corrupt flag is
        // false. A null in either one falls through to the prompt.
        if (driveFormatIsValid is true && driveHasCorruptFile is false)
        {
            return true;
        }

        if (await ShowFormatNeededToast(driveHasCorruptFile ?? false) is false)
        {
            return false;
        }

        _logger.LogInformation("Formatting device");
        // The method still returns false after formatting, so the caller treats this device as
        // invalid for this check.
        device?.FormatDrives();
        return false;
    }

    private async Task<bool> ShowFormatNeededToast(bool driveHasCorruptFile)
    {
        // When a file is corrupt, the corrupt text serves as both title and first line. Otherwise
        // the incorrect-format text and a separate title are used.
        var deviceNeedsFormat = driveHasCorruptFile ? DeviceIsCorrupted : DeviceHasIncorrectFormat;
        var message = deviceNeedsFormat + "\n" + ConfirmDeviceFormatQuestion;
        var title = driveHasCorruptFile ? DeviceIsCorrupted : DeviceNeedsFormattingTitle;
        _logger.LogInformation("Device needs formatting: " + deviceNeedsFormat);

        // The button arguments "OK" and "CANCEL" are the strings ToastActivated matches. The Alarm
        // scenario with looping audio keeps the prompt on screen.
        var builder = new ToastContentBuilder()
            .AddText(title)
            .AddText(message)
            .AddButton("Confirmation_OK".GetLocalized(), ToastActivationType.Foreground, "OK")
            .AddButton("Confirmation_Cancel".GetLocalized(), ToastActivationType.Foreground, "CANCEL")
            .SetToastScenario(ToastScenario.Alarm)
            .AddAudio(new Uri("ms-winsoundevent:Notification.Looping.Alarm"), false, true);

        // The task source is created before the toast is shown, so the event handlers complete
        // this call's task. The await below suspends until one of them fires.
        _tcs = new TaskCompletionSource<bool>();
        ToastNotification toast = new ToastNotification(builder.GetToastContent().GetXml());
        toast.Activated += ToastActivated;
        toast.Dismissed += ToastOnDismissed;

        ToastNotificationManagerCompat.CreateToastNotifier().Show(toast);
        var okCancelResult = await _tcs.Task;

        return okCancelResult;
    }

    private void ToastOnDismissed(ToastNotification sender, ToastDismissedEventArgs args)
    {
        _logger.LogInformation("User dismissed formatting notification");
        // Dismissing the toast is treated the same as Cancel.
        _tcs?.SetResult(false);
    }

    private void ToastActivated(ToastNotification sender, object e)
    {
        string? argumentString = (e as ToastActivatedEventArgs)?.Arguments;
        // Arguments are compared with the strings given to AddButton; any other activation
        // argument completes the task with false.
        if (argumentString is "OK")
        {
            _logger.LogInformation("User clicked OK");
            _tcs?.SetResult(true);
            return;
        }
        if (argumentString is "CANCEL")
        {
            _logger.LogInformation("User clicked CANCEL");
            _tcs?.SetResult(false);
            return;
        }
        _logger.LogInformation("User activated formatting notification without choosing");
        // TrySetResult does not throw if the task was already completed.
        _tcs?.TrySetResult(false);
    }
}
