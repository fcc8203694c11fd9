// Written for this build (from its caller SelectAndEditAdditionalDevice, which names
// LorvitorDeviceUtilities.ConnectAndSetBLEDeviceActivationModeAsync(device, bluetoothId, cancelToken) under
// `using Lorvitor.DataManagementFW;`): the steps follow the same-named helper of 061 (MiniUiCore, a WinUI app
// outside Core) over 086's IDownloadDevice.
using System;
using System.Threading;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;

namespace Lorvitor.DataManagementFW
{
    public static class LorvitorDeviceUtilities
    {
        /// <summary>
        /// Connects the device to the auxiliary (oximeter) device at the Bluetooth address and makes sure the
        /// oximeter's activation mode is Bluetooth: connect, wait for the connection, read the mode, set it when it
        /// differs and read it back. False for no device, a failed connection, a mode that did not stick, or any
        /// error (cancellation included).
        /// </summary>
        public static async Task<bool> ConnectAndSetBLEDeviceActivationModeAsync(IDownloadDevice device, string bluetoothAddress, CancellationToken ct)
        {
            if (device == null)
                return false;
            try
            {
                device.ConnectToAuxiliaryDevice(bluetoothAddress);
                await Task.Delay(200, ct);
                if (!await device.CheckAuxiliaryDeviceConnectionStatus(bluetoothAddress, ct))
                    return false;

                if (await device.GetOximeterActivationMode(bluetoothAddress) == ActivationMode.BluetoothMode)
                    return true;
                device.SetOximeterActivationMode(ActivationMode.BluetoothMode, bluetoothAddress);
                await Task.Delay(200, ct);
                return await device.GetOximeterActivationMode(bluetoothAddress) == ActivationMode.BluetoothMode;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
