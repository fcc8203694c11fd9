using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using System;
using System.Linq;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Subtracts the heart-signal component from a source channel with an adaptive filter,
    /// re-priming the filter when reads are not contiguous so output is independent of read order.
    /// </summary>
    public class EcgAdaptiveFilterSession : MultipleInputSession
    {
        #region >>> Private Members >>>

        private readonly IAdaptiveFilter _adaptiveFilter;
        private readonly ISession _sourceSession;
        private readonly ISession _ecgSession;
        private readonly ExGType _exgType;

        // When reading data after a jump is made, and going into the past; the processing must
        // start at the first possible index to allow the filter to reach equilibrium
        private long _lastIndex = -1;

        /// <summary>
        /// This cache is created to improve the scrolling performance by caching requested data.
        /// The Scrollbar of Datapro tries to read ahead of
        /// the currently viewing data so that data can be loaded in advanced for smoother scrolling.
        /// The caching feature in combination with this would load data only the first time it is
        /// requested and will re-use the data in the progressive requests.
        /// </summary>
        private const double MAX_JUMP_IN_SECONDS = 600;
        private const double SETTLING_TIME_IN_SECONDS = 300;
        private readonly SignalCache _filterResultCache = new SignalCache(2500 * 10);

        private readonly SignalProcessing.Filter.IFilter _highPassFilterSourceSignal;
        private readonly SignalProcessing.Filter.IFilter _highPassFilterEcgSignal;

        #endregion

        public EcgAdaptiveFilterSession(IAdaptiveFilter adaptiveFilter, ISession sourceSession,
            ISession ecgSession, ExGType exgType) : base(new[] { sourceSession, ecgSession })
        {
            _adaptiveFilter = adaptiveFilter;
            _sourceSession = sourceSession;
            _ecgSession = ecgSession;
            _exgType = exgType;

            // EMG is filtered unchanged; other types are high-passed at 1.5 Hz before adaptation
            // and the removed low band is added back afterwards.
            if (exgType == ExGType.EMG)
            {
                _highPassFilterSourceSignal = null;
                _highPassFilterEcgSignal = null;
            }
            else
            {
                _highPassFilterSourceSignal = ButterworthFilterDesigner.CreateLFFilter(2, 1.5, SamplingRate);
                _highPassFilterEcgSignal = ButterworthFilterDesigner.CreateLFFilter(2, 1.5, SamplingRate);
            }
        }

        #region >>> ISignalFilterSession Members >>>

        public override bool IsOnline
        {
            get { return SourceSessions.All(ss => ss.IsOnline); }
        }

        /// <summary>
        /// Negative index returns an empty array; cached prefix samples are reused and only the
        /// remainder is filtered.
        /// </summary>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // A negative index is not allowed... reading at 0 is
            if (index < 0)
            {
                return new double[0];
            }

            int relativeIndex = 0;

            double[] cachedData = _filterResultCache.GetData(index, length);

            if (cachedData.Length != 0 && index + cachedData.Length == _lastIndex + 1)
            {
                // A positive relativeIndex means the first relativeIndex output samples come from
                // the cache and reading resumes after them.
                relativeIndex = cachedData.Length;
            }
            // If data has been read before and the jump is within reach
            else if ((_lastIndex >= 0) && (Math.Abs(index - _lastIndex) <= MAX_JUMP_IN_SECONDS * _sourceSession.SamplingRate)) // 10 minutes
            {
                /// If not continuing from the last read index; the whole filter length must be
                /// processed to ensure that the filter processess the input until the filter
                /// has reached equilibrium and before filling out at the specified index
                if (index != _lastIndex + 1)
                {
                    // A non-contiguous jump within reach primes only one filter length: starts
                    // Size-1 samples earlier so the delay line is full at the requested index.
                    relativeIndex = -_adaptiveFilter.Size + 1;
                    _adaptiveFilter.ResetDelayLine();
                    if (_highPassFilterSourceSignal != null)
                    {
                        _highPassFilterSourceSignal.Reset();
                        _highPassFilterEcgSignal.Reset();
                    }
                }
            }
            else
            {
                /// If more than a certain amount of seconds (MAX_JUMP_IN_SECONDS) away is requested,
                /// or there is no history present, data is read an extra time >>> in the past <<< and will
                /// be allowed to "settle" SETTLING_TIME_IN_SECONDS before returning the desired
                /// range. The limit on SETTLING_TIME_IN_SECONDS is to not fill delay line with the results
                /// from an unnecessary number of samples reaching total settlement.
                relativeIndex = -(int)Math.Round(SETTLING_TIME_IN_SECONDS * _sourceSession.SamplingRate) - _adaptiveFilter.Size + 1;

                // The filter history out of "reach" so no point in keeping it
                _adaptiveFilter.Reset();
                if (_highPassFilterSourceSignal != null)
                {
                    _highPassFilterSourceSignal.Reset();
                    _highPassFilterEcgSignal.Reset();
                }
            }
            var startDate = IndexToDate(index);
            var sourceIndex = _sourceSession.DateToIndex(startDate);
            var ecgSourceIndex = _ecgSession.DateToIndex(startDate);

            // Limits the lead-in so the read never starts before sample 0 of this session or the
            // ECG session.
            var bulk = -1 * Math.Min(index, ecgSourceIndex);

            if (relativeIndex < 0 && relativeIndex < bulk)
            {
                relativeIndex = (int)bulk;
            }

            /// Before reaching the requested index... the processing will start in an earlier
            /// position, in the past. Therefore the data read may not start at the index of the
            /// requested index; and we do compensate for this
            int ecgNotMainDelaySourceAddIndex = (int)Math.Round(0.05 * _sourceSession.SamplingRate);
            var source = _sourceSession.ReadSamples(sourceIndex + relativeIndex, length - relativeIndex, options);
            var ecgEstimatesourceNotMain = _ecgSession.ReadSamples(ecgSourceIndex + relativeIndex + ecgNotMainDelaySourceAddIndex, length - relativeIndex, options);

            double[] val;

            if (_exgType == ExGType.EMG)
            {
                val = _adaptiveFilter.Process(source, ecgEstimatesourceNotMain);
            }
            else
            {
                var filteredSourceSignal = _highPassFilterSourceSignal.Process(source);
                var filteredEcgSignal = _highPassFilterEcgSignal.Process(ecgEstimatesourceNotMain);

                var x = _adaptiveFilter.Process(filteredSourceSignal, filteredEcgSignal);

                // Restore the unprocessed samples
                val = new double[x.Length];
                for (int n = 0; n < val.Length; n++)
                {
                    // Adds back the low band the high-pass removed, so only the part above 1.5 Hz
                    // is altered by the adaptive filter.
                    val[n] = source[n] - filteredSourceSignal[n] + x[n];
                }
            }

            // Lead-in longer than the produced output leaves nothing to return.
            if (val.Length + relativeIndex <= 0)
            {
                return new double[0];
            }

            var y = new double[val.Length + relativeIndex];
            if (relativeIndex > 0 && cachedData.Length != 0)
            {
                Buffer.BlockCopy(cachedData, 0, y, 0, relativeIndex * sizeof(double));
                Buffer.BlockCopy(val, 0, y, relativeIndex * sizeof(double), val.Length * sizeof(double));
            }
            else
            {
                // Skips the lead-in samples; with relativeIndex zero this copies val whole.
                Buffer.BlockCopy(val, -relativeIndex * sizeof(double), y, 0, (val.Length + relativeIndex) * sizeof(double));
            }

            // Stored so the next read at index + length counts as contiguous and skips re-priming.
            _lastIndex = index + length - 1;
            _filterResultCache.InsertData(index, y);

            return y;
        }
        #endregion
    }
}
