/*
 * Builds small bordered popup panels, each from the current settings passed to its constructor.
 * Each panel reports every user change through a single event that carries the complete new state,
 * not just the change. Zoom and volume are held on integer track bars and converted to and from
 * doubles at construction and in the event. Channel visibility is one numbered check box per entry
 * of the given array. The panels keep no state beyond their child controls, so the event arguments
 * are their only output.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace BraneRix.VideoPlayer
{
    // The video pane's popups (VideoControl's ribbon items): each edits the active renderer through its event.

    /// <summary>
    /// Zoom of the active video (1 = no zoom, up to 4).
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class ZoomControl : UserControl
    {
        public class ZoomEventArgs : EventArgs
        {
            public ZoomEventArgs(double zoom) { Zoom = zoom; }
            public double Zoom { get; }
        }

        public event EventHandler<ZoomEventArgs> ZoomUpdate;

        /// <summary>
        /// The track bar works in tenths: 10..40 stands for zoom 1.0..4.0, and the event divides by
        /// 10, so a value of 25 reports zoom 2.5.
        /// </summary>
        public TrackBar Trackbar { get; } = new TrackBar { Minimum = 10, Maximum = 40, TickFrequency = 5, Orientation = Orientation.Vertical, Dock = DockStyle.Fill };

        public ZoomControl(double zoom)
        {
            Size = new Size(45, 120);
            BorderStyle = BorderStyle.FixedSingle;
            // The starting zoom is rounded to tenths and clamped into range before it is set,
            // because TrackBar.Value rejects values outside Minimum..Maximum. For example, 0.5
            // starts at 10 (zoom 1.0) and 1.26 starts at 13.
            Trackbar.Value = Math.Max(Trackbar.Minimum, Math.Min(Trackbar.Maximum, (int)Math.Round(zoom * 10)));
            // The handler is attached after the initial value is set, so building the control
            // raises no ZoomUpdate.
            Trackbar.ValueChanged += (s, e) => ZoomUpdate?.Invoke(this, new ZoomEventArgs(Trackbar.Value / 10.0));
            Controls.Add(Trackbar);
        }
    }

    /// <summary>
    /// Mirror (left-right) and flip (upside down) of the active video.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class MirrorControl : UserControl
    {
        public class MirrorEventArgs : EventArgs
        {
            public MirrorEventArgs(bool mirror, bool flip) { Mirror = mirror; Flip = flip; }
            public bool Mirror { get; }
            public bool Flip { get; }
        }

        public event EventHandler<MirrorEventArgs> MirrorUpdate;

        public MirrorControl(bool mirror, bool flip)
        {
            Size = new Size(120, 56);
            BorderStyle = BorderStyle.FixedSingle;
            var mirrorBox = new CheckBox { Text = Strings.VideoMirror, Checked = mirror, Location = new Point(4, 4), AutoSize = true };
            var flipBox = new CheckBox { Text = "Flip", Checked = flip, Location = new Point(4, 28), AutoSize = true };
            // One handler serves both boxes and sends both states, so a change to either reports
            // the full pair. Initial Checked values are set before subscribing, so construction
            // raises nothing.
            EventHandler changed = (s, e) => MirrorUpdate?.Invoke(this, new MirrorEventArgs(mirrorBox.Checked, flipBox.Checked));
            mirrorBox.CheckedChanged += changed;
            flipBox.CheckedChanged += changed;
            Controls.Add(mirrorBox);
            Controls.Add(flipBox);
        }
    }

    /// <summary>
    /// Which video channels are shown, one check box per renderer in renderer order.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class ChannelSelectionControl : UserControl
    {
        public class ChannelSelectionEventArgs : EventArgs
        {
            public ChannelSelectionEventArgs(bool[] selections) { ChannelSelections = selections; }
            public bool[] ChannelSelections { get; }
        }

        public event EventHandler<ChannelSelectionEventArgs> ChannelSelectionUpdate;

        public ChannelSelectionControl(bool[] channelSelections)
        {
            var boxes = new CheckBox[channelSelections.Length];
            // The height grows by 24 per channel with room for at least one row, so an empty array
            // gives a 32-pixel control with no boxes.
            Size = new Size(120, 8 + 24 * Math.Max(1, boxes.Length));
            BorderStyle = BorderStyle.FixedSingle;
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i] = new CheckBox { Text = (i + 1).ToString(), Checked = channelSelections[i], Location = new Point(4, 4 + 24 * i), AutoSize = true };
                // Each change sends a new array holding every box's state in box order, not only
                // the changed one. The lambda reads the boxes array, which is completely filled
                // before any user click can raise the event.
                boxes[i].CheckedChanged += (s, e) => ChannelSelectionUpdate?.Invoke(this, new ChannelSelectionEventArgs(Array.ConvertAll(boxes, b => b.Checked)));
                Controls.Add(boxes[i]);
            }
        }
    }

    /// <summary>
    /// Volume (0..1, as the renderers take it) and mute of the active video.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class AudioControl : UserControl
    {
        public class AudioEventArgs : EventArgs
        {
            public AudioEventArgs(double volume, bool mute) { Volume = volume; Mute = mute; }
            public double Volume { get; }
            public bool Mute { get; }
        }

        public event EventHandler<AudioEventArgs> AudioUpdate;

        public AudioControl(double volume, bool mute)
        {
            Size = new Size(60, 150);
            BorderStyle = BorderStyle.FixedSingle;
            var trackbar = new TrackBar { Minimum = 0, Maximum = 100, Orientation = Orientation.Vertical, Location = new Point(8, 4), Height = 110 };
            // Volume 0..1 maps to 0..100 on the track bar, rounded and clamped: 0.456 starts at
            // 46, and the event then reports 0.46, and a volume of 1.5 starts at 100.
            trackbar.Value = Math.Max(0, Math.Min(100, (int)Math.Round(volume * 100)));
            var muteBox = new CheckBox { Text = "Mute", Checked = mute, Location = new Point(4, 122), AutoSize = true };
            // Like the mirror panel, moving the bar or toggling mute sends both the volume and the
            // mute state together.
            EventHandler changed = (s, e) => AudioUpdate?.Invoke(this, new AudioEventArgs(trackbar.Value / 100.0, muteBox.Checked));
            trackbar.ValueChanged += changed;
            muteBox.CheckedChanged += changed;
            Controls.Add(trackbar);
            Controls.Add(muteBox);
        }
    }
}
