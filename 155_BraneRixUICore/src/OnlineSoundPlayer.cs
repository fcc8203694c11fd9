using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// The sound player while a device is online: plays the recording's audio like <see cref="SoundPlayer"/>, and can
    /// be muted and unmuted (MuteOnlineSoundPlayerCommand).
    /// While muted, requested play times are only remembered; unmuting plays from the last one. Mute and Unmute may
    /// come from another thread: they run on the owner's thread, where the player's timer lives.
    /// </summary>
    public class OnlineSoundPlayer : ISoundPlayer
    {
        private readonly Control _owner;
        private readonly SoundPlayer _player;
        private bool _muted;
        private DateTime? _lastTime;

        public OnlineSoundPlayer(Control owner, ISignals signals, bool muted)
        {
            _owner = owner;
            _player = new SoundPlayer(signals);
            _muted = muted;
        }

        public void Mute()
        {
            _owner.InvokeIfRequired(() =>
            {
                _muted = true;
                _player.Stop();
            });
        }

        public void Unmute()
        {
            _owner.InvokeIfRequired(() =>
            {
                _muted = false;
                if (_lastTime.HasValue)
                    _player.PlayFromTime(_lastTime.Value);
            });
        }

        public void PlayFromTime(DateTime time)
        {
            _lastTime = time;
            if (!_muted)
                _player.PlayFromTime(time);
        }

        public void Dispose() => _player.Dispose();

        public void Stop() => _player.Stop();

        public void Pause() => _player.Pause();

        public DateTime? CurrentTime => _player.CurrentTime;

        public bool IsValidTime(DateTime timeStamp) => _player.IsValidTime(timeStamp);
    }
}
