/*
 * Every public Set method goes through SetState, which replaces the label text and turns the Start
 * button on or off. Start is enabled in the standby, technician and recorder-connected states, and
 * disabled while the recorder is connecting or recording. Stop stays enabled in every state. A
 * click only raises StartRecording or StopRecording, and what follows is left to the subscribers.
 */
using System;
using System.Windows.Forms;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Devices
{
    // The standby dialog of an attended recording, written from OnlineRecordingConnector: it shows the
    // connector's state (standby, technician in/left the room, recorder connecting/connected, recording) and hands the
    // user's Start/Stop back as events; canCancel turns Stop into Cancel (the connector then cancels the recording).
    internal class StandbyModeDialog : Form
    {
        private readonly Label _state = new Label { Dock = DockStyle.Top, Height = 60, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private readonly Button _start = new Button { Text = Strings.StartRecording, Width = 140 };
        private readonly Button _stop = new Button { Width = 140 };

        public event EventHandler StartRecording;
        public event EventHandler StopRecording;

        public StandbyModeDialog(bool canCancel)
        {
            Text = "Standby";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 110);
            // Only the caption depends on canCancel; either way a click raises the same
            // StopRecording event.
            _stop.Text = canCancel ? Strings.Cancel : Strings.StopRecording;
            _start.SetBounds(15, 70, 140, 28);
            _stop.SetBounds(165, 70, 140, 28);
            _start.Click += (s, e) => StartRecording?.Invoke(this, EventArgs.Empty);
            _stop.Click += (s, e) => StopRecording?.Invoke(this, EventArgs.Empty);
            Controls.Add(_start);
            Controls.Add(_stop);
            // The label docks to the top at 60 pixels high, which leaves room for the buttons
            // placed at y 70; they end at 70 + 28 = 98, inside the 110-pixel client area.
            Controls.Add(_state);
            // Because the dialog starts in the standby state, Start is enabled as soon as it is
            // shown.
            SetStandbyState();
        }

        public void SetStandbyState() => SetState("Standby: the recording is paused.", true);
        public void SetTechnicianInRoomState() => SetState("Technician in the room.", true);
        public void SetTechnicianLeftRoomState() => SetState("Technician left the room.", true);
        /// <summary>
        /// The caller supplies the text, and Start stays disabled until a later call to
        /// SetRecorderConnected or another enabling state.
        /// </summary>
        public void SetRecorderConnnecting(string text) => SetState(text, false);
        public void SetRecorderConnected() => SetState("Recorder connected.", true);
        public void SetRecordingState() => SetState("Recording.", false);
        public void RecordingStarted() => SetRecordingState();

        private void SetState(string text, bool canStart)
        {
            _state.Text = text;
            _start.Enabled = canStart;
        }
    }
}
