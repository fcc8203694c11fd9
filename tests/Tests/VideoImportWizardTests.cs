/*
 * Drives the video-import wizard and its progress dialog under Xvfb, with the recording and
 * workspace built from dictionaries that pair getter names with the values they return. The first
 * two tests show the wizard, reach its file-selection page and call the page's private AddFiles
 * directly. The third fills the bridge's FileEntries itself and runs only the progress dialog. The
 * dialog then copies the clip into the recording folder, adds a channel to the shared
 * MediaChannels and writes Video.idx.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DEBUG.Controls;
using Xunit;

namespace Tests
{
    // The video-import wizard (old model) shown under Xvfb through its own classes: the file-selection page scans a
    // made AVI file (VidGrab's stand-in reads its main header) and a file with a video extension that is no video;
    // the progress dialog copies the chosen clip into the recording and writes Video.idx.
    public class VideoImportWizardTests
    {
        /// <summary>
        /// Walks the whole control tree depth first, each parent before its children, so nested
        /// ListViews are found wherever the page places them.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        // RIFF 'AVI ' with the main header only: 25 frames per second, 250 frames (10 s), 320 x 240.
        private static void WriteAvi(string path)
        {
            // File.Create overwrites, so the fixed temp folder can be reused from run to run
            // without stale content.
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // The RIFF size is 80 bytes: 4 for "AVI ", 12 for the LIST header and its "hdrl"
                // tag, and 64 for the avih chunk (8-byte header plus 56 bytes).
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(4 + 12 + 64); w.Write(Encoding.ASCII.GetBytes("AVI "));
                w.Write(Encoding.ASCII.GetBytes("LIST")); w.Write(4 + 64); w.Write(Encoding.ASCII.GetBytes("hdrl"));
                w.Write(Encoding.ASCII.GetBytes("avih")); w.Write(56);
                // Fourteen 4-byte fields make the 56 bytes: 40000 µs a frame gives 25 frames/s,
                // and 250 frames × 40 ms gives the 10 s duration; 320 and 240 are width and
                // height.
                foreach (var v in new[] { 40000, 0, 0, 0, 250, 0, 1, 0, 320, 240, 0, 0, 0, 0 }) w.Write(v);
            }
        }

        [Fact]
        public void File_selection_page_lists_the_readable_video_and_names_the_unreadable_one()
        {
            // A fixed folder under the temp path; CreateDirectory does nothing if it is already
            // there.
            var folder = Path.Combine(Path.GetTempPath(), "video-import-wizard");
            Directory.CreateDirectory(folder);
            var clip = Path.Combine(folder, "night-camera.avi");
            var broken = Path.Combine(folder, "broken.mp4");
            WriteAvi(clip);
            File.WriteAllText(broken, "no video in here");

            var start = new DateTime(2024, 3, 1, 22, 0, 0);
            var recording = Answering<IRecording>.Make(new Dictionary<string, object> { ["get_MediaChannels"] = new MediaChannels(null), ["get_StartTime"] = start });
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object> { ["get_Recording"] = recording });
            var bridge = new VideoImportBridge(workspace);

            using (var dialog = new VideoImportWizardDialog(bridge))
            {
                dialog.Show();
                Application.DoEvents();
                // If showing the dialog leaves no page active, one Next brings up the first page.
                if (dialog.Wizard.ActivePage == null) dialog.Wizard.Next();
                var page = Assert.IsType<VideoImportFileSelectionWizardPage2>(dialog.Wizard.ActivePage);

                // the scan the page's background worker runs (the file dialogs are modal)
                var scan = new DoWorkEventArgs(null);
                // The call runs on the test thread, so scan.Result is set once Invoke returns and
                // can be checked below.
                typeof(VideoImportFileSelectionWizardPage2).GetMethod("AddFiles", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(page, new object[] { new[] { clip, broken }, scan });
                // Lets queued list updates from the scan reach the ListView before it is read.
                Application.DoEvents();

                var list = All(page).OfType<ListView>().Single();
                // Exactly one row: the text file with the .mp4 extension is not listed.
                var row = Assert.Single(list.Items.Cast<ListViewItem>());
                // Columns traced from the header: 10 s duration, 320x240, and 1,000,000 / 40000 =
                // 25 f/s.
                Assert.Equal(new[] { "night-camera.avi", Utilities.TimespanToFormatText(TimeSpan.FromSeconds(10), true), "320x240", "25 f/s", "No" },
                    row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.True(row.Checked);
                Assert.True(page.IsValid);
                // The unreadable file is reported in the result text, its name preceded by a tab;
                // the readable clip is not named there.
                Assert.Contains("\tbroken.mp4", (string)scan.Result);
                Assert.DoesNotContain("night-camera", (string)scan.Result);

                dialog.Refresh();
                // About 400 ms of message pumping so the painted dialog is on screen before it is
                // copied.
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                using (var bmp = new Bitmap(dialog.Width, dialog.Height))
                {
                    // Copies the screen area under the dialog, so the picture holds only what was
                    // actually painted there.
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(dialog.Location, Point.Empty, dialog.Size);
                    bmp.Save(Path.Combine(Path.GetTempPath(), "video-import-wizard.png"), ImageFormat.Png);
                }

                // leaving the page hands the checked file to the bridge, as the first part of a new channel,
                // and the time-stamp page starts it at the recording's start (the channel is new)
                dialog.Wizard.Next();
                // Leaving the page produced exactly one entry, with the 10 s duration read from
                // the header and channel 0, part 0, as the recording had no channels.
                var entry = Assert.Single(bridge.FileEntries);
                Assert.Equal(TimeSpan.FromSeconds(10), entry.VideoInfo.Duration);
                Assert.Equal(0, entry.ChannelNumber);
                Assert.Equal(0, entry.PartNumber);
                // The bridge's Hash is the checked file's name.
                Assert.Equal("night-camera.avi", bridge.Hash);
                var times = Assert.IsType<VideoImportTimeStampWizardPage2>(dialog.Wizard.ActivePage);
                Assert.Equal(start, entry.StartTime);
                var timeRow = Assert.Single(All(times).OfType<ListView>().Single().Items.Cast<ListViewItem>());
                // The second column is skipped, so the name, the start time and the two zeros are
                // compared.
                Assert.Equal(new[] { "night-camera.avi", start.ToString(), "0", "0" }, timeRow.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text).Where((x, i) => i != 1));
                dialog.Close();
            }
        }

        [Fact]
        public void A_second_scan_on_the_file_selection_page_lists_only_its_new_file()
        {
            var folder = Path.Combine(Path.GetTempPath(), "video-import-two-scans");
            Directory.CreateDirectory(folder);
            var first = Path.Combine(folder, "first.avi");
            var second = Path.Combine(folder, "second.avi");
            WriteAvi(first);
            WriteAvi(second);

            var recording = Answering<IRecording>.Make(new Dictionary<string, object> { ["get_MediaChannels"] = new MediaChannels(null), ["get_StartTime"] = new DateTime(2024, 3, 1, 22, 0, 0) });
            var bridge = new VideoImportBridge(Answering<IWorkspace>.Make(new Dictionary<string, object> { ["get_Recording"] = recording }));

            using (var dialog = new VideoImportWizardDialog(bridge))
            {
                dialog.Show();
                Application.DoEvents();
                if (dialog.Wizard.ActivePage == null) dialog.Wizard.Next();
                var page = Assert.IsType<VideoImportFileSelectionWizardPage2>(dialog.Wizard.ActivePage);
                var addFiles = typeof(VideoImportFileSelectionWizardPage2).GetMethod("AddFiles", BindingFlags.NonPublic | BindingFlags.Instance);

                // the user adds one file, then another (the bridge is filled only when the page is left)
                addFiles.Invoke(page, new object[] { new[] { first }, new DoWorkEventArgs(null) });
                addFiles.Invoke(page, new object[] { new[] { second }, new DoWorkEventArgs(null) });
                Application.DoEvents();

                var list = All(page).OfType<ListView>().Single();
                // Sorted because the test does not rely on the order of the rows.
                Assert.Equal(new[] { "first.avi", "second.avi" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(x => x));
                dialog.Close();
            }
        }

        [Fact]
        public void Progress_dialog_copies_the_clip_into_the_recording_as_a_new_video_channel_and_writes_the_video_index()
        {
            var folder = Path.Combine(Path.GetTempPath(), "video-import-progress");
            // Deleted first so the copied part and Video.idx come only from this run.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            var recordingFolder = Directory.CreateDirectory(Path.Combine(folder, "recording")).FullName;
            var clip = Path.Combine(folder, "night-camera.avi");
            WriteAvi(clip);

            var start = new DateTime(2024, 3, 1, 22, 0, 0);
            var channels = new MediaChannels(null);
            var recording = Answering<IRecording>.Make(new Dictionary<string, object>
            {
                ["get_MediaChannels"] = channels, ["get_StartTime"] = start, ["get_Location"] = new RecordingLocation(recordingFolder, "night"),
            });
            var bridge = new VideoImportBridge(Answering<IWorkspace>.Make(new Dictionary<string, object> { ["get_Recording"] = recording }));
            // The entry is filled by hand, as the file-selection page would leave it, so the
            // wizard pages are skipped.
            bridge.FileEntries.Add(new BraneRix.DEBUG.VideoFileEntry
            {
                FileInfo = new FileInfo(clip), Name = "night-camera.avi", ChannelNumber = 0, StartTime = start,
                VideoInfo = new BraneRix.DEBUG.VideoInfo { Duration = TimeSpan.FromSeconds(10) },
            });

            using (new FormsContext())
            using (var dialog = new ImportVideoProgressDialog(bridge))
            {
                dialog.Show();
                // Pumps messages for up to 1500 × 20 ms = 30 s, waiting for the dialog to close
                // itself when the copy ends.
                for (var i = 0; i < 1500 && dialog.Visible; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.False(dialog.Visible);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }

            var channel = Assert.Single(channels);
            var part = Assert.Single(channel.Parts);
            // Channel 0, part 0 gives the name Video_00_000.wmv in the recording folder.
            Assert.Equal(Path.Combine(recordingFolder, "Video_00_000.wmv"), part.Path);
            // The part is a byte-for-byte copy of the clip.
            Assert.Equal(File.ReadAllBytes(clip), File.ReadAllBytes(part.Path));
            // Video.idx holds the part's file name, a semicolon and its start time in compact ISO
            // form.
            Assert.Equal("Video_00_000.wmv;" + start.ToCompactISOString(true), File.ReadAllText(Path.Combine(recordingFolder, "Video.idx")).Trim());
        }
    }
}
