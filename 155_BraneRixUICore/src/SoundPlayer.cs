/*
 * Streams the audio signal through NAudio. PlayFromTime positions on a session and queues a
 * thread-pool worker, StreamAudio, which reads samples, applies gain, clamps them to 16-bit and
 * appends them to a buffered provider. A 250 ms UI timer creates the output device and moves the
 * state between Buffering, Playing and Stopped according to how much audio is buffered. The worker
 * and the timer share the playback state, the position, the buffer and the end-of-stream flag.
 */
using System;
using System.Threading;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;
using log4net;
using NAudio.Wave;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace BraneRix.UI.Core
{
    public class SoundPlayer : ISoundPlayer
    {
        #region -- private fields --

        /// <summary>
        /// When this is null, the public methods return early.
        /// </summary>
        private readonly ISignal _audioSignal;

        private BufferedWaveProvider _bufferedWaveProvider;
        private VolumeWaveProvider16 _volumeProvider;
        private WaveOut _waveOut;

        /// <summary>
        /// This is the sample index within _currentSession for the next read.
        /// </summary>
        private long _position;

        /// <summary>
        /// The worker sets this when a read returns no samples, which lets the timer start or drain
        /// playback of a short tail.
        /// </summary>
        private volatile bool _endOfStream;
        /// <summary>
        /// Each queued worker receives the incremented value and exits once it no longer matches,
        /// so a restart ends any older worker.
        /// </summary>
        private volatile int _workerGeneration;

        private ISession _currentSession;

        private StreamingPlaybackState _playbackState;
        private Timer _timer;

        private static readonly ILog _logger = LogManager.GetLogger("SoundPlayer");

        /// <summary>
        /// The CurrentTime setter shifts every requested time forward by this half second.
        /// </summary>
        private static readonly TimeSpan _timeDelta = TimeSpan.FromSeconds(0.5);

        #endregion

        #region -- Ctor --
        public SoundPlayer(ISignals signals) {
            _audioSignal = signals[SignalTypes.Audio];
            _timer = new Timer { Interval = 250 };
            _timer.Tick += Timer_Tick;
            _playbackState = StreamingPlaybackState.Stopped;
        }
        #endregion

        #region -- ISoundPlayer interface --
        
        public void Dispose() {
            if (_playbackState != StreamingPlaybackState.Stopped) StopPlayback();
            if (_timer == null) return;
            _timer.Enabled = false;
            _timer = null;
        }

        public void PlayFromTime(DateTime time) {
            if (_audioSignal == null) return;

            var playStateWasPlaying = false;
            // Playback that was active is paused, repositioned and then set back to Buffering, so
            // the timer restarts it once enough new audio is queued.
            if (_playbackState.In(StreamingPlaybackState.Playing, StreamingPlaybackState.Buffering)) {
                Pause();
                playStateWasPlaying = true;
            }

            // Clearing the buffer discards queued audio from the old position.
            _bufferedWaveProvider?.ClearBuffer();
            _endOfStream = false;
            CurrentTime = time;

            if (_playbackState == StreamingPlaybackState.Stopped) {
                _playbackState = StreamingPlaybackState.Buffering;
                // Setting the provider to null makes the worker build a new one with the new
                // session's sampling rate.
                _bufferedWaveProvider = null;
                ThreadPool.QueueUserWorkItem(StreamAudio, ++_workerGeneration);
                _timer.Enabled = true;
            } else if (_playbackState == StreamingPlaybackState.Paused) {
                _playbackState = StreamingPlaybackState.Buffering;
            }

            if (playStateWasPlaying) Resume();
        }

        public void Stop() {
            if (_audioSignal == null) return;
            StopPlayback();
        }

        public void Pause() {
            if (_audioSignal == null || _playbackState == StreamingPlaybackState.Stopped) return;
            _playbackState = StreamingPlaybackState.Paused;
            _waveOut?.Pause();
        }

        private void Resume() {
            if (_audioSignal == null) return;
            // Playback does not start here, because the timer calls StartPlayback once more than
            // 0.5 s is buffered.
            _playbackState = StreamingPlaybackState.Buffering;
        }

        public bool IsValidTime(DateTime timeStamp) {
            var session = _audioSignal?.Sessions.FromTime(timeStamp);
            return session != null;
        }

        public DateTime? CurrentTime {
            get { return _currentSession?.IndexToDate(_position); }
            private set {
                if (value == null) {
                    _currentSession = null;
                    return;
                }
                var time = value.Value + _timeDelta;
                _currentSession = _audioSignal.Sessions.FromTime(time);
                // When no session covers the time, the session becomes null and the worker reads
                // nothing.
                if (_currentSession != null) _position = _currentSession.DateToIndex(time);
            }
        }

        #endregion

        #region -- private methods --

        private void StreamAudio(object ignored) {
            do {
                // The worker waits in 250 ms steps while paused or while less than a quarter
                // second of space is free.
                if (IsBufferNearlyFull || _playbackState == StreamingPlaybackState.Paused) {
                    Thread.Sleep(250);
                } else {

                    var gain = Lorvitor.ComponentModel.Constants.Settings.AudioGain;

                    if (_currentSession is IScalableSession scalableSession) {

                        var samples = scalableSession.ReadSamplesUnscaled(_position, 1000, ReadOptions.None);
                        var count = samples.Length;
                        // A read of zero samples marks the end of the session.
                        _endOfStream = count == 0;

                        if (_bufferedWaveProvider == null) {
                            // The buffer holds 16-bit mono audio for 3 seconds. For example, 8000
                            // Hz gives 16000 bytes per second and a 48000-byte buffer.
                            _bufferedWaveProvider = new BufferedWaveProvider(new WaveFormat((int)_currentSession.SamplingRate, 16, 1))
                            {
                                BufferDuration = TimeSpan.FromSeconds(3)
                            };
                        }

                        for (int i = 0; i < count; i++) {
                            var sample = (int)samples[i];
                            // Gain is a percentage. A sample of 20000 at gain 200 becomes 40000
                            // and is clamped to 32767.
                            sample = (sample * gain) / 100;
                            if (sample > Int16.MaxValue) {
                                sample = Int16.MaxValue;
                            } else if (sample < Int16.MinValue) {
                                sample = Int16.MinValue;
                            }
                            var bytes = BitConverter.GetBytes((Int16)sample);
                            _bufferedWaveProvider.AddSamples(bytes, 0, bytes.Length);
                        }

                        _position += count;
                    }
                }
            } while (_playbackState != StreamingPlaybackState.Stopped && (int)ignored == _workerGeneration);

            _logger.Debug("Exiting");
        }

        /// <summary>
        /// For example, at 16000 bytes per second the buffer counts as nearly full when less than
        /// 4000 bytes are free.
        /// </summary>
        public bool IsBufferNearlyFull {
            get {
                return _bufferedWaveProvider != null &&
                       _bufferedWaveProvider.BufferLength - _bufferedWaveProvider.BufferedBytes
                       < _bufferedWaveProvider.WaveFormat.AverageBytesPerSecond / 4;
            }
        }

        private void Timer_Tick(object sender, EventArgs e) {
            if (_playbackState == StreamingPlaybackState.Stopped) return;

            // The first tick after the worker has made a buffer only creates the device. Playback
            // starts on a later tick.
            if (_waveOut == null && _bufferedWaveProvider != null) {

                _waveOut = new WaveOut();
                _waveOut.PlaybackStopped += OnPlaybackStopped;
                _volumeProvider = new VolumeWaveProvider16(_bufferedWaveProvider);
                _volumeProvider.Volume = 2f;
                _waveOut.Init(_volumeProvider);
            } else if (_bufferedWaveProvider != null) {
                var bufferedSeconds = _bufferedWaveProvider.BufferedDuration.TotalSeconds;
                // Under 0.1 s left while playing before the end of the session: pause the device
                // and rebuffer until more than 0.5 s has accumulated.
                if (bufferedSeconds < 0.1 && _playbackState == StreamingPlaybackState.Playing && !_endOfStream) {
                    Pause();
                    Resume();
                } else if ((bufferedSeconds > 0.5 || _endOfStream) && _playbackState == StreamingPlaybackState.Buffering) {
                    StartPlayback();
                } else if (bufferedSeconds == 0 && !_playbackState.In(StreamingPlaybackState.Paused, StreamingPlaybackState.Buffering)) {
                    _logger.Debug("Reached end of stream");
                    StopPlayback();
                }
            }
        }

        private void StartPlayback() {
            if (_waveOut == null) return;
            _waveOut.Play();
            _playbackState = StreamingPlaybackState.Playing;
        }

        /// <summary>
        /// Setting Stopped ends the worker's loop, and the buffer is kept until PlayFromTime
        /// replaces it.
        /// </summary>
        private void StopPlayback() {
            if (_playbackState == StreamingPlaybackState.Stopped) return;
            _playbackState = StreamingPlaybackState.Stopped;
            if (_waveOut != null) {
                _waveOut.Stop();
                _waveOut.Dispose();
                _waveOut = null;
            }
            _timer.Enabled = false;
        }

        /// <summary>
        /// This only logs and leaves _playbackState unchanged.
        /// </summary>
        private void OnPlaybackStopped(object sender, StoppedEventArgs e) {
            _logger.Debug("Playback Stopped");
            if (e.Exception != null) {
                _logger.ErrorFormat("Playback Error {0}", e.Exception.Message);
            }
        }

        #endregion
    }
}
