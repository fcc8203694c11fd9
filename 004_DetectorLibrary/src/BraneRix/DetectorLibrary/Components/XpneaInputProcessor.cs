/*
 * Turns samples into a stream of XpneaInput markers. Process forwards samples to a BreathLocator,
 * and each range it finds arrives in OnLocatorSamplesInRangeFound, where it is trimmed and
 * screened against a history of peak sizes kept per sign. A range with a positive peak is held in
 * _tempRange until the next range with a non-positive peak, and the two go out together when they
 * are close enough. NotifyListeners raises MarkerFound and first fills any gap since the previous
 * output with a zero-valued input. Finalize flushes the held range and raises Finalized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaInputProcessor : ISamplesProcessor, IXpneaInputProcessor
    {
        private BreathLocator _breathLocator;
        /// <summary>
        /// The last input sent to MarkerFound, used to detect gaps; Initialize clears it.
        /// </summary>
        private XpneaInput _previousOutput;

        /// <summary>
        /// A range with a positive peak, held until a following non-positive one arrives.
        /// </summary>
        private SamplesInRange _tempRange;

        private readonly int _maxTempRangeCount;
        private readonly int _minTempRangeCount;

        private ReferenceHistory historyPositive;
        private ReferenceHistory historyNegative;

        public XpneaInputProcessor(double samplingRate)
        {
            _breathLocator = new BreathLocator(BreathLocator.ValidationRule.ExcludeTooShort, samplingRate, 0.0, 6.0, 1.0);

            int size = 500;
            int hysteresis = 11;
            int framing = 7;
            historyPositive = new ReferenceHistory(size, hysteresis, framing);
            historyNegative = new ReferenceHistory(size, hysteresis, framing);

            TurnOn(_breathLocator);

            // At 10 Hz these are 6 and 36 samples: round(0.5*10)+1 and round(3.5*10)+1.
            _minTempRangeCount = GetRangeCount(0.5, samplingRate);
            _maxTempRangeCount = GetRangeCount(3.5, samplingRate);
        }

        public event EventHandler Finalized;

        private static int GetRangeCount(double seconds, double samplingRate)
        {
            int count = (int)Math.Round(seconds * samplingRate) + 1;
            return count;
        }



        private void TurnOn(BreathLocator locator)
        {
            locator.SamplesInRangeFound += new EventHandler<SamplesInRangeEventArgs>(OnLocatorSamplesInRangeFound);
        }

        private void OnLocatorSamplesInRangeFound(object sender, SamplesInRangeEventArgs e)
        {
            SamplesInRange range = e.Value;
            range.Trim(0.2);
            // A zero peak goes to the positive history, and the absolute peak is recorded before
            // any screening, so rejected ranges still shape the ratios.
            var hist = range.PeakValue >= 0.0 ? historyPositive : historyNegative;
            hist.Add(Math.Abs(range.PeakValue));
            // A range longer than the maximum count is discarded when its history ratio is at most
            // 0.6; otherwise it is trimmed again with 0.65 and kept.
            if(range.Count > _maxTempRangeCount)
            {
                if (hist.Ratio <= 0.6)
                {
                    return;
                }
                range.Trim(0.65);
            }
            // A range shorter than the minimum count is discarded when its history ratio is 0.5 or
            // below.
            if(range.Count < _minTempRangeCount)
            {
                if (hist.Ratio <= 0.5)
                {
                    return;
                }
            }

            if (range.PeakValue <= 0.0)
            {
                if (_tempRange != null && _tempRange.PeakValue >= 0.0)
                {
                    // This is the gap in samples from the held positive range to this one. Above
                    // _maxTempRangeCount the two go out as separate inputs; otherwise they go out
                    // as one two-part input.
                    int dist = range.FirstIndex - _tempRange.LastIndex;
                    if (dist > _maxTempRangeCount)
                    {
                        NotifyListeners(new[] { _tempRange });
                        NotifyListeners(new[] { range });
                    }
                    else
                    {
                        // Paired parts keep their signed peaks, unlike the single-range paths,
                        // which store the absolute value; XpneaInput.StartOfLastExhalationIndex
                        // reads that sign.
                        var e2 = new[] { _tempRange, range };
                        NotifyListeners(e2);
                    }
                }
                else
                {
                    // With no held positive range to pair with, this range goes out alone.
                    NotifyListeners(new DataIndexRange<double>(Math.Abs(range.PeakValue), range.FirstIndex, range.LastIndex));
                }
                _tempRange = null;
            }
            else
            {
                // A new positive range replaces the held one, which is sent alone first; a null
                // held range is skipped.
                NotifyListeners( _tempRange );
                _tempRange = range;
            }
        }

        private void NotifyListeners( SamplesInRange	e )
        {
            if (e != null)
            {
            var	d	=	new DataIndexRange<double>( Math.Abs(e.PeakValue), e.FirstIndex, e.LastIndex );
            NotifyListeners(d);
              }
        }

        private void NotifyListeners(DataIndexRange<double> e)
        {
            NotifyListeners(new XpneaInput(e));
        }

        private void NotifyListeners(SamplesInRange[] e)
        {
            var list = new List<DataIndexRange<double>>();
            foreach(var range in e)
            {
                var d = new DataIndexRange<double>(range.PeakValue, range.FirstIndex, range.LastIndex);
                list.Add(d);
            }
            var input = new XpneaInput(list.ToArray());
            NotifyListeners(input);
        }

        private void NotifyListeners(XpneaInput input)
        {
            if (MarkerFound != null)
            {
                // If the previous output ended at 40 and this input starts at 45, an input with
                // value 0 covering 41 to 44 is sent first. With no subscribers, nothing is sent
                // and _previousOutput stays as it was.
                if (_previousOutput != null && input.FirstIndex > _previousOutput.LastIndex + 1)
                {
                    var range = new DataIndexRange<double>(0, _previousOutput.LastIndex + 1, input.FirstIndex - 1);
                    MarkerFound(this, new XpneaInputEventArgs(range));
                }
                MarkerFound(this, new XpneaInputEventArgs(input));
                _previousOutput = input;
            }
        }

        public event EventHandler<XpneaInputEventArgs> MarkerFound;

        #region ISamplesProcessor Members

        public void Finalize(int stopIndex)
        {
            // The locator is finalized first because it may still report ranges, and those must
            // pass through pairing before the held range is flushed.
            _breathLocator.Finalize(stopIndex);
            NotifyListeners(_tempRange);
            _tempRange = null;
            if (Finalized != null)
            {
                Finalized(this, new EventArgs());
            }
        }

        public void Initialize(int startIndex)
        {
            _breathLocator.Initialize(startIndex);
            _previousOutput = null;
        }

        public void Process(double[] samples)
        {
            _breathLocator.Process(samples);
        }

        #endregion
    }
}
