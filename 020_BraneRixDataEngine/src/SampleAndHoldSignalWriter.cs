/*
 * Turns irregular timestamped values into a continuous stream of samples by holding each value
 * until the next one arrives. Each call to WriteSamples writes the previously held value, repeated
 * over the time up to the new timestamp, into the signal's active session, then holds the new
 * value. A gap longer than the configured interval closes the session with a short tail and starts
 * a new one. Close flushes the held value the same way.
 */
using System;

using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    internal class SampleAndHoldSignalWriter
    {
        /// <summary>
        /// The held value and its timestamp; they are only used while _lastSampleValid is true.
        /// </summary>
        private DateTime _lastTimeStamp = DateTime.MinValue;
        private object _lastSample;
        private bool _lastSampleValid = false;

        private readonly IWritableSignal _signal;
        private readonly SampleAndHoldInfo _info;

        public SampleAndHoldSignalWriter(IWritableSignal signal, SampleAndHoldInfo info)
        {
            _info = info;
            _signal = signal;
            _signal.SessionCreated += SessionCreated;
        }

        private void SessionCreated(object sender, SessionEventArgs e)
        {
            // A new session invalidates the held value, so the next write only seeds it and writes
            // nothing.
            _lastSampleValid = false;
        }

        public void WriteSamples(object sample, DateTime timeStamp)
        {
            if (!_lastSampleValid || _signal.ActiveSession == null)
            {
                if (_signal.ActiveSession == null)
                {
                    _signal.CreateSession(timeStamp);
                }

                _lastSample = sample;
                _lastTimeStamp = timeStamp;
                _lastSampleValid = true;
                return;
            }

            // A gap beyond NewSessionInterval is not filled; the held value is appended for
            // NewSessionAppendInterval instead.
            if (timeStamp - _lastTimeStamp > _info.NewSessionInterval)
            {
                _signal.ActiveSession.Write(FinalizeSamples());

                _signal.CreateSession(timeStamp);
            }
            else
            {
                // The dynamic cast picks the overload from the runtime type of the held value:
                // double gives a double buffer, short gives little-endian bytes.
                _signal.ActiveSession.Write(CalculateSampleBuffer((dynamic)_lastSample, _lastTimeStamp, timeStamp));
            }

            _lastSample = sample;
            _lastTimeStamp = timeStamp;
            _lastSampleValid = true;
        }

        public void Close()
        {
            var session = _signal.ActiveSession;
            if (session != null)
            {
                session.Write(FinalizeSamples());
            }
        }


        private double[] CalculateSampleBuffer(double lastSample, DateTime lastTimeStamp, DateTime timeStamp)
        {
            var session = _signal.ActiveSession;
            if (session == null)
            {
                return Array.Empty<double>();
            }

            // At 10 Hz, timestamps 1.0 s and 1.5 s after session start map to indices 10 and 15,
            // giving five copies of the held value.
            var startIndex = session.DateToIndex(lastTimeStamp);
            var numberOfSamples = session.DateToIndex(timeStamp) - startIndex;

            if (numberOfSamples <= 0)
            {
                return Array.Empty<double>();
            }
            
            var buffer = new double[numberOfSamples];

            for (var i = 0; i < numberOfSamples; i++)
            {
                buffer[i] = lastSample;
            }

            return buffer;
        }

        private byte[] CalculateSampleBuffer(short lastSample, DateTime lastTimeStamp, DateTime timeStamp)
        {
            var session = _signal.ActiveSession;
            if (session == null)
            {
                return Array.Empty<byte>();
            }

            var startIndex = session.DateToIndex(lastTimeStamp);
            var numberOfSamples = session.DateToIndex(timeStamp) - startIndex;

            if (numberOfSamples <= 0)
            {
                return Array.Empty<byte>();
            }

            var buffer = new short[numberOfSamples];
            for (var i = 0; i < numberOfSamples; i++)
            {
                buffer[i] = lastSample;
            }

            // Each short takes two bytes.
            var byteBuffer = new byte[2 * buffer.Length];
            for (var i = 0; i < buffer.Length; i++)
            {
                ByteUtilities.WriteLeShort(byteBuffer, i * 2, buffer[i]);   // signed shorts assumed
            }

            return byteBuffer;
        }

        private dynamic FinalizeSamples()
        {
            return CalculateSampleBuffer((dynamic)_lastSample, _lastTimeStamp, _lastTimeStamp + _info.NewSessionAppendInterval);
        }
    }
}
