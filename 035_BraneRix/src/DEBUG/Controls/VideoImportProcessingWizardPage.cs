/*
 * These handlers for VidGrab re-encoding events turn a video's audio track into a volume signal.
 * The started handler creates a writable float signal in the recording's directory, adds it to the
 * recording and resets the progress bar. Each raw audio buffer is reduced to one peak value per
 * batch of samples. Peaks collect in _samples and are written in groups of at least 100, and the
 * completed handler flushes whatever is left. The sample handlers rely on _signal having been
 * created by the started handler before any batch is written.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using VidGrab;

namespace BraneRix.DEBUG.Controls
{
    public partial class VideoImportProcessingWizardPage : WizardPage
    {
        VideoImportBridge _bridge;
        bool _dataIsSet;
        bool _waveFormatIsSet;
        WAVEFORMATEX _waveFormat;
        /// <summary>
        /// Total number of first-channel samples read across all buffers. It carries over between
        /// calls, so a batch boundary can fall in the middle of a buffer.
        /// </summary>
        long _sampleCount = 0;
        int _batchSize;
        /// <summary>
        /// Running peak of the current batch, kept across buffers. It is reset to 0 when a batch
        /// ends.
        /// </summary>
        short _maxValue;
        IWritableSignal _signal;
        /// <summary>
        /// Peak values that have been computed but not yet written to the signal.
        /// </summary>
        List<double> _samples = new List<double>(120);

        public VideoImportProcessingWizardPage(VideoImportBridge bridge)
        {
            InitializeComponent();

            _bridge = bridge;
        }

        public override void OnSetActive()
        {
            if (_dataIsSet) return;

            _dataIsSet = true;
        }

        private void VideoGrabber_OnReencodingCompleted(object sender, TOnSourceFileToDestFileCompletedEventArgs e)
        {
            if (_samples.Count > 0)
            {
                // Writes the final partial group of fewer than 100 peaks, which the sample handler
                // would otherwise keep buffered.
                _signal.ActiveSession.Write(_samples.ToArray());
                _samples.Clear();
            }
        }

        private void VideoGrabber_OnReencodingProgress(object sender, TOnProgressEventArgs e)
        {
            SetProgress(e.percent);
        }

        private void SetProgress(Int32 progress)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the update on the UI thread without blocking the re-encoding
                // callback, then the method returns so the bar is not touched off-thread.
                BeginInvoke(new Action<Int32>(SetProgress), progress);
                return;
            }
            _videoimportProgressBar.Value = progress;
        }

        private void VideoGrabber_OnReencodingStarted(object sender, TOnSourceFileToDestFileStartedEventArgs e)
        {
            ChannelTemplate t = new ChannelTemplate();
            // Ten values per second matches the one-peak-per-tenth-of-a-second batching in the raw
            // audio handler.
            t.SamplingRate = 10;
            t.Scale = 1.0;
            t.Offset = 0.0;
            t.Unit = string.Empty;
            t.Type = SignalType.Parse("Audio.Volume-Video.1");
            t.Label = "Video 1";
            t.Format = DataFormat.Float;
            t.IsBipolar = true;
            t.Source = "VideoImport-01";
            _signal = _bridge.Workspace.Application.DefaultWritableFileFormat.CreateSignal(_bridge.Workspace.Recording.Location.Directory, t, true, true) as IWritableSignal;

            _bridge.Workspace.Recording.Signals.Add(_signal as ISignal);

            SetProgress(0);
        }

        public override void OnKillActive()
        {
        }

        public override void OnApply()
        {
        }

        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        private void _startImportButton_Click(object sender, EventArgs e)
        {
        }

        private void VideoGrabber_OnRawAudioSample(object sender, TOnRawAudioSampleEventArgs e)
        {
            if (!_waveFormatIsSet && e.formatType == TFormatType.WMFormat_WaveFormatEx)
            {
                // The wave format is read once, from the first sample that carries a WAVEFORMATEX,
                // and is reused for all later buffers.
                _waveFormat = (WAVEFORMATEX)Marshal.PtrToStructure(e.pWaveFormatEx, typeof(WAVEFORMATEX));
                _waveFormatIsSet = true;

                // One peak per tenth of a second. For example, 44100 samples per second gives a
                // batch of 4410 samples.
                _batchSize = (int)(_waveFormat.nSamplesPerSec / 10);
            }

            if (_waveFormatIsSet && e.sampleBufferSize > 0)
            {
                TimeSpan duration = TimeSpan.FromTicks(e.sampleStopTime - e.sampleStartTime);
                // The sample count comes from the buffer's byte size; the buffer is read as
                // 16-bit values, first channel only.
                var values = GetMaxSamples(e.pSampleBuffer, (int) (e.sampleBufferSize / (2 * Math.Max(1, (int)_waveFormat.nChannels))));
                if (values.Length > 0)
                {
                    foreach (var value in values)
                    {
                        _samples.Add(value);
                    }

                    // With ten peaks per second, 100 values write about ten seconds of signal at a
                    // time.
                    if (_samples.Count >= 100)
                    {
                        _signal.ActiveSession.Write(_samples.ToArray());
                        _samples.Clear();
                    }

                }
            }
        }

        /// <summary>
        /// Walks size frames of 16-bit audio, reading only the first channel by stepping nChannels
        /// values per frame. It tracks the signed maximum, so negative swings do not raise the
        /// peak. For example, with stereo audio, a 17640-byte buffer gives size 4410. With a batch
        /// size of 4410 and a count already on a batch boundary, that yields exactly one peak.
        /// </summary>
        private unsafe Int16[] GetMaxSamples(IntPtr intPtr, Int32 size)
        {
            List<Int16> values = new List<short>();

            Int16* pSample = (Int16*)intPtr.ToPointer();
            for (Int32 sampleIndex = 0; sampleIndex < size; sampleIndex++)
            {
                if (*pSample > _maxValue)
                    _maxValue = *pSample;

                _sampleCount++;

                pSample += Math.Max(1, (int)_waveFormat.nChannels);

                if (_sampleCount%_batchSize == 0)
                {
                    values.Add(_maxValue);
                    _maxValue = 0;
                }
            }
            return values.ToArray();
        }

        private string GetVideoPath()
        {
            string output = Path.Combine(_bridge.Workspace.Recording.Location.Directory, "Video01001.wmv");

            return output;
        }
    }
}
