using System;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    internal class MovingAverageSession : CustomDerivedSession
    {
        // members
        private IFilter _filter;
        private object _lockObject = new object();
        private long _lastStopIndex = long.MinValue;

        public MovingAverageSession(ISession sourceSession, IFilter filter)
            : base(sourceSession)
        {
            _filter = filter;
        }

        // read the filter buffer before and after reading the input session
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            lock (_lockObject)
            {
                // Input is read shifted forward by the filter delay so the output lines up in time
                // with the source.
                double[] inputSamples = SourceSession.ReadSamples(index + _filter.Delay, length, options);

                // set the initial filter mem to support out of order reads
                if (_lastStopIndex != index)
                {
                    // read the filter buffer based on the filter's delay.
                    double[] FilterSamples = SourceSession.ReadSamples(index - _filter.Delay, _filter.Size, options);

                    // If filledge has found data for this setting.
                    // Ignore the rest, because the system will still be 
                    // in "init mode", in wich case we will generate
                    // new filter data soon anyway.
                    if (FilterSamples.Length == _filter.Size)
                        _filter.DelayLine = FilterSamples;
                }
                // The filter carries state between calls, so Process and the delay line update
                // must stay under the lock.
                double[] newSamples = _filter.Process(inputSamples);
                // Recorded so the next read starting here can reuse the filter memory instead of
                // reloading it.
                _lastStopIndex = Math.Max(0, index + newSamples.Length);
                return newSamples;
            }
        }
    }
}
