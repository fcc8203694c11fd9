using System;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.DataEngine.FileFormat;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.IniFile;
using Xunit;

namespace Tests
{
    // `/lorvitor /device <serial> /info` run by the exe finds the A1 that the portable-device stand-in presents
    // (ConsoleDeviceUtilities.ScanDrive, as /scan finds it) and prints what the code reads from its files, made here by the
    // program's own writers (with the Windows line ends a device writes).
    public class DeviceInfoTaskTests
    {
        [Fact]
        public void Info_run_by_the_exe_prints_the_recording_device_and_subject_of_the_A1_at_the_device_path()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-info-" + Guid.NewGuid().ToString("N"));
            var a1 = Directory.CreateDirectory(Path.Combine(root, "devices", "Lorvitor#A1-0042")).FullName;
            var ini = new IniModel();
            ini.Add("DeviceInfo").Add("SerialNumber", "A1-0042");
            ini.Add("DigitalBoard").Add("Firmware", "2.1");
            File.WriteAllText(Path.Combine(a1, "DEV_INFO.INI"), ini.ToString().Replace("\n", "\r\n"));
            File.WriteAllText(Path.Combine(a1, "recordingtemplate.xml"), new RecordingTemplate { RecordingID = "rec-7" }.ToXML());
            File.WriteAllText(Path.Combine(a1, "SUBJECT_INFO.INI"), LorvitorPatientInfo.ToEncryptedString(new SubjectInfo("Ada", "P-17") { LastName = "Lovelace" }));
            File.WriteAllText(Path.Combine(a1, Lorvitor.CommonStrings.Strings.LogFile), string.Join("\r\n",
                new DeviceEvent(new DateTime(2024, 3, 1, 22, 0, 0), DeviceEventType.RecordingStarted).ToString(),
                new DeviceEvent(new DateTime(2024, 3, 2, 6, 0, 0), DeviceEventType.RecordingStopped).ToString()));
            try
            {
                ExeHandlersTests.Install(root);
                Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, Path.Combine(root, "devices"));
                var printed = ExeHandlersTests.Run(root, root, "/lorvitor /device a1-0042 /info").Split('\n').Select(l => l.Trim()).ToList();
                var info = printed.IndexOf("Task: Information");
                Assert.Equal(new[] { "RecordingId=rec-7", "RecordingStart=20240301T220000", "RecordingStatus=Successful", "RecordingTags=",
                    "DeviceSerial=A1-0042", "DeviceVersion=0.0.0", "DeviceFirmwareVersion=2.1", "DeviceType=",
                    "SubjectFirstName=Ada", "SubjectMiddleName=", "SubjectLastName=Lovelace", "SubjectID=P-17" }, printed.Skip(info + 1).Take(12));

                // a path that names no connected device: the task's error, and it fails (no recording is loaded)
                printed = ExeHandlersTests.Run(root, root, "/lorvitor /device A1-0043 /info").Split('\n').Select(l => l.Trim()).ToList();
                Assert.Equal(new[] { "Error reading device data. Device might be ejected or have a corrupted file system.", "Fail" },
                    printed.Skip(printed.IndexOf("Task: Information") + 1).Take(2));
            }
            finally
            {
                Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, null);
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }
    }
}
