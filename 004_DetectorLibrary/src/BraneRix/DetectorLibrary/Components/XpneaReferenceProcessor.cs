/*
 * Turns each breath-sized input from an XpneaInputProcessor into a relative amplitude, which is
 * the input's PeakToPeak divided by a running reference level. Samples enter through Process and
 * the base processor raises MarkerFound. ProcessXpneaInput then sends in-range, nonzero amplitudes
 * through an 11-value window, taking its seventh-smallest entry, into a 500-value running sum.
 * Results are raised in XpneaInputFound only once that sum holds more than 20 values. The windows
 * are never cleared, so they carry across Initialize calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaReferenceProcessor : ISamplesProcessor
    {
        private readonly int _MinimumIndex;
        private readonly int _MaximumIndex;

        private XpneaInputProcessor _BaseProcessor;

        private double _TotalCount = 0.0;
        private Queue<double> _Running;
        private Queue<double> _Median;

        public event EventHandler<XpneaReferenceInputEventArgs> XpneaInputFound;
        public event EventHandler Finalized;

        public XpneaReferenceProcessor(XpneaInputProcessor baseProcessor, double samplingRate)
        {
            // Input lengths in samples outside this range are kept out of the reference; at 10 Hz
            // the range is 11 to 61 samples.
            _MinimumIndex = (int)(samplingRate + 1.0);
            _MaximumIndex = (int)(6.0 * samplingRate + 1.0);

            _BaseProcessor = baseProcessor;
            _BaseProcessor.MarkerFound += ProcessXpneaInput;
            _Running = new Queue<double>(500);
            _Median = new Queue<double>(11);
        }

        private double Normalize(double previous)
        {
            double adjusted = previous;
            if (previous != 0.0)
            {
                _Median.Enqueue(previous);
                if (_Median.Count > 11)
                    _Median.Dequeue();

                if (_Median.Count >= 11)
                {
                    List<double> contents = new List<double>(_Median);
                    contents.Sort();
                    // Taking the seventh-smallest of 11 sorted values keeps a single outlier from
                    // setting the level; until the window is full the raw amplitude is used
                    // instead.
                    adjusted = contents[6];
                }

                _TotalCount += adjusted;
                _Running.Enqueue(adjusted);

                // Keeps _TotalCount equal to the sum of at most the latest 500 values added.
                if (_Running.Count > 500)
                    _TotalCount -= _Running.Dequeue();
            }
            return adjusted;
        }

        private double GetAverage()
        {
            // Only called after IsReady has passed, so the count is above 20 and never zero.
            return _TotalCount / _Running.Count;
        }

        private bool IsReady()
        {
            return _Running.Count > 20;
        }

        private void ProcessXpneaInput(object sender, XpneaInputEventArgs e)
        {
            // With no subscriber, inputs are dropped entirely and do not update the reference.
            if (XpneaInputFound != null)
            {
                bool tooSmall = (e.Input.Count > _MaximumIndex) || (e.Input.Count < _MinimumIndex);
                // Inputs of out-of-range length skip Normalize, so they are still reported but do
                // not move the average.
                double previous = tooSmall ? e.Input.PeakToPeak : Normalize(e.Input.PeakToPeak);

                if (IsReady())
                {
                    // The ratio uses the raw amplitude, not the window value; e.g. PeakToPeak 1.5
                    // against an average of 3.0 gives 0.5, and a zero amplitude reports 0.
                    double adjusted = previous == 0.0 ? 0.0 : e.Input.PeakToPeak / GetAverage();
                    XpneaReferenceInputEventArgs result = new XpneaReferenceInputEventArgs(new XpneaReferenceInput(adjusted, e.Input));
                    XpneaInputFound(this, result);
                }
            }
        }
        public void Finalize(int stopIndex)
        {
            // Forwards to the base processor first, then raises Finalized.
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
    }
}
