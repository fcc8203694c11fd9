/*
 * Builds two fixed dialogs of the video player, each entirely in its constructor. The first lists
 * a media part's properties read-only. The second offers a new start time and whether it applies
 * to the active part or to the whole channel. The synchronization dialog changes nothing itself:
 * it exposes the choice through CurrentSegmentOnly and StartTime and leaves it to whoever opened
 * it to apply the result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using VideoInfo = BraneRix.DEBUG.VideoInfo;

namespace BraneRix.VideoPlayer
{
    /// <summary>
    /// The playback renderer's "Properties": the active part's file, channel, start/stop time and, when the video library
    /// read it, the video's size, frame rate, codecs and audio.
    /// </summary>
    public class VideoPropertiesDialog : Form
    {
        public VideoPropertiesDialog(IMediaPart part, VideoInfo info, int channelIndex)
        {
            Text = Strings.Properties;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(420, 260);

            var list = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
            list.Columns.Add("", 140);
            list.Columns.Add("", 260);
            Action<string, object> add = (name, value) => list.Items.Add(new ListViewItem(new[] { name, Convert.ToString(value) }));
            add("File", part.Path);
            // channelIndex is zero-based and the row shows it one-based, so index 0 is displayed
            // as channel 1.
            add("Channel", channelIndex + 1);
            add("Start", part.StartTime);
            add("Stop", part.StopTime);
            add("Duration", part.Duration);
            // Without a VideoInfo, only the five rows describing the part itself appear.
            if (info != null)
            {
                add("Size", info.VideoWidth + " x " + info.VideoHeight);
                add("Frames per second", info.VideoFramesPerSecond);
                add("Frames", info.FrameCount);
                add("Video codec", info.VideoCodec);
                add("Audio", info.AudioChannels + " ch, " + info.AudioSamplesPerSecond + " Hz, " + info.AudioCodec);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }

    /// <summary>
    /// The playback renderer's "Synchronize video": the start time given to the active part only, or to the channel (every
    /// part moved by the same offset).
    /// </summary>
    public class VideoSynchronizationDialog : Form
    {
        private readonly DateTimePicker _startPicker;
        private readonly RadioButton _currentSegmentOnly;

        public VideoSynchronizationDialog(PlaybackVideoRenderer renderer)
        {
            Text = Strings.SynchronizeVideo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(320, 140);

            // The picker starts at the active part's start. With no active part it starts at the
            // channel's start if the channel has parts, or otherwise at the current time. The
            // Parts.Count check keeps Channel.StartTime from being read for an empty channel.
            var start = renderer.ActivePart != null ? renderer.ActivePart.StartTime
                : renderer.Channel != null && renderer.Channel.Parts.Count > 0 ? renderer.Channel.StartTime : DateTime.Now;
            _startPicker = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Value = start, Location = new Point(12, 12), Width = 296 };
            // With no active part, this option is disabled and unchecked and "All segments" is
            // checked instead. So one of the two buttons, which share the form as container,
            // always starts checked, and CurrentSegmentOnly can only be true when a part was
            // active at construction.
            _currentSegmentOnly = new RadioButton { Text = "Current segment only", Checked = renderer.ActivePart != null, Enabled = renderer.ActivePart != null, Location = new Point(12, 44), AutoSize = true };
            var allSegments = new RadioButton { Text = "All segments", Checked = renderer.ActivePart == null, Location = new Point(12, 68), AutoSize = true };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 104) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(234, 104) };
            Controls.AddRange(new Control[] { _startPicker, _currentSegmentOnly, allSegments, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Both properties read the controls live, so they return the user's last edit whether the
        /// dialog ended with OK or Cancel.
        /// </summary>
        public bool CurrentSegmentOnly => _currentSegmentOnly.Checked;

        public DateTime StartTime => _startPicker.Value;
    }
}
