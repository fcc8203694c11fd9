using MiniUi.Core.Contracts.Services;
using static MiniUi.Core.Helpers.ResourceExtensions;

namespace MiniUi.Core.Helpers
{
    /// <summary>
    /// Helper methods and extensions for <see cref="IMessageDialogService"/>.
    /// </summary>
    public static class MessageDialogServiceExtensions
    {
        /// <summary>
        /// Sets up a notification prompt, to let the user decide if we should continue with a configuration step,
        /// if we are unable to verify that the device has a configured and uploaded recording.
        /// </summary>
        /// <param name="msgService"></param>
        /// <returns></returns>
        public static async Task<bool> NotifyUserUnableToVerifyStatusOfRecordingOnDevice(this IMessageDialogService msgService)
        {
            // The result is the user's choice: true for the "Yes" button, false for "No"; the
            // caller decides whether to proceed with overwriting.
            return await msgService.ShowMessageDialogAsync(
                "OverwriteExistingRecording".GetLocalized(),
                "CouldNotVerifyRecordingUploadText".GetLocalized(),
                "Yes".GetLocalized(),
                "No".GetLocalized()
            );
        }

        /// <summary>
        /// Notify the user that there is a configured recording on the device, and it has not been uploaded.
        /// </summary>
        /// <param name="msgService"></param>
        /// <returns></returns>
        public static async Task<bool> NotifyUserRecordingHasNotBeenUploaded(this IMessageDialogService msgService)
        {
            // Same title and buttons as the unverifiable case, only the body text differs, so
            // callers treat both prompts the same way.
            return await msgService.ShowMessageDialogAsync(
                "OverwriteExistingRecording".GetLocalized(),
                "DeviceContainsRecordingText".GetLocalized(),
                "Yes".GetLocalized(),
                "No".GetLocalized()
            );
        }
    }
}
