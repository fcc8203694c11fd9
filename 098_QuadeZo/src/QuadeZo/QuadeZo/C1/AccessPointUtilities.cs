/*
 * Gets a device's Bluetooth settings ready for recording. If the device has no "BluetoothAddress"
 * property, it blocks until the access point's scan results contain a device with the same serial.
 * It then copies that device's address into the BluetoothSettings BDA and tells the access point.
 * Finally it stops any scan still running and waits for it to end before returning the settings.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DeviceFrameworkCore;
using QuadeZo.QuadeZo.Common;
using System.Threading;

namespace QuadeZo.QuadeZo.C1
{
    internal class AccessPointUtilities
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(AccessPointUtilities));

        public static BluetoothSettings GetDeviceBluetoothSettings(IAccessPoint accessPoint, LorvitorOnlineDevice device)
        {
            if (!device.Properties.ValueExists("BluetoothAddress"))
            {
                device.SetStatus(OnlineStatus.Searching, Strings.SearchingForBluetoothAddress);
                _logger.Info("No bda found for " + device.Name + " with serial " + device.Serial + ". Scanning for bda before starting recording");
                PopulateDeviceBluetoothAddress(accessPoint, device);
            }

            // Read after PopulateDeviceBluetoothAddress, so the returned settings already carry
            // the BDA it found.
            var bluetoothSettings = (BluetoothSettings)device.Properties["BluetoothSettings"];
            if (accessPoint.IsScanning)
            {
                device.SetStatus(OnlineStatus.Searching, Strings.WaitingForAccessPointToBeReady);
                accessPoint.StopScanningForRecordingDevices();

                // Polls every 100 ms with no timeout until the access point reports that scanning
                // has stopped.
                while (accessPoint.IsScanning)
                {
                    Thread.Sleep(100);
                }
            }

            return bluetoothSettings;
        }

        private static void PopulateDeviceBluetoothAddress(IAccessPoint accessPoint, IDevice a1Device)
        {
            // Spins with no delay or timeout; the only exit is the return on a serial match.
            while (true)
            {
                foreach (var device in accessPoint.ScannedDevices)
                {
                    if (device.Serial == a1Device.Serial)
                    {
                        var bda = (string)device.Properties["BluetoothAddress"];
                        ((BluetoothSettings)a1Device.Properties["BluetoothSettings"]).BDA = bda;
                        _logger.Info("Found bda for device " + a1Device.Name + " with serial " + a1Device.Serial  + ". Bda is " + bda);
                        accessPoint.OnDeviceBdaFound(bda, a1Device.TypeID, a1Device.Serial);
                        return;
                    }
                }

                // Starts a new scan only once the previous one has finished, so a running scan is
                // never restarted.
                if (!accessPoint.IsScanning)
                {
                    _logger.Info("Scanning again looking for bda for device " + a1Device.Name + " with serial " + a1Device.Serial);
                    accessPoint.ScanForRecordingDevices();
                }
            }
        }
    }
}
