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
    // Issue 21: the A1 download device (098, through 097's A1 download plugin) downloads a recording on an A1 that the
    // portable-device stand-in presents into a recording the program's loader opens.
    public class A1DownloadDeviceTests
    {
        [Fact]
        public void The_A1_download_device_downloads_a_recording_on_an_A1_into_the_library()
        {
            var root = Path.Combine(Path.GetTempPath(), "a1-dl-" + Guid.NewGuid().ToString("N"));
            var a1 = Directory.CreateDirectory(Path.Combine(root, "devices", "Lorvitor#A1-0042")).FullName;
            File.WriteAllText(Path.Combine(a1, "DEV_INFO.INI"), "[DeviceInfo]\r\nSerialNumber=A1-0042\r\n[DigitalBoard]\r\nFirmware=2.1\r\n");
            Directory.CreateDirectory(Path.Combine(a1, "Data"));
            var file = new List<byte>();
            file.AddRange(new LorvitorPacketChannelInfo(1, 4, 0, 0, 0, 1, 1000, 100, 0, "mV", "Thorax", "Thorax", SignalTypes.ThoraxBeltDC.FullType).GetSerializedPacket());
            file.AddRange(new LorvitorPacketTimestamp((ulong)(new DateTime(2024, 3, 1, 22, 0, 0) - new DateTime(1970, 1, 1)).Ticks / 10, 1, 1).GetSerializedPacket());
            file.AddRange(new LorvitorPacketChannelData(0, 1, Enumerable.Range(0, 150).SelectMany(i => BitConverter.GetBytes((short)i)).ToArray()).GetSerializedPacket());
            File.WriteAllBytes(Path.Combine(a1, "Data", "1.NIF"), file.ToArray());

            var listener = new QuadeZo.LorvitorDevicePlugins.LorvitorDeviceListenerPlugin().CreateListener(null);
            DeviceInformation found = null;
            listener.DeviceAdded += (s, e) => found = e.Device;
            Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, Path.Combine(root, "devices"));
            try
            {
                ((QuadeZo.QuadeZo.LorvitorDeviceListener)listener).Scan();
                var device = Assert.IsType<QuadeZo.QuadeZo.A1.LorvitorA1WPDDownloadableDevice>(new QuadeZo.LorvitorDevicePlugins.LorvitorA1DownloadDevicePlugin().CreateDevice(found));

                var dir = Path.Combine(root, "library");
                var recording = RecordingCreator.CreateFromDevice(dir, device, new LorvitorFileFormat(), null, false);
                var events = new List<DownloadEventArgs>();
                device.DownloadStatusChanged += (s, e) => events.Add(e);
                device.Recording = recording;
                device.Download();
                Assert.Equal(DownloadMessages.Finished, events.Last().DownloadMessage);
                Assert.Equal(DownloadMessages.Success, events.Last().CompletedDownloads);
                foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();

                var opened = LorvitorTasksTests.Load(dir);
                var session = Assert.Single(opened.Signals).Sessions.Items.Single();
                Assert.Equal(150, session.NumberOfSamples);
                Assert.Equal(149, session.ReadSamples(0, 150, ReadOptions.None)[149] / session.ReadSamples(0, 150, ReadOptions.None)[1], 6);
                foreach (var s in opened.Signals.OfType<IDisposable>()) s.Dispose();
            }
            finally
            {
                Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, null);
            }
        }
    }
}
