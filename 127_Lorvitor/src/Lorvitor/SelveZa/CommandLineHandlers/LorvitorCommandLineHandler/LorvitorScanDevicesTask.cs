/*
 * Implements the /scan command, which enumerates portable media devices and other device kinds and
 * prints one semicolon-separated line per device. ScanForDevices collects (path, device
 * information) pairs from the device listener and passes each to TestAndWriteOutDevice. That
 * method builds a download device to read the recording id and start time. With /autodetectdevice
 * and no device path set, the device written is stored in Settings.DevicePath and on the context,
 * where the info task can reuse it.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using QuadeZo.QuadeZo;
using Lorvitor.SelveZa.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    class LorvitorScanDevicesTask : LorvitorCommandLineTask
    {
        #region Private Member Fields

        /// <summary>
        /// Printed in place of the recording id or start time when the device has none.
        /// </summary>
        internal const string NotApplicable = "N/A";
        #endregion

        public override string Name
        {
            get { return "Scan for Devices"; }
        }

        public override string Description
        {
            get { return "Scans for devices"; }            
        }

        public override string[] Usages
        {
            get { return new string[] { "/scan" }; }
        }

        public override string OptionalArguments
        {
            get { return "/autodetectdevice"; }
        }

        public override string[] UsageExamples
        {
            get { return new string[] { "/scan" }; }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            context.WriteToConsole("Scanning for devices...");
            ScanForDevices(context);
            context.WriteToConsole("Device scanning done.");
            return Task.FromResult(true);
        }

        private static void ScanForDevices(ILorvitorCommandContext context)
        {
            List<(string, DownloadDeviceInformation)> driveVolumeDevices =
            new List<(string, DownloadDeviceInformation)>();

            List<string> allowedVendorIds = new List<string>();

            // 1) Look for Portable Devices
            driveVolumeDevices.AddRange(LorvitorDeviceListener.LocatePortableMediaDevices(null, allowedVendorIds));

            // 2) Check for other kinds of devices (e.g. Bluetooth Sensor)
            driveVolumeDevices.AddRange(LorvitorDeviceListener.LocateOtherDevices());

            foreach (var driveVolumeDevice in driveVolumeDevices)
            {
                string volumeName = driveVolumeDevice.Item1;   // portable device path
                DownloadDeviceInformation downloadDeviceInformation = driveVolumeDevice.Item2;
                TestAndWriteOutDevice(volumeName, downloadDeviceInformation, context);
            }
        }

        private static void TestAndWriteOutDevice(string volumeName, DownloadDeviceInformation downloadDeviceInformation, 
            ILorvitorCommandContext context)
        {
            // Entries without device information produce no output line.
            if (downloadDeviceInformation == null)
            {
                return;
            }

            var downloadDevice = ConsoleDeviceUtilities.CreateDownloadDevice(context, downloadDeviceInformation);

            var isLicensed = downloadDeviceInformation.IsLicensed ? "1" : "0";
            var recordingId = !string.IsNullOrEmpty(downloadDevice.RecordingID) ? downloadDevice.RecordingID : NotApplicable;
            var recordingStartDate = !downloadDevice.RecordingPeriods.IsEmpty
                ? downloadDevice.RecordingPeriods.First.From.ToString("s")   // ISO 8601
                : NotApplicable;
            // Free space is added, with its trailing separator, only for ids other than the one
            // excluded here, so those lines have one field fewer. It is measured in MiB rounded to
            // one decimal: 5,347,737,600 free bytes / 1,048,576 gives 5100.
            string freeSpace = string.Empty;
            if (downloadDeviceInformation.Id != "TelmeTec.A1Device")
            {
                DriveInfo info = new DriveInfo(volumeName);
                freeSpace = SystemUtilities.DoubleUtils.DoubleValueToString(Math.Round(info.TotalFreeSpace / 1048576.0, 1)) + ";";
            }
            // Fields in order: the Device literal, type name, firmware, drive name, serial,
            // licensed flag as 1 or 0, optional free space, recording id, and start time in
            // sortable ISO 8601 form.
            string deviceInfo = $"Device;{downloadDeviceInformation.TypeName};{downloadDeviceInformation.FirmwareVersion};" +
                                  $"{downloadDeviceInformation.DriveName};{downloadDeviceInformation.Serial};" +                                 
                                  $"{isLicensed};" +
                                  $"{freeSpace}" +
                                  $"{recordingId};{recordingStartDate}";
            context.WriteToConsole(deviceInfo);

            // Assuming there will only be one device that will be scanned and automatically detected.
            if (context.Settings.AutoDetectDevice && string.IsNullOrEmpty(context.Settings.DevicePath))
            {
                // Only the first device reached while DevicePath is empty is stored; once the path
                // is set, later devices leave it and DownloadDeviceInformation unchanged.
                context.Settings.DevicePath = volumeName;
                context.DownloadDeviceInformation = downloadDeviceInformation;
            }
        }
    }
}
