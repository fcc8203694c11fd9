/*
 * Tests the two kinds of device the A1 download plugin makes: one found by the device listener
 * scanning a folder of portable devices, and one built from a drive folder's DEVICE.INI. Each
 * recording is one A1 recording file built from the program's packet classes. It is downloaded
 * into a new recording through RecordingCreator and the device's Download, then reopened with the
 * program's loader so its samples can be checked. Further cases cover data split over numbered
 * files, the executable's /convertrawfiles handler, and a file deleted after the scan. The folder
 * setting the listener reads from the environment is set only while needed and always cleared in a
 * finally.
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
    // The A1 download device, through the A1 download plugin, downloads a recording on an A1 that the portable-device
    // stand-in presents into a recording the program's loader opens; /convertrawfiles converts an A1's raw files through it.
    public class A1DownloadDeviceTests
    {
        // an A1 recording file made by the program's own packet classes: channel info, a timestamp, 150 Int16 samples 0..149
        static byte[] RecordingFile()
        {
            // Packets are serialized one after another into a single byte stream: channel info,
            // then the start timestamp, then one data packet.
            var file = new List<byte>();
            file.AddRange(new LorvitorPacketChannelInfo(1, 4, 0, 0, 0, 1, 1000, 100, 0, "mV", "Thorax", "Thorax", SignalTypes.ThoraxBeltDC.FullType).GetSerializedPacket());
            // Ticks are 100 ns units, so dividing the time since the Unix epoch by 10 gives
            // microseconds.
            file.AddRange(new LorvitorPacketTimestamp((ulong)(new DateTime(2024, 3, 1, 22, 0, 0) - new DateTime(1970, 1, 1)).Ticks / 10, 1, 1).GetSerializedPacket());
            // Samples 0 to 149 as Int16, 2 bytes each, for 300 bytes of sample data.
            file.AddRange(new LorvitorPacketChannelData(0, 1, Enumerable.Range(0, 150).SelectMany(i => BitConverter.GetBytes((short)i)).ToArray()).GetSerializedPacket());
            return file.ToArray();
        }

        // The download of DeviceUIActions: an empty recording made from the device, filled by the device's own Download;
        // the library's recording then opens with the device's samples. Gives the last status the device reported.
        static DownloadEventArgs DownloadInto(string dir, IDownloadDevice device)
        {
            // The recording is created from the device before Download runs, and the device fills
            // it through its Recording property.
            var recording = RecordingCreator.CreateFromDevice(dir, device, new LorvitorFileFormat(), null, false);
            var events = new List<DownloadEventArgs>();
            device.DownloadStatusChanged += (s, e) => events.Add(e);
            device.Recording = recording;
            device.Download();
            // The written signals are disposed so their files are closed before the loader reopens
            // the folder.
            foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();
            OpensWithTheRecordingFilesSamples(dir);
            // Last throws if the device raised no status at all.
            return events.Last();
        }

        // the program's loader opens the recording in the folder with the samples of RecordingFile
        static void OpensWithTheRecordingFilesSamples(string dir)
        {
            var opened = LorvitorTasksTests.Load(dir);
            var session = Assert.Single(opened.Signals).Sessions.Items.Single();
            Assert.Equal(150, session.NumberOfSamples);
            // The ratio cancels the channel's scale: sample 149 over sample 1 comes to 149, to six
            // decimal places, only if the samples keep their order and proportion.
            Assert.Equal(149, session.ReadSamples(0, 150, ReadOptions.None)[149] / session.ReadSamples(0, 150, ReadOptions.None)[1], 6);
            foreach (var s in opened.Signals.OfType<IDisposable>()) s.Dispose();
        }

        [Fact]
        public void The_A1_download_device_downloads_a_recording_on_an_A1_into_the_library()
        {
            var root = Path.Combine(Path.GetTempPath(), "a1-dl-" + Guid.NewGuid().ToString("N"));
            // The device folder Lorvitor#A1-0042 sits under root/devices, with DEV_INFO.INI and
            // the recording file at Data/1.NIF.
            var a1 = Directory.CreateDirectory(Path.Combine(root, "devices", "Lorvitor#A1-0042")).FullName;
            File.WriteAllText(Path.Combine(a1, "DEV_INFO.INI"), "[DeviceInfo]\r\nSerialNumber=A1-0042\r\n[DigitalBoard]\r\nFirmware=2.1\r\n");
            Directory.CreateDirectory(Path.Combine(a1, "Data"));
            File.WriteAllBytes(Path.Combine(a1, "Data", "1.NIF"), RecordingFile());

            // DeviceAdded stores the device information the scan reports, and Scan is called on
            // the concrete listener type.
            var listener = new QuadeZo.LorvitorDevicePlugins.LorvitorDeviceListenerPlugin().CreateListener(null);
            DeviceInformation found = null;
            listener.DeviceAdded += (s, e) => found = e.Device;
            // The setting is cleared in the finally, after the download too, so it never leaks
            // into other tests.
            Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, Path.Combine(root, "devices"));
            try
            {
                ((QuadeZo.QuadeZo.LorvitorDeviceListener)listener).Scan();
                // For a device found by the listener, the plugin makes a
                // LorvitorA1WPDDownloadableDevice.
                var device = Assert.IsType<QuadeZo.QuadeZo.A1.LorvitorA1WPDDownloadableDevice>(new QuadeZo.LorvitorDevicePlugins.LorvitorA1DownloadDevicePlugin().CreateDevice(found));

                var last = DownloadInto(Path.Combine(root, "library"), device);
                // This device reports Finished with Success last, whereas the drive device below
                // reports DownloadComplete.
                Assert.Equal(DownloadMessages.Finished, last.DownloadMessage);
                Assert.Equal(DownloadMessages.Success, last.CompletedDownloads);
            }
            finally
            {
                Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, null);
            }
        }

        [Fact]
        public void The_drive_download_device_downloads_a_recording_in_a_device_folder_into_the_library()
        {
            // a recorder mounted as a drive: a folder with DEVICE.INI (read by the device utilities) and its .nif signal file
            var drive = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "a1-drive-" + Guid.NewGuid().ToString("N"))).FullName;
            // Drive layout: a DEVICE.INI with a Type line and the signal file 1.nif directly in
            // the folder, with no Data subfolder.
            File.WriteAllText(Path.Combine(drive, "DEVICE.INI"), "[DeviceInfo]\r\nType=A1\r\nSerialNumber=A1-0043\r\n[DigitalBoard]\r\nFirmware=2.1\r\n");
            File.WriteAllBytes(Path.Combine(drive, "1.nif"), RecordingFile());
            var info = BraneRix.DataEngine.DeviceSupport.LorvitorDownloadDeviceUtilities.GetDeviceInfoFromIni(drive);
            // For device information read from DEVICE.INI, the same plugin makes the common
            // LorvitorDownloadDevice instead.
            var device = Assert.IsType<QuadeZo.QuadeZo.Common.LorvitorDownloadDevice>(new QuadeZo.LorvitorDevicePlugins.LorvitorA1DownloadDevicePlugin().CreateDevice(info));

            // The library folder sits next to the drive folder, with -library appended to its
            // name.
            var last = DownloadInto(Path.Combine(drive + "-library"), device);
            Assert.Equal(DownloadMessages.DownloadComplete, last.DownloadMessage);
        }

        [Fact]
        public void The_drive_download_device_reads_the_data_files_in_the_order_of_their_numbers()
        {
            // RecordingFile's channel info and first 100 samples in Data_1, the next 100 in Data_2, the last 50 in the smallest, Data_3
            var drive = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "a1-drive-" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(drive, "DEVICE.INI"), "[DeviceInfo]\r\nType=A1\r\nSerialNumber=A1-0046\r\n[DigitalBoard]\r\nFirmware=2.1\r\n");
            // Builds one data packet of count samples starting at sample from. Its first argument
            // is from × 2, which gives 0, 200 and 400 for the three files.
            byte[] Data(int from, int count) => new LorvitorPacketChannelData((uint)from * 2, 1, Enumerable.Range(from, count).SelectMany(i => BitConverter.GetBytes((short)i)).ToArray()).GetSerializedPacket();
            var file = RecordingFile();
            // Data(0, 150) has the same length as RecordingFile's own data packet. Cutting that
            // many bytes leaves the channel info and timestamp, and the first 100 samples are
            // appended.
            File.WriteAllBytes(Path.Combine(drive, "Data_1.nif"), file.Take(file.Length - Data(0, 150).Length).Concat(Data(0, 100)).ToArray());
            File.WriteAllBytes(Path.Combine(drive, "Data_2.nif"), Data(100, 100));
            // Data_3 is the smallest file, so reading the files by size would put it first.
            File.WriteAllBytes(Path.Combine(drive, "Data_3.nif"), Data(200, 50));
            var device = (IDownloadDevice)new QuadeZo.LorvitorDevicePlugins.LorvitorA1DownloadDevicePlugin().CreateDevice(BraneRix.DataEngine.DeviceSupport.LorvitorDownloadDeviceUtilities.GetDeviceInfoFromIni(drive));
            device.Recording = RecordingCreator.CreateFromDevice(drive + "-library", device, new LorvitorFileFormat(), null, false);
            device.Download();
            foreach (var s in device.Recording.Signals.OfType<IDisposable>()) s.Dispose();

            var opened = LorvitorTasksTests.Load(drive + "-library");
            var session = Assert.Single(Assert.Single(opened.Signals).Sessions.Items);
            Assert.Equal(250, session.NumberOfSamples);
            var read = session.ReadSamples(0, 250, ReadOptions.None);
            // If the files were read out of number order, sample 249 would not be 249 times sample
            // 1; with Data_3 read first, for example, it would be 199.
            Assert.Equal(249, read[249] / read[1], 6);
            foreach (var s in opened.Signals.OfType<IDisposable>()) s.Dispose();
        }

        [Fact]
        public void Convertrawfiles_run_by_the_exe_makes_a_recording_of_an_A1s_raw_files_and_finds_none_in_an_empty_folder()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-raw-" + Guid.NewGuid().ToString("N"));
            try
            {
                // Run is given root twice plus the command line, and returns what the handler
                // printed.
                ExeHandlersTests.Install(root);
                var raw = Directory.CreateDirectory(Path.Combine(root, "raw")).FullName;
                File.WriteAllText(Path.Combine(raw, "DEVICE.INI"), "[DeviceInfo]\r\nType=A1\r\nSerialNumber=A1-0045\r\n[DigitalBoard]\r\nFirmware=2.1\r\n");
                File.WriteAllBytes(Path.Combine(raw, "1.nif"), RecordingFile());
                Directory.CreateDirectory(Path.Combine(root, "empty"));

                // The raw folder is named relative to root. The handler prints the new recording's
                // path after "Recording written to:", and that recording is then opened and
                // checked.
                var printed = ExeHandlersTests.Run(root, root, "/lorvitor /convertrawfiles /rawfilespath raw").Split('\n').Select(l => l.Trim()).ToList();
                OpensWithTheRecordingFilesSamples(printed.Single(l => l.StartsWith("Recording written to: ")).Substring("Recording written to: ".Length));

                // An empty folder prints an error line with Code=0 and an empty Stack instead of a
                // recording.
                Assert.Contains("Error: Code=0, Comment=No device raw files found at: empty, Stack=",
                    ExeHandlersTests.Run(root, root, "/lorvitor /convertrawfiles /rawfilespath empty").Split('\n').Select(l => l.Trim()));
            }
            finally
            {
                // Cleanup ignores IOException, so files still held open do not fail the test.
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void A_recording_file_gone_from_the_A1_cancels_the_download_and_a_merge_still_finishes()
        {
            var root = Path.Combine(Path.GetTempPath(), "a1-gone-" + Guid.NewGuid().ToString("N"));
            // The Parent of the created Data folder is the A1 folder; its DEV_INFO.INI has no
            // firmware section.
            var a1 = Directory.CreateDirectory(Path.Combine(root, "Lorvitor#A1-0044", "Data")).Parent.FullName;
            File.WriteAllText(Path.Combine(a1, "DEV_INFO.INI"), "[DeviceInfo]\r\nSerialNumber=A1-0044\r\n");
            File.WriteAllBytes(Path.Combine(a1, "Data", "1.NIF"), RecordingFile());
            var listener = new QuadeZo.LorvitorDevicePlugins.LorvitorDeviceListenerPlugin().CreateListener(null);
            DeviceInformation found = null;
            listener.DeviceAdded += (s, e) => found = e.Device;
            Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, root);
            try { ((QuadeZo.QuadeZo.LorvitorDeviceListener)listener).Scan(); }
            finally { Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, null); }
            var plugin = new QuadeZo.LorvitorDevicePlugins.LorvitorA1DownloadDevicePlugin();
            var device = (IDownloadDevice)plugin.CreateDevice(found);
            // Two devices are made from the same scan result, and only the second merges.
            var merging = (IDownloadDevice)plugin.CreateDevice(found);
            merging.IsMerging = true;
            // unplugged: the device still lists the file
            File.Delete(Path.Combine(a1, "Data", "1.NIF"));

            // The file is deleted after the scan but before either download. The plain download
            // ends Cancelled with no completed download, the merging one still reports Finished
            // with Success, and both recordings are flagged as cancelled.
            foreach (var (d, message, completed) in new[] { (device, DownloadMessages.Cancelled, DownloadMessages.None), (merging, DownloadMessages.Finished, DownloadMessages.Success) })
            {
                // Each case writes to its own library folder, named by its IsMerging value.
                var dir = Path.Combine(root, "library-" + d.IsMerging);
                var events = new List<DownloadEventArgs>();
                d.DownloadStatusChanged += (s, e) => events.Add(e);
                d.Recording = RecordingCreator.CreateFromDevice(dir, d, new LorvitorFileFormat(), null, false);
                d.Download();
                Assert.Equal(message, events.Last().DownloadMessage);
                Assert.Equal(completed, events.Last().CompletedDownloads);
                Assert.True(d.Recording.DownloadWasCancelled);
            }
        }
    }
}
