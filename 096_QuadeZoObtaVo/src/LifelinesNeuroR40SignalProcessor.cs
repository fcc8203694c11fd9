/*
 * Turns each incoming integer packet into scaled samples on the recording writer's sessions. A
 * packet holds one value per mapped signal channel followed by a counter element. Each call
 * compares that counter with the previous accepted packet. A gap of two or more, or a badly
 * wrapped counter, forces every mapped channel into a new session. A gap of exactly one is filled
 * by repeating the previous packet's values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using log4net;

namespace QuadeZo.ObtaVo
{
    public class LifelinesNeuroR40SignalProcessor
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(LifelinesNeuroR40SignalProcessor));

        private readonly IRecordingWriter _recordingWriter;
        /// <summary>
        /// Keys are signal channel indexes within a packet and values are the session ids given to
        /// the writer; its Count fixes the packet length.
        /// </summary>
        private readonly Dictionary<int, int> _channelMapping;
        private readonly int _signalChannelCount;
        private readonly int _totalChannels;
        private readonly double _scaleFactor;

        /// <summary>
        /// Counts only rejected packets and feeds the log message.
        /// </summary>
        private int _counter;
        private int _lastCounter;
        /// <summary>
        /// The previous accepted packet, reused when exactly one packet is missing.
        /// </summary>
        private int[] _lastEndianChecked;
        /// <summary>
        /// Stays false until a packet has been accepted, so the very first packet skips the
        /// sequence check, while _lastCounter is still 0.
        /// </summary>
        private bool _firstSignalPacket;

        /// <summary>
        /// A single-element buffer shared by every WriteChannelData call in this class.
        /// </summary>
        private readonly double[] _samples = new double[1];

        public LifelinesNeuroR40SignalProcessor(IRecordingWriter recordingWriter, Dictionary<int, int> channelMapping, double scaleFactor)
        {
            _recordingWriter = recordingWriter;
            _channelMapping = channelMapping;
            _signalChannelCount = _channelMapping.Count;
            // The extra element is the trailing counter.
            _totalChannels = _channelMapping.Count + 1;
            _scaleFactor = scaleFactor;
        }

        /// <summary>
        /// Receives a dataset and writes the isolated counter value, the event channel values, and the signal 
        /// channel values to the session.
        /// </summary>
        public void Process(int[] data, DateTime timestamp)
        {
            if (data.Length != _totalChannels)
            {
                _counter++;
                _log.Debug(string.Format("Ignored packet {0} due to incorrect length", _counter));
                return;
            }

            // The counter is the last element halved with truncation toward zero. A negative
            // result is wrapped by adding 2^23, so -2 gives -1 and then 8388607.
            int currentCounter = data.Last() / 2;
            if (currentCounter < 0)
            {
                currentCounter = currentCounter + (1024 * 1024 * 8);
            }

            // ensure frames are all in sequence; we can't have any missing
            int expectedCounter = _lastCounter + 1;
            bool breakTimestamps = false;
            if (currentCounter != expectedCounter)
            {
                if (_firstSignalPacket)
                {
                    int offset = currentCounter - expectedCounter;
                    if (offset > 1)
                    {
                        breakTimestamps = true;
                        _log.Error(string.Format("Missing packet with first counter {0} and current counter {1}", expectedCounter, currentCounter, offset));
                    }
                    // One packet is missing: the previous values are written once more to each
                    // mapped session, with no timestamp and no forced new session.
                    if (offset == 1)
                    {
                        for (int i = 0; i < _signalChannelCount; i++)
                        {
                            _samples[0] = _lastEndianChecked[i] * _scaleFactor;
                            int session;
                            if (_channelMapping.TryGetValue(i, out session))
                            {
                                _recordingWriter.WriteChannelData(session, _samples);
                            }
                        }
                        _log.Error(string.Format("Missing packet expecting counter {0}, but received current counter {1}. Setting up-sampled samples to these missing points", expectedCounter, currentCounter));
                    }

                    // Wrap case. After 8388607 the expected value is 8388608, so a current value
                    // of 0 passes without a break; any other wrap point breaks timestamps.
                    if (offset < 0)
                    {
                        _log.Debug(string.Format("It appears the counter has reset to zero. Current counter is {0} and lastCounter is {1}", currentCounter, _lastCounter));
                        if (expectedCounter != 1024 * 1024 * 8)
                        {
                            _log.Debug(string.Format("Counter did not reset correctly. It is {0} but it should be {1}", expectedCounter, 1024 * 1024 * 8));
                            breakTimestamps = true;
                        }
                    }

                    if (offset == 0)
                    {
                        _log.Error("I wonder if we fail to break this case when we should. This should never happen anyway.");
                    }
                }
            }

            // Updated on gaps too, so the next check measures from this packet.
            _lastCounter = currentCounter;

            // write samples for each the signal channels
            for (int i = 0; i < _signalChannelCount; i++)
            {
                _samples[0] = data[i] * _scaleFactor;
                int session;
                if (_channelMapping.TryGetValue(i, out session))
                {
                    // A break starts a new session at this packet's timestamp, and so does the
                    // writer's own request.
                    if (breakTimestamps || _recordingWriter.NeedsNewSession(session))
                    {
                        _recordingWriter.CreateNewSession(session, timestamp, false);
                    }

                    _recordingWriter.WriteChannelData(session, _samples);
                    _recordingWriter.AddTimestamp(timestamp, session);
                }
            }

            // Keeps a reference to the caller's array rather than a copy.
            _lastEndianChecked = data;
            _firstSignalPacket = true;
        }
    }
}
