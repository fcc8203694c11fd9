using Microsoft.Extensions.Logging;
using Lorvitor.ComponentModel;

namespace MiniUi.Core.Helpers
{
    /// <summary>
    /// Helper class for device utility functions for auxiliary devices is extracted here for code-reusability.
    /// </summary>
    public class LorvitorAuxDeviceUtilitiesHelper
    {
        /// <summary>
        /// Static and set only by Initialize; every method dereferences it with !, so calling any
        /// method before Initialize throws a NullReferenceException.
        /// </summary>
        private static ILogger<LorvitorAuxDeviceUtilitiesHelper>? _logger;

        /// <summary>
        /// Initialize the logger.
        /// </summary>
        /// <param name="logger"></param>
        public static void Initialize(ILogger<LorvitorAuxDeviceUtilitiesHelper> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Connects to the auxiliary device, and sets the oxymeter activation mode to BT.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="bdaAddress"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        public static async Task<bool> ConnectAndSetBLEDeviceActivationModeAsync(IDownloadDevice device, string bdaAddress, CancellationToken ct)
        {
            // A null device yields false before any logging, so this path works even before
            // Initialize.
            if (device == null)
            {
                return false;
            }

            _logger!.LogInformation("1. Start the connection");
            // Pairing must succeed first; the activation mode can only be read or set over an
            // established connection.
            if (!await ConnectToAuxiliaryDevice(device, bdaAddress, ct))
            {
                // Could not pair with the device. Hard fail.
                return false;
            }

            try
            {
                _logger!.LogInformation("2. Check the activation mode");
                var activationMode = await device.GetOximeterActivationMode(bdaAddress);
                // Already in Bluetooth mode means nothing is written to the oximeter, keeping
                // repeat setups free of side effects.
                if (activationMode == ActivationMode.BluetoothMode)
                {
                    // Oximeter already has correct mode, return to app.
                    return true;
                }

                // Set the activation mode to BT, if not currently set
                _logger!.LogInformation("3. Set the activation mode to BT if not currently set");
                // This call is not awaited, so the mode is re-read below instead of trusting the
                // write.
                device.SetOximeterActivationMode(ActivationMode.BluetoothMode, bdaAddress);
                _logger!.LogInformation("Bluetooth activation set. Activation mode was: {activationMode}", activationMode);

                // Check activation mode
                _logger!.LogInformation("4. Check the activation mode again");
                // Short pause before the re-read gives the device time to apply the new mode;
                // cancellation here throws and lands in the catch, returning false.
                await Task.Delay(200, ct);
                activationMode = await device.GetOximeterActivationMode(bdaAddress);

                _logger!.LogInformation("5. Stop the user's progress if the oximeter doesn't have the correct mode.");
                // A mode that did not stick is a hard failure so the user cannot continue with a
                // wrongly configured oximeter.
                if (activationMode != ActivationMode.BluetoothMode)
                {
                    _logger!.LogError("Failed to set activation mode to ActivationMode.BluetoothMode (4), was: {activationMode}", activationMode);
                    return false;
                }

                return true;
            }
            catch (Exception exception)
            {
                // Any failure, including cancellation, is reported as false rather than propagated
                // to the UI.
                _logger!.LogError(exception, "Unhandled exception while setting oximeter activation mode");
                return false;
            }
        }

        /// <summary>
        /// Connects to auxiliary device.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="bdaAddress"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        public static async Task<bool> ConnectToAuxiliaryDevice(IDownloadDevice device, string bdaAddress, CancellationToken ct)
        {
            _logger!.LogInformation("1. Send the connect command");
            // The connect command is fire-and-forget; success is judged only by the status check
            // below.
            device.ConnectToAuxiliaryDevice(bdaAddress);

            _logger!.LogInformation("2. Check status with periodic retries and return the result");

            try
            {
                // Gives the connect command a head start before polling the status.
                await Task.Delay(200, ct);
                var pairingSuccess = await device.CheckAuxiliaryDeviceConnectionStatus(bdaAddress, ct);
                if (!pairingSuccess)
                {
                    _logger!.LogInformation("Pairing with oximeter failed.");
                }
                // False means pairing did not complete; both failure logs and cancellation also
                // end in false.
                return pairingSuccess;
            }
            catch (OperationCanceledException exception)
            {
                _logger!.LogError(exception, "Pairing with oximeter canceled.");
            }
            catch (Exception exception)
            {
                _logger!.LogError(exception, "Pairing with oximeter canceled.");
            }

            return false;
        }

        /// <summary>
        /// Validates if the input pin matches the needed patterns.
        /// </summary>
        /// <param name="pin"></param>
        /// <returns></returns>
        public static bool IsValidPin(string pin)
        {
            // Null counts as invalid instead of throwing.
            if (pin == null)
            {
                return false;
            }

            // Only digits are counted, so other characters are ignored: "12-34-56" passes with six
            // digits, "12345" and "1234567" fail.
            return pin.ToCharArray().Where(char.IsDigit).ToArray().Length == 6;
        }
    }
}
