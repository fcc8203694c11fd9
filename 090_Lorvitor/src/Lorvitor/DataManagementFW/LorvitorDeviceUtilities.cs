// Written for this build (from its caller 156's SelectAndEditAdditionalDevice, whose Pair button calls it): the
// newer model's device utilities, with only the member that caller uses. Its steps follow the same program's
// WinUI helper (061 LorvitorAuxDeviceUtilitiesHelper, outside Core): connect to the auxiliary (Bluetooth) device,
// then make sure the oximeter is in Bluetooth activation mode, reading the mode back to confirm.
using System;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ComponentModel;

namespace Lorvitor.DataManagementFW
{
    public static class LorvitorDeviceUtilities
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(LorvitorDeviceUtilities));

        /// <summary>
        /// False when there is no device, when pairing fails or is cancelled, or when the activation mode does not
        /// read back as Bluetooth after it was set.
        /// </summary>
        public static async Task<bool> ConnectAndSetBLEDeviceActivationModeAsync(IDownloadDevice device, string bdaAddress, CancellationToken ct)
        {
            if (device == null)
                return false;

            if (!await ConnectToAuxiliaryDevice(device, bdaAddress, ct))
                return false;

            try
            {
                var activationMode = await device.GetOximeterActivationMode(bdaAddress);
                if (activationMode == ActivationMode.BluetoothMode)
                    return true;

                // Not awaited: the mode is read back below instead.
                device.SetOximeterActivationMode(ActivationMode.BluetoothMode, bdaAddress);
                _logger.InfoFormat("Bluetooth activation set. Activation mode was: {0}", activationMode);

                await Task.Delay(200, ct);
                activationMode = await device.GetOximeterActivationMode(bdaAddress);
                if (activationMode != ActivationMode.BluetoothMode)
                {
                    _logger.ErrorFormat("Failed to set activation mode to BluetoothMode, was: {0}", activationMode);
                    return false;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Unhandled exception while setting oximeter activation mode", exception);
                return false;
            }

            return true;
        }

        private static async Task<bool> ConnectToAuxiliaryDevice(IDownloadDevice device, string bdaAddress, CancellationToken ct)
        {
            // The connect command is fire-and-forget; the status check decides.
            device.ConnectToAuxiliaryDevice(bdaAddress);
            try
            {
                await Task.Delay(200, ct);
                var pairingSuccess = await device.CheckAuxiliaryDeviceConnectionStatus(bdaAddress, ct);
                if (!pairingSuccess)
                    _logger.Info("Pairing with oximeter failed.");
                return pairingSuccess;
            }
            catch (Exception exception)
            {
                _logger.Error("Pairing with oximeter canceled.", exception);
            }
            return false;
        }
    }
}
