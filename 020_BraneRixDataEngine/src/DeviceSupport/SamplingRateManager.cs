/*
 * Holds one SamplingRateChannel per channel number and one DeviceClockCalculator per clock-source
 * device ID, and drives them. Channels are registered with AddChannel. UpdateAll stamps each
 * eligible channel with DeviceClock.Now. UpdateSamplingRate or UpdateSamplingRateForAllSessions
 * then looks up each channel's calculator by its device ID, or by a substitute ID for two devices,
 * and asks the channel to recompute. Calculators are created, fed sync samples, queried and reset
 * by device ID, and a device without one is updated without clock correction.
 */
using log4net;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class SamplingRateManager
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(SamplingRateManager));

        private readonly Dictionary<int, SamplingRateChannel> _allChannels = new Dictionary<int, SamplingRateChannel>();
        private readonly Dictionary<int, string> _channelToDeviceMapping = new Dictionary<int, string>();

        /// <summary>
        /// Keyed by clock-source device ID; a missing key means that device's channels get a null
        /// calculator.
        /// </summary>
        private readonly Dictionary<string, DeviceClockCalculator> _clockCalculators = new Dictionary<string, DeviceClockCalculator>();

        /// <summary>
        /// Copied into each channel when it is added, so a later change affects only channels added
        /// afterwards. It is a percentage: 0.05 means 0.05 percent.
        /// </summary>
        public double MaximumSamplingRateCorrectionPercentage { get; set; }

        public SamplingRateManager()
        {
            MaximumSamplingRateCorrectionPercentage = 0.05;
        }

        /// <summary>
        /// Dictionary.Add throws when the channel number is already registered, so each number can
        /// be added only once.
        /// </summary>
        public void AddChannel(int channelNumber, IWritableSignal signal, TimeSpan knownOffset, bool correctStartTime=false)
        {            
            var samplingRateChannel = new SamplingRateChannel(channelNumber, signal, MaximumSamplingRateCorrectionPercentage, knownOffset)
            {
                CorrectStartTime = correctStartTime
            };
            _allChannels.Add(channelNumber, samplingRateChannel);           
            _channelToDeviceMapping.Add(channelNumber, signal.Info.DeviceID);
        }

        /// <summary>
        /// Timestamps for unregistered channel numbers are ignored.
        /// </summary>
        public void AddTimestamp(DateTime timeStamp, int channelNumber)
        {
            if (_allChannels.ContainsKey(channelNumber))
            {
                _allChannels[channelNumber].AddTimestamp(timeStamp);
            }
        }

        public void UpdateAll()
        {
            try
            {
			    // ToArray takes a snapshot so dictionary changes during the loop do not break the
			    // enumeration. The try encloses the whole loop, so an exception from one channel
			    // skips the remaining channels on this call.
			    foreach (var channel in _allChannels.Values.ToArray())
                {
                    // Channels whose device ID is in this list get no timestamps from this method.
                    switch (channel.Signal.Info.DeviceID)
                    {
                        case "TelmeTec.A1OnlineDevice":
                            continue;
                        case "TelmeTec.A1SOnlineDevice":
                            continue;
                        case "TelmeTec.Elratro3150Oximeter":
                            continue;
                        case "TelmeTec.Elratro3150BLEOximeter":
                            continue;
                        case "TelmeTec.ResMedTxLink":
                            continue;
                        case "TelmeTec.ResMedTxLink2":
                            continue;
                        case "TelmeTec.LorvitorC1ADC":
                            continue;
                        case "TelmeTec.ResMedS10":
                            continue;
                        case "TelmeTec.ResMedSerialAdapter":
                            continue;
                    }

                    channel.AddTimestamp(DeviceClock.Now);
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Error updating channel", ex);
            }
        }

        public void UpdateSamplingRate()
        {
            // True when every channel that has samples has passed its first-fit step; All on an
            // empty sequence is true. Example: channel A is ready and B has samples but is not. On
            // this pass A's fit runs without being applied, while B's pass sets it ready if it has
            // enough filtered points. The next call then applies both.
            var correctCorrectsStartTime = _allChannels.Values.Where(a => a.HasSamples).All(a => a.ReadyToUpdate);
          
            foreach (var channel in _allChannels.Values.ToArray())
            {
                DeviceClockCalculator clockCalculator = null;
                if (channel != null)
                {
                    if (channel.Signal?.Info?.DeviceID != null)
                    {
                        var deviceId = channel.Signal.Info.DeviceID;
                        // These two device IDs are looked up under another device's ID instead of
                        // their own; UpdateSamplingRateForAllSessions uses the same mapping.
                        if (channel.Signal.Info.DeviceID == "TelmeTec.Elratro3150Oximeter")
                        {
                            deviceId = "TelmeTec.A1OnlineDevice";
                        }
                        if (channel.Signal.Info.DeviceID == "TelmeTec.Elratro3150BLEOximeter")
                        {
                            deviceId = "TelmeTec.A1SOnlineDevice";
                        }
                        _clockCalculators.TryGetValue(deviceId, out clockCalculator);
                    }
                }
                channel?.UpdateSamplingRate(clockCalculator, correctCorrectsStartTime);
            }
        }

        public void UpdateSamplingRateForAllSessions()
        {
            foreach (var channel in _allChannels.Values.ToArray())
            {
                if (channel != null)
                {
                    DeviceClockCalculator clockCalculator = null;
                    if (channel.Signal?.Info?.DeviceID != null)
                    {
                        var deviceId = channel.Signal.Info.DeviceID;
                        if (channel.Signal.Info.DeviceID == "TelmeTec.Elratro3150Oximeter")
                        {
                            deviceId = "TelmeTec.A1OnlineDevice";
                        }
                        if (channel.Signal.Info.DeviceID == "TelmeTec.Elratro3150BLEOximeter")
                        {
                            deviceId = "TelmeTec.A1SOnlineDevice";
                        }
                        _clockCalculators.TryGetValue(deviceId, out clockCalculator);
                    }
                    channel.UpdateSamplingRateForAllSessions(clockCalculator);
                }
            }
        }

        public SamplingRateChannel GetChannel(int channelNumber)
        {
            if (_allChannels.ContainsKey(channelNumber))
            {
                return _allChannels[channelNumber];
            }
            else
                return null;
        }

        /// <summary>
        /// The sample reaches a calculator only when one was created for clockSourceDeviceId;
        /// otherwise it is ignored.
        /// </summary>
        public void AddClockSyncSample(int channelId, DateTime pcTime, DateTime timestamp, string clockSourceDeviceId, bool correctClockOffset= false)
        {
            if (_clockCalculators.ContainsKey(clockSourceDeviceId))
            {
                 _clockCalculators[clockSourceDeviceId].AddClockSample(pcTime, timestamp, false);
            }
        }

        public bool HasClockCalculator(string clockSourceDeviceId)
        {
            return _clockCalculators.ContainsKey(clockSourceDeviceId);
        }

        public void CreateClockCalculator(DeviceInformation deviceInfo, string clockSourceDeviceId)
        {
            _logger.DebugFormat("Creating clock calculator for device :{0}", clockSourceDeviceId);
            // The indexer replaces any existing calculator for this ID, so its collected state is
            // no longer used.
            _clockCalculators[clockSourceDeviceId] = new DeviceClockCalculator(clockSourceDeviceId);
        }

        /// <summary>
        /// Returns the calculator's transformed time minus deviceTime, or zero when the ID is null
        /// or has no calculator.
        /// </summary>
        public TimeSpan GetClockOffset(string clockSourceDeviceId, DateTime deviceTime)
        {            
            if (clockSourceDeviceId != null && _clockCalculators.ContainsKey(clockSourceDeviceId))
            {
                return _clockCalculators[clockSourceDeviceId].TransformDeviceTimeToPcTime(deviceTime)- deviceTime;
            }
            return TimeSpan.Zero;
        }

        /// <summary>
        /// Does nothing when no calculator exists for the ID.
        /// </summary>
        public void ResetClockCalculatorOffset(string clockSourceDeviceId, DateTime resetTime)
        {
            if (_clockCalculators.ContainsKey(clockSourceDeviceId))
            {
                _clockCalculators[clockSourceDeviceId].ResetOffset(resetTime);
            }
        }
    }
}
