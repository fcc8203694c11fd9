/*
 * Runs an impedance check on the device. A background task pulls samples from the packet
 * processor's ongoing-data queue and collects scaled per-channel values into windows of half the
 * sampling rate. At each full window it computes one value per channel, raises
 * ImpedanceMeasurementComplete, and writes per-channel threshold flags back to the device as LED
 * bytes. Meanwhile a 500 ms timer thread keeps asking the device to enter impedance mode until the
 * polling task reports its first sample. Start must be called before any data is collected; Stop
 * leaves impedance mode, cancels polling and clears the LEDs and criteria.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using log4net;

using Lorvitor.ComponentModel;
using QuadeZo.ObtaVo.Models;
using static QuadeZo.ObtaVo.Models.Requests.ImpedanceRequests;
using QuadeZo.ObtaVo.Models.Utilities;

using BraneRix.DataEngine.DeviceSupport;

using Timer = System.Timers.Timer;

namespace QuadeZo.ObtaVo
{
    public class LifeLinesNeuroR40ImpedanceProcessor : IImpedanceModel
    {
        #region Fields
        private static readonly ILog Log = LogManager.GetLogger(typeof(LifeLinesNeuroR40ImpedanceProcessor));
        /// <summary>
        /// Threshold compared with each computed channel value; it is also sent to the device
        /// divided by 1000, so the default 10000 goes out as 10.
        /// </summary>
        private int _impedanceCriteria = 10000;
        private int _actualNumChannels;
        private int _arrayIndex;
        private readonly int _arraySize;
        private readonly double _calculationFactor;
        private List<LifelinesR40ImpedanceChannel> _dataArray;
        private readonly Action<Byte[]> _sendToDevice;
        private readonly PacketProcessor _packetProcessor;
        /// <summary>
        /// Stop replaces this after cancelling it, so each Start hands its polling task a token
        /// that an earlier Stop has not already cancelled.
        /// </summary>
        private CancellationTokenSource _cancelSource = new CancellationTokenSource();
        private bool _requestStarted;
        private Timer _impedanceCheckTimer;
        private EventHandler<List<ImpedanceValue>> _impedanceMeasurementComplete;
        #endregion

        public LifeLinesNeuroR40ImpedanceProcessor(IList<Channel> channels, int samplingRate, double scalingFactor, Action<Byte[]> sendToDevice, PacketProcessor packetProcessor)
        {
            _packetProcessor = packetProcessor;
            _calculationFactor = scalingFactor;
            // Window length in samples: a sampling rate of 256 gives 128, which is half a second
            // of data at that rate; integer division drops the remainder for odd rates.
            _arraySize = samplingRate / 2;
            _arrayIndex = 0;
            _sendToDevice = sendToDevice;
            
            // Created but not started here; Start disposes it and builds a fresh timer before
            // starting.
            _impedanceCheckTimer = new Timer { Interval = 500 };
            _impedanceCheckTimer.Elapsed += OnMsTimerFired;
            OnChannelLabelsAvailable(channels);
        }

        public int ImpedanceCriteria
        {
            get => _impedanceCriteria;
            set
            {
                _impedanceCriteria = value;
                // Setting the criteria writes it to the device at once, blocking the caller for
                // the 50 ms send pause.
                SendImpedanceCriteriaCommand(false);
            }
        }

        public event EventHandler<List<ImpedanceValue>> ImpedanceMeasurementComplete
        {
            add => _impedanceMeasurementComplete += value;
            remove => _impedanceMeasurementComplete -= value;
        }

        public void Start()
        {
            _requestStarted = false;
            _impedanceCheckTimer?.Dispose();
            _impedanceCheckTimer = new Timer { Interval = 500 };
            _impedanceCheckTimer.Elapsed += OnMsTimerFired;
            _impedanceCheckTimer.Start();
            var token = _cancelSource.Token;
            // The polling loop runs on a thread-pool thread and is the only caller of
            // OnNewDataSampleAvailable, so the window buffers and index are touched from that
            // thread alone.
            Task.Run(() => PollDataForImpedance(token), token);
        }

        public void Stop()
        {
            var modeCommand = new ImpedanceModeCommand(PacketPolarityOptionEnum.PolarityPositive, false);
            SendAndSleep(modeCommand.PacketBytes, 50);
            _cancelSource.Cancel();
            _cancelSource = new CancellationTokenSource();
            _impedanceCheckTimer?.Stop();
            // The timer is disposed here; a later Start creates a new one.
            _impedanceCheckTimer?.Dispose();
            
            // Forty false flags pack into five zero bytes, turning every channel LED off. The LED
            // send also re-sends the current criteria, so the disabling call must come after it to
            // leave the device at criteria 0.
            SendImpedanceLedsCommand(new bool[40]);
            SendImpedanceCriteriaCommand(true);
        }

        private void OnMsTimerFired(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Written by the polling task and read here on a timer thread without synchronisation;
            // Start resets it, and it then only goes from false to true.
            if (!_requestStarted)
            {
                // Until a sample has arrived, each 500 ms tick resends the request to enter
                // impedance mode.
                var modeCommand = new ImpedanceModeCommand(PacketPolarityOptionEnum.PolarityPositive, true);
                SendAndSleep(modeCommand.PacketBytes, 50);
                return;
            }

            Log.Debug("Impedance data collection completed.");
            // The first tick after data starts ends the retries; no timer runs again until the
            // next Start.
            _impedanceCheckTimer.Stop();
            _impedanceCheckTimer.Dispose();
        }

        private void OnChannelLabelsAvailable(IList<Channel> channels)
        {
            // Only R40Channel entries are kept, in their original order. That order must match the
            // order of values in each incoming sample, because both are indexed by the same i.
            var r40Channels = channels.Where(c => c is R40Channel).Select(c => (R40Channel)c).ToArray();
            _actualNumChannels = r40Channels.Length;
            _dataArray = new List<LifelinesR40ImpedanceChannel>();
            foreach (var channel in r40Channels)
            {
                if (channel == null)
                {
                    Log.Debug("Channel in array is null");
                    continue;
                }
                var channelNumber = channel.ChannelNumber;
                _dataArray.Add(new LifelinesR40ImpedanceChannel(channelNumber, channel.Label, _arraySize, channel.SamplesPerDataRecord));
            }
        }

        private void OnNewDataSampleAvailable(int[] sample)
        {
            // A window is evaluated when the next sample arrives after it is full, so the
            // triggering sample becomes index 0 of the next window.
            if (_arrayIndex >= _arraySize)
            {
                var impedanceValues = new bool[40];
                for (var i = 0; i < _actualNumChannels; i++)
                {
                    var channel = _dataArray[i];
                    // Worked example: an amplitude of 0.00072 gives 0.00072 / 0.000000048 = 15000,
                    // minus 5000 = 10000. That meets the default criteria of 10000 and sets the
                    // channel's flag.
                    channel.Value = (channel.Amplitude / 0.000000048 - 5000);
                    // Flags are placed by ChannelNumber, not by list position, so channel numbers
                    // must lie in 0..39.
                    impedanceValues[channel.ChannelNumber] = channel.Value >= _impedanceCriteria;
                }

                // Handlers receive a new list, but the channel objects in it are the same ones the
                // next window refills.
                _impedanceMeasurementComplete?.Invoke(this, new List<ImpedanceValue>(_dataArray));
                SendImpedanceLedsCommand(impedanceValues);
                _arrayIndex = 0;
            }

            for (var i = 0; i < _actualNumChannels; i++)
            {
                // Each raw integer is multiplied by the scaling factor given to the constructor;
                // the sample must hold at least _actualNumChannels values.
                var values = sample[i] * _calculationFactor;
                _dataArray[i].Data[_arrayIndex] = values;
            }
            _arrayIndex++;
        }

        private void PollDataForImpedance(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                if (cancellationToken.IsCancellationRequested)
                    break;

                try
                {
                    // Blocks waiting for data; on cancellation the OperationCanceledException
                    // handler below ends the loop.
                    var lifelinesRawSignals = _packetProcessor.OngoingsData.Take(cancellationToken);
                    if (lifelinesRawSignals is null)
                    {
                        continue;
                    }

                    // Marks that data is flowing, so the next timer tick stops resending the mode
                    // request.
                    _requestStarted = true;
                    OnNewDataSampleAvailable(lifelinesRawSignals.Data);
                }
                catch (OperationCanceledException)
                {
                    Log.Debug("Polling task cancelled.");
                    break;
                }
                catch (Exception e)
                {
                    Log.Error("Unexpected error polling for impedance data", e);
                    // Any other error also ends polling, and nothing restarts it until Start is
                    // called again.
                    break;
                }
            }
        }

        private void SendImpedanceLedsCommand(bool[] flags)
        {
            // Only whole bytes are packed; a length that is not a multiple of 8 sends nothing.
            if(flags.Length % 8 != 0)
            {
                Log.Debug("Impedance flags not expected length.");
                return;
            }

            // Forty flags fill exactly these five bytes, eight consecutive flags per byte.
            byte[] flagInBytes = new byte[5];
            int byteCounter = 0;

            for (int i = 0; i < flags.Length; i += 8)
            {
                bool[] onebyte = flags.Skip(i).Take(8).ToArray();
                flagInBytes[byteCounter] = Extensions.ConvertBitsToByte(onebyte);
                byteCounter++;
            }

            var request = new ImpCheckSetChannelLedsWriteRequest(PacketPolarityOptionEnum.PolarityPositive, flagInBytes);
            SendAndSleep(request.PacketBytes, 50);
            // Each LED update is followed by the current criteria, so every evaluated window
            // re-sends it.
            SendImpedanceCriteriaCommand(false);
        }

        private void SendImpedanceCriteriaCommand(bool disable)
        {
            // Integer division to thousands: 10500 sends 10, and any criteria below 1000 sends 0,
            // the same value used for disabling.
            int impedanceValue = disable ? 0 : _impedanceCriteria / 1000;
            var request = new ImpCheckSetCriteriaLedsWriteRequest(PacketPolarityOptionEnum.PolarityPositive, impedanceValue);
            SendAndSleep(request.PacketBytes, 50);
        }

        private void SendAndSleep(byte[] bytes, int sleepMs)
        {
            // Every device write is followed by a blocking pause on the calling thread, which
            // spaces consecutive commands 50 ms apart.
            _sendToDevice(bytes);
            Thread.Sleep(sleepMs);
        }
    }
}
