/*
 * Buffers raw 16-bit sample packets per signal id, splits each signal's stream into sessions
 * wherever timestamps jump, and writes those sessions as binary chunks. The datamap creates a
 * signal lazily on the first packet for an id whose header entry exists, and forwards later
 * packets for that id to it. Each signal appends bytes to its current session and keeps a sample
 * count and duration per session. After collection, Export writes every session of every signal,
 * and UpdateHeader can replace a header sampling rate with the rate measured from those counts and
 * durations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa.Legacy;

namespace Lorvitor.PriraRa.Intermediate
{
    internal class LorvitorIntermediateDatamap
    {
        private readonly Dictionary<int, LorvitorIntermediateSignal> _activeSignals = new Dictionary<int, LorvitorIntermediateSignal>();
        private readonly List<SignalType> _internalSignalsList;
        private readonly LorvitorHeader _header;

        public LorvitorIntermediateDatamap(LorvitorHeader header)
        {
            _header = header;
            _internalSignalsList = new List<SignalType>();
            _internalSignalsList.Add(SignalTypes.AbdomenBeltAC);
            _internalSignalsList.Add(SignalTypes.ThoraxBeltAC);
            _internalSignalsList.Add(SignalTypes.Gravity_X);
            _internalSignalsList.Add(SignalTypes.Gravity_Y);
            _internalSignalsList.Add(SignalTypes.Gravity_Z);
            _internalSignalsList.Add(SignalTypes.SnoreEnvelope);
        }

        public void AddSamples(int id, UInt32 timestamp, byte[] data)
        {

            LorvitorIntermediateSignal signal = null;
            if (_activeSignals.ContainsKey(id))
            {
                signal = _activeSignals[id];
            }
            else
            {
                // When the header yields null for this id, no signal is created and the packet is
                // discarded.
                LorvitorSignalInfo signalInfo = _header.Signals[id];
                if (signalInfo != null)
                {
                    // Signals above 100 Hz may have surplus samples trimmed. The interval is in
                    // milliseconds, so 250 Hz gives 1000/250 = 4 ms.
                    bool isAsyncSignal = (signalInfo.SamplingRate > 100) ? true : false;

                    signal = new LorvitorIntermediateSignal(id, 1000.0 / signalInfo.SamplingRate, isAsyncSignal);
                    _activeSignals.Add(id, signal);
                }
            }

            if (signal != null)
            {
                signal.AddSamples(data, timestamp);
            }
        }

        internal void Export(BinaryWriter writer)
        {
            if (_activeSignals.Count > 0 && writer != null)
            {
                foreach (LorvitorIntermediateSignal signal in _activeSignals.Values)
                {
                    if (signal != null)
                    {
                        signal.Export(writer);
                    }
                }
            }
        }
        
        internal void UpdateHeader(LorvitorHeader header)
        {
            foreach (var channel in _activeSignals)
            {
                // Only signals with more than 10000 counted samples are re-estimated, so short
                // recordings keep the rate from the header.
                if (channel.Value.TotalCount > 10000)
                {
                    var signalInfo = header.Signals[channel.Key];

                    if (UpdateSamplingRate(signalInfo))
                    {
                        signalInfo.SamplingRate = channel.Value.EstimatedSamplingRate;
                    }
                }
            }
        }

        private bool UpdateSamplingRate(LorvitorSignalInfo lorvitorSignalInfo)
        {
           // The six signal types registered in the constructor keep their header rate; every
           // other type takes the measured estimate.
           if (_internalSignalsList.Contains(SignalType.Parse(lorvitorSignalInfo.SignalType)))
           {
             return false;
           }
           else
	        {
		        return true;
	        }
        }
    }

    internal class LorvitorIntermediateSession
    {
        private int _id;
        private UInt32 _timeStamp;
        private List<byte> _samples = new List<byte>();
        
        public LorvitorIntermediateSession(int id, UInt32 timestamp)
        {
            _id = id;
            _timeStamp = timestamp;
        }

        public int ID { get { return _id; } }
        public UInt32 TimeStamp { get { return _timeStamp; } }

        /// <summary>
        /// Null or empty packets are ignored, and the return value is false in every case.
        /// </summary>
        public bool AddSamples(byte[] data)
        {
            if (data != null && data.Length > 0)
            {
                _samples.AddRange(data);
            }
            return false;
        }

        internal void Export(BinaryWriter writer)
        {
            if (_samples.Count > 0)
            {
                // write session chunk
                writer.Write((short)0x0100);
                // After the tag come the signal id, the session's opening timestamp, the byte
                // count and then the raw bytes; a session without bytes writes nothing.
                writer.Write((int)_id);
                writer.Write((UInt32)_timeStamp);
                writer.Write((int)_samples.Count);
                writer.Write(_samples.ToArray());
            }
        }
    }

    internal class LorvitorIntermediateSignal
    {
        private readonly List<LorvitorIntermediateSession> _sessions = new List<LorvitorIntermediateSession>();
        private readonly double _samplingInterval;
        private readonly List<int> _counts;
        private readonly List<double> _durations;
        private readonly bool _canDropSamples;

        private LorvitorIntermediateSession _activeSession;
        private double _lastTimeStamp;
        private double _startTimeStamp;
        private int _activeIndex;

        public LorvitorIntermediateSignal(int id, double samplingInterval, bool canDropSamples)
        {
            Id = id;
            _samplingInterval = samplingInterval;
            _durations = new List<double>();
            _counts = new List<int>();
            _activeIndex = 0;
            _canDropSamples = canDropSamples;
        }

        public int Id { get; private set; }

        /// <summary>
        /// Converts samples per millisecond to Hz, e.g. 25000 samples over 100000 ms gives 250.
        /// Only positive per-session entries are summed, and a zero total duration makes the double
        /// division yield infinity or NaN.
        /// </summary>
        public double EstimatedSamplingRate { get { return 1000.0 * GetTotalCount() / GetTotalDuration(); } }

        private int GetTotalCount()
        {
            int count = 0;
            foreach (int c in _counts)
            {
                if (c > 0)
                {
                    count += c;
                }
            }
            return count;
        }

        private double GetTotalDuration()
        {
            double duration = 0;
            foreach (double d in _durations)
            {
                if (d > 0)
                {
                    duration += d;
                }
            }
            return duration;
        }

        public int TotalCount { get { return GetTotalCount(); } }

        public bool AddSamples(byte[] data, UInt32 timestamp)
        {
            // Each sample is two bytes, so the packet's first sample is back-dated from its
            // timestamp by count × interval; e.g. 20 bytes at 4 ms stamped 1000 start at 960. A
            // new session starts when that start lies more than five intervals past the expected
            // next-sample time.
            if (_activeSession == null || IntervalTooGreat(timestamp - (data.Length / 2 * _samplingInterval)))
            {
                CreateNewSession(timestamp);
                // Both times are set to the computed packet start, while the session itself keeps
                // the raw packet timestamp.
                _lastTimeStamp = timestamp - ((data.Length / 2) * _samplingInterval);
                _startTimeStamp = timestamp - ((data.Length / 2) * _samplingInterval);
                _durations.Add(0);
                _counts.Add(0);
                _activeIndex = _durations.Count - 1;
            }

            if (_activeSession != null)
            {
                if (_canDropSamples == true)
                {
                    _counts[_activeIndex] += data.Length / 2;
                    _durations[_activeIndex] = timestamp - _startTimeStamp;

                    // Compares samples received with those expected from elapsed time. E.g. with
                    // start 960, a second packet at 1040 with 11 samples gives 21 counted against
                    // round(80/4) = 20 expected, so the packet's final two bytes are dropped and
                    // the count is corrected to 20. At most one sample is removed per packet.
                    if (_counts[_activeIndex] - (int)Math.Round(_durations[_activeIndex] / _samplingInterval) > 0)
                    {
                        byte[] tmpData = new byte[data.Length - 2];
                        for (int i = 0; i < tmpData.Length; i++)
                        {
                            tmpData[i] = data[i];
                        }

                        _activeSession.AddSamples(tmpData);
                        _counts[_activeIndex] -= 1;
                    }
                    else
                    {
                        _activeSession.AddSamples(data);
                    }
                }
                else
                {
                    _activeSession.AddSamples(data);
                    _counts[_activeIndex] += data.Length / 2;
                    _durations[_activeIndex] = timestamp - _startTimeStamp;
                }
                // Advances by the nominal duration of the whole packet, including any dropped
                // sample, rather than by the packet's timestamp.
                _lastTimeStamp += (data.Length / 2 * _samplingInterval);
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool IntervalTooGreat(double timestamp)
        {
            // The gap test is in milliseconds: with a 4 ms interval, a packet starting more than
            // 20 ms after the expected time opens a new session.
            return (timestamp - _lastTimeStamp) > (5 * _samplingInterval);
        }

        private void CreateNewSession(UInt32 timeStamp)
        {
            _activeSession = new LorvitorIntermediateSession(Id, timeStamp);
            _sessions.Add(_activeSession);
        }

        internal void Export(BinaryWriter writer)
        {
            if (_sessions.Count > 0)
            {
                foreach (LorvitorIntermediateSession session in _sessions)
                {
                    session.Export(writer);
                }
            }
        }
    }
}
