/*
 * Runs sampled data through FIR and IIR filters backed by native IPP filter states. Each class
 * validates its coefficients and initial delay line, keeps its own copies and creates a native
 * state. Process then carries that state from call to call, so consecutive blocks filter as one
 * stream. Flush feeds zeros to drain what the state still holds and then calls Reset, which
 * returns the state to the stored delay line. The DelayLine setter and SetDelayLineConstant
 * replace that stored delay line. Both classes release the native state in a finalizer, and
 * FIRFilter also releases it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.SignalProcessing.IPP;
using IOFIR = BraneRix.SignalProcessing.IPP.FIRFilter;
using IOIIR = BraneRix.SignalProcessing.IPP.IIRFilter;
using System.Diagnostics;

namespace BraneRix.SignalProcessing.Filter
{
    public class FIRFilter :
        IFilter, IDisposable
    {
        /// <summary>
        /// Inputs longer than this are passed to IPP in chunks of this many samples.
        /// </summary>
        private const int SampleBatchSize = 1000;

        private IOFIR.IppsFIRState_64f _filterState = null;
        private DoubleVector _taps = null;
        private DoubleVector _delayLine = null;

        public FIRFilter(DoubleVector taps)
        {
            DoubleVector delayLine = new DoubleVector(taps.Length, 0.0);
            Initialize(taps, delayLine);
        }

        public FIRFilter(DoubleVector taps, DoubleVector delayLine)
        {
            Initialize(taps, delayLine);
        }

        /// <summary>
        /// Takes the taps from the specs' Numerator and pairs them with an all-zero delay line of
        /// the same length.
        /// </summary>
        public FIRFilter(BraneRix.SignalProcessing.Filter.Designer.IFilterSpecs filterSpecs)
        {
            DoubleVector delayLine = new DoubleVector(filterSpecs.Numerator.Length, 0.0);
            Initialize(filterSpecs.Numerator, delayLine);
        }

        public FIRFilter(BraneRix.SignalProcessing.Filter.Designer.IFilterSpecs filterSpecs, DoubleVector delayLine)
        {
            Initialize(filterSpecs.Numerator, delayLine);
        }

        private void Initialize(DoubleVector taps, DoubleVector delayLine)
        {
            _taps = (DoubleVector)taps.Clone();
            // _delayLine holds the state that Reset, and therefore Flush, returns to.
            _delayLine = (DoubleVector)delayLine.Clone();

            // Requires at least two taps, and a delay line with exactly as many entries as there
            // are taps.
            if (taps.Length < 2)
                throw new ArgumentException("Number of taps should be greater or equal than 2.");
            if (taps.Length != delayLine.Length)
                throw new ArgumentException("The delay line should have same numbe of elements as the number of taps in the filter");

            ClearFilterState();
            _filterState = IOFIR.Init(_taps, _delayLine);
        }

        ~FIRFilter()
        {
            ClearFilterState();
        }

        /// <summary>
        /// Sets the field to null after freeing, so Dispose and the finalizer can both run without
        /// freeing the same state twice.
        /// </summary>
        private void ClearFilterState()
        {
            if (_filterState != null)
            {
                IOFIR.Free(_filterState);
                _filterState = null;
            }
        }

        public DoubleVector Process(DoubleVector data)
        {
            if (data.Length == 0)
                return new double[0];

            // Short inputs go through in one call. For example, 2500 samples make 3 batches
            // starting at offsets 0, 1000 and 2000, each written into outputData at its own
            // offset. The shared state carries from one batch into the next.
            if (data.Length <= SampleBatchSize)
                return IOFIR.Filter(data, _filterState);

            // Preallocates an output of the input's length, which the batches then overwrite.
            DoubleVector outputData = new DoubleVector(data);
            int batches = (int)Math.Ceiling((double)data.Length / (double)SampleBatchSize);
            for (int i = 0; i < batches; i++)
            {
                int srcOffset = i * SampleBatchSize;
                int end = Math.Min(srcOffset + SampleBatchSize, data.Length);

                double[] output = IOFIR.Filter(data.SubVector(srcOffset, end), _filterState);
                output.CopyTo(outputData.Vector, srcOffset);
            }

            return outputData;
        }

        /// <summary>
        /// Pushes taps.Length zeros through to bring out the samples still held in the state. The
        /// reset afterwards means the next Process starts from the stored delay line, not from
        /// these zeros.
        /// </summary>
        public DoubleVector Flush()
        {
            DoubleVector zeroes = new DoubleVector(_taps.Length, 0.0);
            DoubleVector flushData = IOFIR.Filter(zeroes, _filterState);
            Reset();

            return flushData;
        }

        /// <summary>
        /// Restores the stored delay line. That is the construction value unless DelayLine or
        /// SetDelayLineConstant replaced it.
        /// </summary>
        public void Reset()
        {
            IOFIR.SetDelayLine(_delayLine, _filterState);
        }

        public int Size
        {
            get
            {
                return _taps.Length;
            }
        }

        public DoubleVector Numerator
        {
            get
            {
                return _taps;
            }
        }

        public DoubleVector Denumerator
        {
            get
            {
                throw new NotImplementedException("The FIR filter has no denumerator.");
            }
        }

        public DoubleVector Taps
        {
            get { return _taps; }
        }

        /// <summary>
        /// Getting reads the live delay line from the IPP state. Setting requires the same length
        /// and also makes the new value the one Reset restores.
        /// </summary>
        public DoubleVector DelayLine
        {
            get
            {
                double [] delayLne = new double[_delayLine.Length];
                IOFIR.GetDelayLine(ref delayLne, _filterState);
                return delayLne;
            }
            set
            {
                if (value.Length != _delayLine.Length)
                    throw new ArgumentException("The new delay line does not match the filter size");
                _delayLine = (DoubleVector)value.Clone();
                IOFIR.SetDelayLine(_delayLine, _filterState);
            }
        }

        /// <summary>
        /// Half the tap count, rounded down, so 101 taps give 50.
        /// </summary>
        public int Delay
        {
            get { return _taps.Length / 2; }
        }

        public void Dispose()
        {
            ClearFilterState();
        }

        /// <summary>
        /// Overwrites both the stored delay line and the live one in the IPP state.
        /// </summary>
        public void SetDelayLineConstant(double value)
        {
            if (_delayLine == null)
                return;

            for (int i = 0; i < _delayLine.Length; i++)
                _delayLine[i] = value;

            IOFIR.SetDelayLine(_delayLine, _filterState);
        }
    }

    public class IIRFilter :
        IFilter
    {
        private DoubleVector _numerator;
        private DoubleVector _denumerator;
        private DoubleVector _delayLine;
        private IOIIR.IppsIIRState_64f _filterState;

        public IIRFilter(DoubleVector numerator, DoubleVector denumerator, DoubleVector delayLine)
        {
            Initlaize(numerator, denumerator, delayLine);
        }

        public IIRFilter(DoubleVector numerator, DoubleVector denumerator)
        {
            // The default delay line is all zeros and one entry shorter than the numerator.
            DoubleVector delayLine = new DoubleVector(numerator.Length - 1, 0.0);
            Initlaize(numerator, denumerator, delayLine);
        }

        private void Initlaize(DoubleVector numerator, DoubleVector denumerator, DoubleVector delayLine)
        {
            // Numerator and denominator must both have length n, and the delay line must have n −
            // 1 entries.
            if ((numerator.Length + denumerator.Length) % 2 != 0)
                throw new ArgumentException("Number of taps should be a even number.");
            if (numerator.Length != denumerator.Length)
                throw new ArgumentException("The numerator and denumerator sizes do not match");
            if (numerator.Length != (delayLine.Length + 1))
                throw new ArgumentException("The delay line is not of the correct length, the length is denumerator length - 1");

            _numerator = (DoubleVector)numerator.Clone();
            _denumerator = (DoubleVector)denumerator.Clone();
            _delayLine = (DoubleVector)delayLine.Clone();

            _filterState = IOIIR.Init(CreateTaps(numerator, denumerator), delayLine);
        }

        ~IIRFilter()
        {
            IOIIR.Free(_filterState);
        }

        /// <summary>
        /// Lays out the numerator followed by the denominator. For example, [b0, b1, b2] and [a0,
        /// a1, a2] give [b0, b1, b2, a0, a1, a2].
        /// </summary>
        private DoubleVector CreateTaps(DoubleVector numerator, DoubleVector denumerator)
        {
            DoubleVector taps = new DoubleVector(2 * numerator.Length);
            for (int i = 0; i < numerator.Length; i++)
            {
                taps[i] = numerator[i];
                taps[i + numerator.Length] = denumerator[i];
            }
            return taps;
        }

        /// <summary>
        /// Passes the whole block to IPP in one call, without the batching FIRFilter uses.
        /// </summary>
        public DoubleVector Process(DoubleVector data)
        {
            return IOIIR.Filter(data, _filterState);
        }

        public DoubleVector Flush()
        {
            // Feeds one zero per delay-line entry, then resets.
            DoubleVector zeroes = new DoubleVector(_numerator.Length - 1, 0.0);
            DoubleVector flushData = IOIIR.Filter(zeroes, _filterState);
            Reset();

            return flushData;
        }

        /// <summary>
        /// Unlike FIRFilter, frees the native state and rebuilds it from the stored coefficients
        /// and delay line, rather than only setting the delay line.
        /// </summary>
        public void Reset()
        {
            IOIIR.Free(_filterState);
            _filterState = IOIIR.Init(CreateTaps(_numerator, _denumerator), _delayLine);
        }

        /// <summary>
        /// Filter order, which is one less than the number of coefficients on each side.
        /// </summary>
        public int Size
        {
            get { return _numerator.Length - 1; }
        }

        public DoubleVector Numerator
        {
            get { return _numerator; }
        }

        public DoubleVector Denumerator
        {
            get { return _denumerator; }
        }

        public DoubleVector Taps
        {
            get
            {
                return CreateTaps(_numerator, _denumerator);
            }
        }

        public DoubleVector DelayLine
        {
            get
            {
                double [] delayLine = new double[_numerator.Length - 1];
                IOIIR.GetDelayLine(ref delayLine, _filterState);

                return delayLine;
            }
            set
            {
                if (_delayLine.Length != value.Length)
                    throw new ArgumentException("New delay line is not of the same length as the original one.");
                _delayLine = (DoubleVector)value.Clone();
                IOIIR.SetDelayLine(_delayLine, _filterState);
            }
        }

        public void SetDelayLineConstant(double value)
        {
            for (int i = 0; i < _delayLine.Length; i++)
                _delayLine[i] = value;

            IOIIR.SetDelayLine(_delayLine, _filterState);
        }

        /// <summary>
        /// Always 0, unlike FIRFilter, which reports half its tap count.
        /// </summary>
        public int Delay
        {
            get { return 0; }
        }
    }
}
