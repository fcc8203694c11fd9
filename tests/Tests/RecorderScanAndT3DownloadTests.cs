/*
 * Drives three device paths on temporary folders. The scan test installs the program into a root
 * folder and points the portable-device manager's folder setting at a device folder. That folder
 * holds an A1's info file and recording template; the test runs the exe with /lorvitor /scan and
 * reads the printed device line. The T3 test writes a DEVICE.INI and a recording file of packets,
 * has the T3 plugin's download device bring it into a library folder, and reopens it. The T3S test
 * runs the device configuration against a drive folder and a command folder, where the clock
 * status file decides whether configuration succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // `/lorvitor /scan` run by the exe lists an A1 that the portable-device stand-in presents (its download device made
    // by the A1 plugin); the T3 plugin's download device downloads a T3's recording into the library.
    public class RecorderScanAndT3DownloadTests
    {
        [Fact]
        public void Scan_run_by_the_exe_lists_the_connected_A1_with_its_firmware_serial_and_recording()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-scan-" + Guid.NewGuid().ToString("N"));
            // The device folder's name carries the serial; a1 is that folder, the parent of its
            // Data folder.
            var a1 = Directory.CreateDirectory(Path.Combine(root, "devices", "Lorvitor#A1-0042", "Data")).Parent.FullName;
            File.WriteAllText(Path.Combine(a1, "DEV_INFO.INI"), "[DeviceInfo]\r\nSerialNumber=A1-0042\r\n[DigitalBoard]\r\nFirmware=2.1\r\n");
            // the configured recording
            File.WriteAllText(Path.Combine(a1, "recordingtemplate.xml"), new RecordingTemplate { RecordingID = "rec-7" }.ToXML());
            try
            {
                ExeHandlersTests.Install(root);
                // Points the device manager at the devices folder. It is cleared again in finally
                // so later tests do not see this device.
                Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, Path.Combine(root, "devices"));
                // Lines are trimmed so that Windows line endings leave no carriage return behind.
                var printed = ExeHandlersTests.Run(root, root, "/lorvitor /scan").Split('\n').Select(l => l.Trim()).ToList();
                // The device line follows the scanning banner. Its semicolon-separated fields
                // include firmware 2.1, serial A1-0042 and the template's recording ID rec-7.
                Assert.Equal("Device;;2.1;;A1-0042;0;rec-7;N/A", printed[printed.IndexOf("Scanning for devices...") + 1]);
                Assert.Contains("Device scanning done.", printed);
            }
            finally
            {
                Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, null);
                // A failed cleanup is ignored so it cannot hide the test's result.
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void The_T3_plugins_download_device_downloads_a_T3s_recording_into_the_library()
        {
            // a T3 seen as a drive: DEVICE.INI (read by the device utilities) and a recording file of the program's own packets
            var drive = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "t3-drive-" + Guid.NewGuid().ToString("N"))).FullName;
            // GetDeviceInfoFromIni reads the type, serial and firmware from these sections into
            // the device info.
            File.WriteAllText(Path.Combine(drive, "DEVICE.INI"), "[DeviceInfo]\r\nType=T3\r\nSerialNumber=T3-0007\r\n[DigitalBoard]\r\nFirmware=1.4\r\n");
            var file = new List<byte>();
            // A channel description packet for one Thorax channel in mV, typed as the thorax belt
            // DC signal.
            file.AddRange(new LorvitorPacketChannelInfo(1, 4, 0, 0, 0, 1, 1000, 100, 0, "mV", "Thorax", "Thorax", SignalTypes.ThoraxBeltDC.FullType).GetSerializedPacket());
            // The start time in microseconds since 1970: DateTime ticks are 100 ns, so dividing by
            // 10 converts them.
            file.AddRange(new LorvitorPacketTimestamp((ulong)(new DateTime(2024, 3, 1, 22, 0, 0) - new DateTime(1970, 1, 1)).Ticks / 10, 1, 1).GetSerializedPacket());
            // Samples 0 to 79 as 16-bit values, which is 160 bytes in one data packet.
            file.AddRange(new LorvitorPacketChannelData(0, 1, Enumerable.Range(0, 80).SelectMany(i => BitConverter.GetBytes((short)i)).ToArray()).GetSerializedPacket());
            File.WriteAllBytes(Path.Combine(drive, "1.nif"), file.ToArray());

            var info = BraneRix.DataEngine.DeviceSupport.LorvitorDownloadDeviceUtilities.GetDeviceInfoFromIni(drive);
            var device = Assert.IsType<QuadeZo.QuadeZo.T3.LorvitorT3DownloadDevice>(new QuadeZo.LorvitorDevicePlugins.LorvitorT3DevicePlugin().CreateDevice(info));
            var events = new List<DownloadEventArgs>();
            device.DownloadStatusChanged += (s, e) => events.Add(e);
            // The recording is created in a sibling folder named after the drive plus -library,
            // and the download writes into it.
            device.Recording = RecordingCreator.CreateFromDevice(drive + "-library", device, new LorvitorFileFormat(), null, false);
            device.Download();
            // The signals are disposed so their files are closed before the library is opened
            // again.
            foreach (var s in device.Recording.Signals.OfType<IDisposable>()) s.Dispose();

            // The last status event must be the one reporting completion.
            Assert.Equal(DownloadMessages.DownloadComplete, events.Last().DownloadMessage);
            var opened = LorvitorTasksTests.Load(drive + "-library");
            var session = Assert.Single(opened.Signals).Sessions.Items.Single();
            // All 80 samples written to the drive come back in the single session of the single
            // signal.
            Assert.Equal(80, session.NumberOfSamples);
            foreach (var s in opened.Signals.OfType<IDisposable>()) s.Dispose();
        }

        // the configuration wizards' last step (the ConfigureDevicePage) over a T3S seen as a folder: its setup, template and
        // patient files written to it, its clock set through the command drive; a clock status of an invalid time fails it
        [Fact]
        public void Configuring_a_T3S_writes_its_setup_files_and_fails_on_a_clock_it_refuses()
        {
            var drive = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "t3s-drive-" + Guid.NewGuid().ToString("N"))).FullName;
            var command = Directory.CreateDirectory(drive + "-command").FullName;
            File.WriteAllText(Path.Combine(drive, "DEVICE.INI"), "[DeviceInfo]\r\nType=T3S\r\nSerialNumber=S-0009\r\n[DigitalBoard]\r\nFirmware=3.1\r\n");
            var info = BraneRix.DataEngine.DeviceSupport.LorvitorDownloadDeviceUtilities.GetDeviceInfoFromIni(drive);
            // Commands go through this separate folder, which holds COMMAND.TXT and STATUS.TXT.
            info.CommandDriveName = command;
            var device = (IDownloadDevice)new QuadeZo.LorvitorDevicePlugins.LorvitorT3SDevicePlugin().CreateDevice(info);
            var version = Lorvitor.DataManagementFW.LorvitorDeviceUtilities.GetVersionFromDevice(info);
            // The T3S uses setup parser version 4, which sets the first line of SETUP.INI below.
            Assert.Equal(SetupParserVersion.V4, version);

            // set
            File.WriteAllText(Path.Combine(command, "STATUS.TXT"), "$CMD$DeviceClockStatus=0;");
            var template = new RecordingTemplate { Name = "Home" };
            // ConfigureDevice returns a task. Wait gives it up to 10 seconds and rethrows a
            // failure wrapped in an AggregateException.
            Lorvitor.DataManagementFW.LorvitorDeviceUtilities.ConfigureDevice(device, template, version, new SubjectInfo("Ada", "P-17"), null, null, null).Wait(10000);
            // the T3S parser version
            Assert.StartsWith("Version=4", File.ReadAllText(Path.Combine(drive, "SETUP.INI")));
            // The template's RecordingID, which this test never sets, is read back from
            // TEMPLATE.XML.
            Assert.Equal(template.RecordingID, RecordingTemplate.FromXml(File.ReadAllText(Path.Combine(drive, "TEMPLATE.XML"))).RecordingID);
            // The patient file is stored encrypted, and decrypting it gives back the ID P-17.
            Assert.Equal("P-17", BraneRix.DataEngine.FileFormat.LorvitorPatientInfo.FromEncryptedString(File.ReadAllText(Path.Combine(drive, "PATINF.NPF"))).ID);
            // the clock checked last
            Assert.StartsWith("$CMD$DeviceClockStatus", File.ReadAllText(Path.Combine(command, "COMMAND.TXT")));

            // an invalid time stamp
            File.WriteAllText(Path.Combine(command, "STATUS.TXT"), "$CMD$DeviceClockStatus=1;");
            // A clock status of 1 makes the same configuration fail, this time with an empty
            // SubjectInfo.
            var failed = Assert.Throws<AggregateException>(() => Lorvitor.DataManagementFW.LorvitorDeviceUtilities.ConfigureDevice(device, template, version, new SubjectInfo(), null, null, null).Wait(10000));
            Assert.StartsWith("Failed to set clock", failed.InnerException.Message);
        }
    }
}
