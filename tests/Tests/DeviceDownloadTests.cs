using System;
using System.IO;
using System.Reflection;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // The download from a device (DeviceUIActions): the folder named from the device's recording, and the empty
    // recording the device then fills; the device is a proxy answering its recording id and periods (test only).
    public class DeviceDownloadTests
    {
        [Fact]
        public void A_download_device_gets_a_folder_named_from_its_recording_and_an_empty_recording_with_its_times()
        {
            var dir = Path.Combine(Path.GetTempPath(), "lorvitor-dl-" + Guid.NewGuid().ToString("N"));
            var start = new DateTime(2024, 3, 1, 22, 0, 0);
            var periods = new Periods(new Period(start, TimeSpan.FromHours(7)));
            var device = DispatchProxy.Create<IDownloadDevice, UndoTests.AnswerProxy>();
            ((UndoTests.AnswerProxy)(object)device).Answer = m => m.Name == "get_RecordingID" ? "rec-9" : m.Name == "get_RecordingPeriods" ? periods : null;
            try
            {
                var path = RecordingCreator.GetDownloadPath(dir, device);
                Assert.True(Directory.Exists(path));
                Assert.Equal("20240301T220000 rec-9", Path.GetFileName(path));

                var recording = RecordingCreator.CreateFromDevice(path, device, new LorvitorFileFormat(), new IPlugin[0], true);
                Assert.Equal("rec-9", recording.Info.RecID);
                Assert.Equal(TimeSpan.FromHours(7), recording.Info.RecordingDuration);
                Assert.Equal(0, recording.Signals.Count);
            }
            finally
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
