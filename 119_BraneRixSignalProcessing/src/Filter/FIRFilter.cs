/*
 * Runs streaming FIR filtering through a SignalProcessingIpp filter spec. Construction copies the
 * taps, makes a zeroed delay line of the same length and initializes the spec from the taps.
 * Process passes input through the spec in blocks of at most 1000 samples, replacing the delay
 * line after each block so state carries over between calls. Flush and Reset drive zeros through
 * the filter, and Dispose or the finalizer releases the spec.
 */
using Lorvitor;
using System;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Filter
{
    public class FIRFilter : IFilter, IDisposable
    {
        private SignalProcessingIpp.IppsFIRSpec_64f m_filterSpec;
        private DoubleVector m_delay;
        private DoubleVector m_convCoeffs;

        public FIRFilter(DoubleVector taps)
        {
            Init(taps);
        }

        public FIRFilter(IFilterSpecs filterSpecs)
        {
            Init((DoubleVector)filterSpecs.Numerator);
        }

        private void Init(DoubleVector taps)
        {
            // Fewer than two taps throws before any state is created.
            if (taps.Length < 2)
            {
                throw new System.ArgumentException(Lorvitor.xyz.cg(Localization.gs.gv));
            }

            // Keeps a clone, so later changes to the caller's taps do not reach this filter.
            Initialize((DoubleVector)taps.Clone());
            m_delay = new DoubleVector(taps.Length, 0.0);
            // On a new object the spec is still null, so this returns at once.
            Clean();
            m_filterSpec = SignalProcessingIpp.FIRFilter.Init(Taps);
        }

        ~FIRFilter()
        {
            Clean();
        }

        private void Clean()
        {
            if (m_filterSpec == null)
            {
                return;
            }
            m_filterSpec.Dispose();
            m_filterSpec = null;
        }

        public DoubleVector Process(DoubleVector data)
        {
            int from;
            // Empty input returns an empty vector and leaves the delay line unchanged.
            if (data.Length == 0)
                return new double[0];
            if (data.Length <= 1000)
            {
                var resMid_m_delay = SignalProcessingIpp.FIRFilter.Filter(data, m_filterSpec, m_delay);
                var res = (DoubleVector)resMid_m_delay.Item1;
                var m_delay1 = (DoubleVector)resMid_m_delay.Item2;
                m_delay = m_delay1;
                return (DoubleVector)res;
            }
            else
            {
                var result = new DoubleVector(data);
                // Longer input runs in chunks starting every 1000 samples; 2500 samples give 3
                // chunks starting at 0, 1000 and 2000. Each chunk's output is copied into result
                // at that chunk's start.
                var progress = (int)Math.Ceiling(data.Length / 1000.0);
                for (int proc = 0; proc < progress; ++proc)
                {
                    from = proc * 1000;
                    var filterSpanRes = SignalProcessingIpp.FIRFilter.Filter(data.SubVector(from, Math.Min(from + 1000, data.Length)), m_filterSpec, m_delay);
                    var res = filterSpanRes.Item1;
                    var delaymDelay2 = filterSpanRes.Item2;
                    m_delay = (DoubleVector)delaymDelay2;

                    res.CopyTo(result.Vector, from);
                }

                return result;
            }
        }

        public DoubleVector Flush()
        {
            // Feeds Taps.Length zeros through the filter to drain the remaining output, then
            // clears the state through Reset.
            var resPairxxx = SignalProcessingIpp.FIRFilter.Filter(new DoubleVector(Taps.Length, 0.0), m_filterSpec, m_delay);
            var res = (DoubleVector)resPairxxx.Item1;
            Reset();
            return res;
        }

        public void Reset()
        {
            // Processes as many zeros as the delay line holds and discards the output, which
            // leaves zeros in the delay state.
            var data = new DoubleVector(m_delay.Length);
            Process(data);
        }

        public int Size
        {
            get
            {
                return Taps.Length;
            }
        }

        public DoubleVector Numerator
        {
            get
            {
                return Taps;
            }
        }

        public DoubleVector Denominator
        {
            get
            {
                throw new System.NotImplementedException(Lorvitor.xyz.cg(Localization.gs.gw));
            }
        }

        public DoubleVector Taps
        {
            get
            {
                return m_convCoeffs;
            }
        }

        private void Initialize(DoubleVector taps)
        {
            m_convCoeffs = taps;
        }


        public DoubleVector DelayLine
        {
            get
            {
                // Both the getter and the setter clone, and the setter requires the current
                // length.
                return (DoubleVector)m_delay.Clone();
            }
            set
            {
                if (value.Length != m_delay.Length)
                {
                    throw new System.ArgumentException(Lorvitor.xyz.cg(Localization.gs.gx));
                }
                m_delay = (DoubleVector)value.Clone();
            }
        }

        public int Delay
        {
            get
            {
                // Half the tap count, rounded down, so 101 taps give 50.
                return Taps.Length/2;
            }
        }

        public void Dispose()
        {
            // Clean nulls the spec after disposing it, so a second Dispose or the later finalizer
            // does nothing more.
            Clean();
        }

        /// <summary>
        /// Fills a new vector with the value and assigns it through DelayLine, which clones it.
        /// </summary>
        public void SetDelayLineConstant(double value)
        {
            var delay = new DoubleVector(m_delay.Length);
            for (int idx = 0; idx < m_delay.Length; idx++)
                delay[idx] = value;
            DelayLine = delay;
        }
    }
}
