/*
 * Builds a device folder for an A1 under a temp root, holding DEV_INFO.INI and Data/1.NIF, whose
 * packets are serialized by the program's own packet classes. The Lorvitor listener plugin's Scan
 * finds the device while DeviceManager.FolderSetting points at that folder.
 * RecordingDownloaderVersion3 then copies the .NIF files through device.GetFileStream into an
 * empty recording. The recording's signals are disposed before LorvitorTasksTests.Load reopens the
 * folder, and the test checks the signal type, start time and samples. A second test gives the
 * downloader a stream function that returns null and expects both success flags to be false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport.Common;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // A recording on an A1 (the portable-device stand-in's folder) downloaded through the downloader and the
    // device data manager into a recording the program's own loader opens.
    public class DeviceRecordingDownloadTests
    {
        static readonly DateTime T0 = new DateTime(2024, 3, 1, 22, 0, 0);

        [Fact]
        public void A_recording_file_on_an_A1_is_downloaded_into_a_recording_the_program_opens()
        {
            var root = Path.Combine(Path.GetTempPath(), "a1-download-" + Guid.NewGuid().ToString("N"));
            // The serial in the folder name matches the SerialNumber written to DEV_INFO.INI on
            // the next line.
            var a1 = Directory.CreateDirectory(Path.Combine(root, "devices", "Lorvitor#A1-0042")).FullName;
            File.WriteAllText(Path.Combine(a1, "DEV_INFO.INI"), "[DeviceInfo]\r\nSerialNumber=A1-0042\r\n[DigitalBoard]\r\nFirmware=2.1\r\n");
            Directory.CreateDirectory(Path.Combine(a1, "Data"));
            // the device's packets, made by the program's own packet classes: channel info, a timestamp, two data packets
            // (100 Int16 samples each, 0..199), with a stray byte before the second data packet that the framing skips
            var samples = Enumerable.Range(0, 200).Select(i => (short)i).ToArray();
            // Turns count samples, starting at index from, into two bytes each with BitConverter.
            // For example, Data(0, 100) is 200 bytes.
            byte[] Data(int from, int count) => samples.Skip(from).Take(count).SelectMany(BitConverter.GetBytes).ToArray();
            // DateTime ticks are 100 ns, so dividing the ticks since 1970-01-01 by 10 gives
            // microseconds since the Unix epoch.
            var micros = (ulong)(T0 - new DateTime(1970, 1, 1)).Ticks / 10;
            var file = new List<byte>();
            file.AddRange(new LorvitorPacketChannelInfo(1, 4, 0, 0, 0, 1, 1000, 100, 0, "mV", "Thorax", "Thorax", SignalTypes.ThoraxBeltDC.FullType).GetSerializedPacket());
            // The timestamp covers channel ids 1 through 1, the one channel described above.
            file.AddRange(new LorvitorPacketTimestamp(micros, 1, 1).GetSerializedPacket());
            file.AddRange(new LorvitorPacketChannelData(0, 1, Data(0, 100)).GetSerializedPacket());
            // One byte that belongs to no packet, placed between the two data packets.
            file.Add(0x55);
            file.AddRange(new LorvitorPacketChannelData(200, 1, Data(100, 100)).GetSerializedPacket());
            File.WriteAllBytes(Path.Combine(a1, "Data", "1.NIF"), file.ToArray());

            var listener = new QuadeZo.LorvitorDevicePlugins.LorvitorDeviceListenerPlugin().CreateListener(null);
            DeviceInformation found = null;
            listener.DeviceAdded += (s, e) => found = e.Device;
            // The folder setting is an environment variable. It is set only around Scan and
            // cleared in finally, so later tests in the process do not see this folder.
            Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, Path.Combine(root, "devices"));
            try
            {
                ((QuadeZo.QuadeZo.LorvitorDeviceListener)listener).Scan();
            }
            finally
            {
                Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, null);
            }
            // IsType both checks that Scan raised DeviceAdded with an A1 device and returns it
            // typed.
            var device = Assert.IsType<QuadeZo.QuadeZo.A1.A1PortableDeviceInformation>(found);

            var dir = Path.Combine(root, "library");
            // An empty recording in its own library folder, with its storage under Data.
            var recording = RecordingCreator.CreateEmpty(dir, new LorvitorFileFormat(), new RecordingInfo(new RecordingStorage(dir, "Data")), null);
            var downloader = new RecordingDownloaderVersion3(new RecordingWriter(recording), "LorvitorA1", device.Serial, new Version(1, 0, 0));
            var progress = new List<double>();
            downloader.ProgressUpdate += (s, e) => progress.Add(e.DataProgress);
            // Every .NIF path on the device is mapped to 0. The downloader opens each file through
            // device.GetFileStream.
            downloader.DownloadRecordingTo(device.FilesOnDevice.Where(f => f.EndsWith(".NIF")).ToDictionary(f => f, f => 0L), recording, device.GetFileStream);
            Assert.True(downloader.IsDownloadSuccessful);
            // One progress update, at 1.0, for the single file.
            Assert.Equal(new[] { 1.0 }, progress);
            // The written signals are disposed so their files are released before the same folder
            // is opened again.
            foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();

            var opened = LorvitorTasksTests.Load(dir);
            var signal = Assert.Single(opened.Signals);
            Assert.Equal(SignalTypes.ThoraxBeltDC.FullType, signal.Info.Type.FullType);
            var session = signal.Sessions.Items.Single();
            // the device's timestamp stands for the sample before the data that follows it: the first sample is 1/100 s later
            Assert.Equal(T0.AddSeconds(0.01), session.StartTime);
            // 200 samples: both data packets count, and the stray byte adds none.
            Assert.Equal(200, session.NumberOfSamples);
            var read = session.ReadSamples(0, 200, ReadOptions.None);
            Assert.Equal(0, read[0]);
            // The stored samples 0..199 come back scaled by one factor, so sample 199 is 199/10 =
            // 19.9 times sample 10, and sample 0 stays 0.
            Assert.Equal(read[10] * 19.9, read[199], 6);
            foreach (var s in opened.Signals.OfType<IDisposable>()) s.Dispose();
        }

        [Fact]
        public void A_file_the_device_does_not_give_fails_the_download()
        {
            var dir = Path.Combine(Path.GetTempPath(), "a1-download-" + Guid.NewGuid().ToString("N"));
            var recording = RecordingCreator.CreateEmpty(dir, new LorvitorFileFormat(), new RecordingInfo(new RecordingStorage(dir, "Data")), null);
            var downloader = new RecordingDownloaderVersion3(new RecordingWriter(recording), "LorvitorA1", "A1-0042", new Version(1, 0, 0));
            // The stream function returns null for 1.NIF, so the one file the downloader asks for
            // cannot be read.
            downloader.DownloadRecordingTo(new Dictionary<string, long> { { "1.NIF", 0 } }, recording, f => null);
            Assert.False(downloader.IsDownloadSuccessful);
            Assert.False(downloader.IsDataDownloadComplete);
        }
    }
}
