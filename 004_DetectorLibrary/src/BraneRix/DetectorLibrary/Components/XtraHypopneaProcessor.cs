/*
 * Scans successive breath inputs for rises in amplitude and reports the gaps before them as
 * hypopnea events that carry their relative drop. Inputs arrive from the base processor's
 * MarkerFound. Each new input larger than the latest stored one triggers ProcessHypopnea, which
 * walks back through the InputHistory, turns qualifying drops into XpneaWithDrop events through
 * ProcessPeakToPeak, and passes the cut point to TruncateAt. Collected events are raised together
 * in XtraHypopneasFound by FlushHypopneas. That happens when the oldest stored amplitude is
 * reached, when a long gap appears, and when the base processor raises Finalized.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.DetectorLibrary.Components
{
    public class XtraHypopneaProcessor : ISamplesProcessor
    {
        private readonly double _HypopneaDrop;
        private readonly int minGap;
        private readonly TimeSpan _ShortestHypopnea;
        private readonly TimeSpan _LongestHypopnea;
        private readonly TimeSpan _SmallestGap;

        private XpneaInputProcessor _BaseProcessor;
        private InputHistory _Xpneas;
        private List<XpneaWithDrop> _XtraHypopneas;
        private PositionToTimeDelegate _Converter;

        public event EventHandler<EventArgs<XpneaWithDrop[]>> XtraHypopneasFound;
        public event EventHandler Finalized;

        public XtraHypopneaProcessor(XpneaInputProcessor baseProcessor, double hypopneaDrop,
            TimeSpan shortestHypopnea, TimeSpan longestHypopnea, double samplingRate, PositionToTimeDelegate converter)
        {
            // The gap threshold is expressed in samples and equals the longest hypopnea; e.g. 60 s
            // at 10 Hz gives 600.
            minGap = (int)(longestHypopnea.TotalSeconds * samplingRate);
            _LongestHypopnea = longestHypopnea;
            _ShortestHypopnea = shortestHypopnea;
            // Half the longest hypopnea; events whose displayed duration exceeds this are not
            // kept.
            _SmallestGap = TimeSpan.FromSeconds(longestHypopnea.TotalSeconds / 2.0);

            _HypopneaDrop = hypopneaDrop;
            _BaseProcessor = baseProcessor;
            _BaseProcessor.MarkerFound += ProcessXpneaInput;
            // The EventArgs overload of ProcessXpneaInput handles this event and sends whatever
            // events are pending.
            _BaseProcessor.Finalized += ProcessXpneaInput;
            _Xpneas = new InputHistory();
            _XtraHypopneas = new List<XpneaWithDrop>();
            _Converter = converter;
        }

        public void Finalize(int stopIndex)
        {
            _BaseProcessor.Finalize(stopIndex);
            if (Finalized != null)
                Finalized(this, new EventArgs());
        }

        public void Initialize(int startIndex)
        {
            _BaseProcessor.Initialize(startIndex);
        }

        public void Process(double[] samples)
        {
            _BaseProcessor.Process(samples);
        }

        void ProcessXpneaInput(object sender, XpneaInputEventArgs e)
        {
            XpneaInput currentInput = e.Input;

            // Inputs of one sample or fewer are ignored and never enter the history.
            if (currentInput.Count > 1)
            {
                if (_Xpneas.EntryCount() == 0)
                {
                    _Xpneas.AddInput(currentInput);
                }
                else 
                {
                    // Only a rise over the latest stored amplitude can end a hypopnea; equal or
                    // smaller inputs are just appended.
                    if (currentInput.PeakToPeak > _Xpneas[_Xpneas.EntryCount() - 1].PeakToPeak)
                        ProcessHypopnea(currentInput.PeakToPeak, currentInput);

                    _Xpneas.AddInput(currentInput);
                }
            }
        }
        void ProcessXpneaInput(object sender, EventArgs e)
        {
            FlushHypopneas();
        }
        private void FlushHypopneas()
        {
            if (XtraHypopneasFound != null)
                XtraHypopneasFound(this, new EventArgs<XpneaWithDrop[]>(_XtraHypopneas.ToArray()));
            // The list is cleared even when there is no subscriber, so unsent events are dropped.
            _XtraHypopneas.Clear();
        }
        private void ProcessHypopnea(double peakToPeak, XpneaInput currentInput)
        {
            if (_Xpneas.EntryCount() > 0)
            {
                int lastIndex;
                // Finds the first entry whose amplitude is not above the current one. This runs
                // only when the current input exceeds the last entry, so the loop always stops
                // inside the history. E.g. peaks [5,4,3,2] with current 3.5 stop at index 2, and
                // current 6 stops at 0.
                for (lastIndex = 0; lastIndex < _Xpneas.EntryCount(); lastIndex++)
                {
                    if (_Xpneas[lastIndex].PeakToPeak <= currentInput.PeakToPeak)
                        break;
                }

                ProcessPeaks(lastIndex, currentInput);

                // Index 0 means the current input reaches the oldest stored amplitude, so all
                // pending events are sent.
                if (lastIndex == 0)
                    FlushHypopneas();
            }

            if (_Xpneas.EntryCount() > 0)
            {
                int gap = currentInput.FirstIndex - _Xpneas[_Xpneas.EntryCount() - 1].LastIndex;
                // If the current input starts more than minGap samples after the last stored entry
                // ends, the remaining history is evaluated from the start and flushed.
                if (gap > minGap)
                {
                    ProcessPeaks(0, currentInput);
                    FlushHypopneas();
                }
            }

        }

        private void ProcessPeaks(int lastIndex, XpneaInput currentIput)
        {
            // Entry i is paired with entry i-1, so evaluation starts at 1 when lastIndex is 0;
            // with lastIndex 2 and four entries, entries 2 and 3 are checked.
            int startIndex = lastIndex == 0 ? 1 : lastIndex;
            for (int i = startIndex; i < _Xpneas.EntryCount(); i++)
            {
                double previous = _Xpneas.ComputeRelativeDrop(i);
                ProcessPeakToPeak(previous, _Xpneas[i - 1], currentIput);
            }

            _Xpneas.TruncateAt(lastIndex);
        }

        private void ProcessPeakToPeak(double previous, XpneaInput lastInput, XpneaInput currentInput)
        {
            if (previous > _HypopneaDrop)
            {
                // The event runs from the sample after the earlier input ends to the sample before
                // the current one starts, and is extended from the start of the earlier input's
                // last exhalation.
                DateTime lastValidAt = _Converter(lastInput.StartOfLastExhalationIndex);
                Period period = new Period(_Converter(lastInput.LastIndex + 1), _Converter(currentInput.FirstIndex - 1));
                
                XpneaWithDrop xpneaEvt = new XpneaWithDrop(period, lastValidAt, previous);
                // The event is kept only if its displayed duration lies between the shortest
                // hypopnea and half the longest, both bounds inclusive.
                bool scorable = (xpneaEvt.Display.Duration >= _ShortestHypopnea) && (xpneaEvt.Display.Duration <= _SmallestGap);

                if (scorable)
                {
                    _XtraHypopneas.Add(xpneaEvt);
                }
            }
        }
    }
}
