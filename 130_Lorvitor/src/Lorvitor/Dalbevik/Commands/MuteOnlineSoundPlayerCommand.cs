/*
 * Shows a mute/unmute toolbar button for an online device's audio and toggles the mute flag held
 * in SoundPlayerContainer. Workspace load, close and device-status events, plus the audio signal's
 * SessionCreated, all lead to UpdateUI. UpdateUI hides the button unless a loaded recording is
 * online and enables it only when the audio signal has sessions. A loaded workspace watches
 * SignalAdded to find the audio signal, and closing drops both the signal and that subscription.
 * Execute flips the flag at once and passes the player call through a debouncer.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class MuteOnlineSoundPlayerCommand : Command
    {
        private readonly IWorkspace _workspace;
        private readonly SoundPlayerContainer _container;
        private readonly ToolStripButton _button;
        private ISignal _audioSignal;
        /// <summary>
        /// Delay in milliseconds handed to the debouncer for each Mute/Unmute call on the player.
        /// </summary>
        private const int MuteUnmuteDebounceDelayInMilliseconds = 300;
        private readonly DebounceDispatcher _muteUnmuteDebounceDispatcher = new DebounceDispatcher();

        public MuteOnlineSoundPlayerCommand(IWorkspace workspace, SoundPlayerContainer container, ToolStripButton button)
        {
            _workspace = workspace;
            _workspace.LoadingFinished += OnWorkspaceLoadingFinished;
            _workspace.Closing += OnWorkspaceClosing;
            _workspace.DeviceStatusChanged += OnWorkspaceDeviceStatusChanged;
            _container = container;
            _button = button;
            _button.Click += OnButtonClick;
            UpdateUI(_workspace);
        }

        private void OnWorkspaceDeviceStatusChanged(object sender, System.EventArgs e)
        {
            UpdateUI(_workspace);
        }

        private void OnWorkspaceClosing(object sender, WorkspaceArgs e)
        {
            // Unhooked before clearing, so the closed recording's signal no longer triggers
            // UpdateUI.
            if (_audioSignal != null)
            {
                _audioSignal.SessionCreated -= OnAudioSessionCreated;
                _audioSignal = null;
            }

            if (_workspace?.Recording == null)
            {
                return;
            }

            _workspace.Recording.Signals.SignalAdded -= OnSignalAdded;
            Visible = false;
        }

        private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            UpdateUI(_workspace);
            if (_workspace?.Recording == null)
            {
                return;
            }

            // Subscribed on each load and removed in OnWorkspaceClosing, so loads and closes must
            // pair up or SignalAdded gains extra handlers.
            _workspace.Recording.Signals.SignalAdded += OnSignalAdded;
        }

        private void OnSignalAdded(object sender, SignalEventArgs e)
        {
            // Only the first audio signal is tracked. Later audio signals are ignored until this
            // field is cleared when the workspace closes.
            if (_audioSignal != null)
            {
                return;
            }

            if (!e.Signal.Info.Type.Equals(SignalTypes.Audio))
            {
                return;
            }

            _audioSignal = e.Signal;
            // A signal added before it has sessions enables the button once its first session is
            // created.
            _audioSignal.SessionCreated += OnAudioSessionCreated;
            UpdateUI(_workspace);
        }

        private void OnAudioSessionCreated(object sender, SessionEventArgs e)
        {
            UpdateUI(_workspace);
        }

        private async void OnButtonClick(object sender, System.EventArgs e)
        {
            await Invoke();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // The checks run in order: a workspace that isn't loaded or has no recording hides the
            // button, then a device that isn't online hides it. Only an online recording reaches
            // the session check.
            if (!workspace.IsLoaded || workspace.Recording == null)
            {
                Visible = false;
                return;
            }

            if (workspace.DeviceStatus != DeviceStatus.Online)
            {
                Visible = false;
                return;
            }

            // The button is enabled only if the audio signal exists and has at least one session;
            // for example, an audio signal with zero sessions leaves the button visible but
            // disabled.
            var audioSignal = workspace.Recording?.Signals?[SignalTypes.Audio];
            var hasAudioSessions = audioSignal != null && audioSignal.Sessions.Count > 0;

            // The visibility, enabled state, image and tooltip are set on the UI thread because
            // device and session events may arrive on other threads.
            var appService = (IAppService) Manager.Workspace.GetService(typeof(IAppService));
            appService.MainForm.InvokeIfRequired(() =>
            {
                Visible = true;
                Enabled = hasAudioSessions;
                _button.Image = _container.Muted ? Images.sound_mute : Images.sound_on;
                _button.ToolTipText = _container.Muted ? Strings.UnmuteAudio : Strings.MuteAudio;
            });
        }

        public override void Close()
        {
            _workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
            _workspace.Closing -= OnWorkspaceClosing;
            _workspace.DeviceStatusChanged -= OnWorkspaceDeviceStatusChanged;
            _button.Click -= OnButtonClick;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            // The flag flips even when the player isn't an OnlineSoundPlayer; in that case nothing
            // reaches a player and UpdateUI is not called here.
            _container.Muted = !_container.Muted;
            var soundPlayer = _container.SoundPlayer;
            if (soundPlayer is not BraneRix.UI.Core.OnlineSoundPlayer onlineSoundPlayer)
            {
#pragma warning disable VSTHRD103 // Call async methods when in an async method
                return Task.CompletedTask;
#pragma warning restore VSTHRD103 // Call async methods when in an async method
            }

            // The callback reads _container.Muted when it runs rather than when it is queued, so
            // any callback sends the flag's state at that moment. After two clicks within the
            // delay, the flag is back to its starting value.
            _muteUnmuteDebounceDispatcher.Debounce(MuteUnmuteDebounceDelayInMilliseconds, _ =>
            {
                if (_container.Muted)
                {
                    onlineSoundPlayer.Mute();
                    return;
                }

                onlineSoundPlayer.Unmute();
            });

            // Refreshes the image and tooltip right away, without waiting for the debounced player
            // call.
            UpdateUI(_workspace);
#pragma warning disable VSTHRD103 // Call async methods when in an async method
            return Task.CompletedTask;
#pragma warning restore VSTHRD103 // Call async methods when in an async method
        }

        public override bool Enabled
        {
            get => _button.Enabled;
            set => _button.Enabled = value;
        }

        public override bool Visible
        {
            get => _button.Visible;
            set => _button.Visible = value;
        }

        public override string Text
        {
            get { return _button.Text; }
            set { _button.Text = value; }
        }

        public override bool Checked
        {
            get => _button.Checked;
            set => _button.Checked = value;
        }

    }
}
