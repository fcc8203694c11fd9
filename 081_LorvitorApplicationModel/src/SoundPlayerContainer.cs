/*
 * Holds the current sound player and a mute flag. The flag starts true, so sound stays muted until
 * a caller sets Muted to false.
 */
namespace Lorvitor.ApplicationModel
{
	public class SoundPlayerContainer
	{
        private ISoundPlayer _soundPlayer;
        public ISoundPlayer SoundPlayer
        {
            get { return _soundPlayer; }
            set
            {
                if (_soundPlayer != null && _soundPlayer == value)
                {
                    return;
                }

                _soundPlayer = value;
            }
        }

        public bool Muted { get; set; } = true;
	}
}
