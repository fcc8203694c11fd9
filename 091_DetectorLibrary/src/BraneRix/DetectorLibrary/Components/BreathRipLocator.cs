using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;
using SignalProcessingIpp;

namespace BraneRix.DetectorLibrary.Components
{
    public class BreathRipLocator : ISamplesInRangeLocator
    {
        /// <summary>
        /// Its half width, 9 samples, is part of the delay dropped after filtering.
        /// </summary>
        private const int medianfilterwindow = 19;
        private const int SGWindowWidth = 11;
        private const int SGdegree = 2;
        private const double FIRFilterRate = 2;
        private const int FIRFilterLength = 21;

        private double _samplingRate;

        #region Logic

        private List<Breath> _breaths;



        private double _prevRipSum;
        private double _prevSlope;

        private Differentiator filtered_data;

        private  List<PeakValley> current_pv;
        private CircularBuffer<PeakValley> cluster_window;
        private CircularBuffer<double> last_10_amplitudes;
        private BraneRix.SignalProcessing.Filter.FIRFilter SavGolayFilter;
        private IFilter FIRLowPassFilterBlock;
        private SampleDropper SGandFIRDropperQueue;

        private bool first_cluster = true;
        private bool is_pos = false;
        private bool was_pos = false;

        private PeakValley last_pv;

        private double dataBalancingCoef = 2 * Math.Pow(10, -5);
        private double breathMinRate = 18.75;
        private long currentGlobalStartIndex = 0;
        private double[] medfezpad;
        #endregion
        #region Public Methods
        public BreathRipLocator(double samplingRate)
        {
            // The sampling rate replaces the default of 18.75 and is used as the index threshold
            // when clustering peaks and valleys.
            breathMinRate = samplingRate;
            _samplingRate = samplingRate;

            Initialize(0);

        }
        /// <summary>
        /// Resets all filter state and clustering history, so indices restart at startIndex and the
        /// first breath needs a new leading cluster.
        /// </summary>
        public void Initialize(int startIndex)
        {
            _breaths = new List<Breath>();

            _prevRipSum = Double.NaN; 
            _prevSlope = Double.NaN;

            filtered_data = new Differentiator();
            current_pv = new List<PeakValley>();
            cluster_window = new CircularBuffer<PeakValley>(3);
            last_10_amplitudes = new CircularBuffer<double>(11);

            first_cluster = true;
            is_pos = false;
            was_pos = false;
            last_pv = new PeakValley(double.MinValue, 0);
            medfezpad = null;
            SavGolayFilter = SavitzkyGolayFilterDesigner.CreateSavitzkyGolayFilter(SGWindowWidth, SGdegree);
            FIRLowPassFilterBlock =BraneRix.SignalProcessing.Filter.Designer.FIRWindowFilterDesigner.LowPass(_samplingRate, FIRFilterRate, BraneRix.SignalProcessing.Windowing.WindowType.Blackman, FIRFilterLength);
            // Drops as many leading output samples as the filters delay the signal, so peak
            // indices line up with the input samples.
            SGandFIRDropperQueue = new SampleDropper(SavGolayFilter.Delay + FIRLowPassFilterBlock.Delay + (medianfilterwindow - 1) / 2); // The delay caused by filters must be removed.
            currentGlobalStartIndex = startIndex;            
        }
        public void Process(double[] samples)
        {
            List<PeakValley> extrema = this.GetPeaksAndValleys(samples);
            _breaths.AddRange(this.MarkPvClusters(extrema, dataBalancingCoef, breathMinRate));
        }
        public void Finalize(int stopIndex)
        {
            // nothing to do here...
        }

        /// <summary>
        /// Gets the Peaks and Valleys (in data values and in indexes) of the data after preprocessing.
        /// </summary>
        /// <param name="ripSumDataSamples"></param>
        public List<PeakValley> GetPeaksAndValleys(double[] ripSumDataSamples)
        {
            double[] filteredData = this.FilterAndSmooth(ripSumDataSamples);
            return GetPeaksAndValleysLocs(filteredData);
        }

        /// <summary>
        /// State runs across calls: the median padding, the filter histories and the dropper all
        /// carry data from one block to the next.
        /// </summary>
        public double[] FilterAndSmooth(double[] samples)
        {
            double[] filteredData;
            double[] padding;
            // The median filter carries its padding over from the previous block; the delay of the filters is removed afterwards.
            filteredData = SignalProcessingIpp.MedianFilter.Filter(samples, medianfilterwindow, medfezpad, out padding);
            medfezpad = padding;
            filteredData = (double[])SavGolayFilter.Process((DoubleVector)filteredData);   
            filteredData = (double[])FIRLowPassFilterBlock.Process((DoubleVector)filteredData);
            filteredData = SGandFIRDropperQueue.Process(filteredData);
            return filteredData;
        }
        /// <summary>
        /// Finds the PV locations only using the slope information
        /// </summary>
        /// <param name="samples">analysis window</param>
        /// <returns>List of peaks and valleys</returns>
        public List<PeakValley> GetPeaksAndValleysLocs(double[] samples)
        {
            int idx;
            double slope;
            double yfirstL;
            double f;
            double l;
            var pvlist = new List<PeakValley>();
            
            // The slope is kept across blocks by the differentiator; on the very first block its
            // first value has no earlier sample and is set to NaN.
            double[] tempslope = filtered_data.Process(samples);
            
            idx = 0;
            
            if (double.IsNaN(_prevRipSum) && ArrayChecks.IsNotNullOrEmpty(tempslope))
                // First element is not defined
                tempslope[0] = double.NaN;
            // A sign change between the previous slope and this one marks an extremum at the
            // sample before idx, so at idx 0 it lies in the last block.
            while(idx < tempslope.Length)
            {
                slope = _prevSlope;
                yfirstL = tempslope[idx];
                // Find the zero crossing (where the signal crosses zero, i.e. + to - or - to +) 
                if (!double.IsNaN(slope + yfirstL))
                {
                    // Is either slope negative at its respective index 
                    f = (slope >= 0) ? 1 : -1; 
                    l = (yfirstL >= 0) ? 1 : -1; 
                    // then the two signs must differ for a peak or valley to have occurred
                    if (Math.Abs(f + l)== 0)
                    {
                        // If we are already at index zero, there is no previous slope information available
                        // In this case, we must use the data endpoint (which is not guaranteed to be correct)
                        if (idx == 0 && _prevRipSum != double.NaN)
                            pvlist.Add(new PeakValley(_prevRipSum, idx - 1 + currentGlobalStartIndex));
                        else if (idx > 0)
                            pvlist.Add(new PeakValley(samples[idx-1], idx - 1 + currentGlobalStartIndex));
                    }
                }
                // The global index advances by the block length after the loop, so the indices of
                // the next block follow on from this one.
                idx++;
                _prevSlope = yfirstL;
            }

            if (ArrayChecks.IsNotNullOrEmpty(samples))
                _prevRipSum = samples[samples.Length - 1];

            currentGlobalStartIndex += samples.Length;
            return pvlist;
        }

        /// <summary>
        /// Marks clusters, adds their average amplitude to the breaths object and resets the clusters
        /// </summary>
        /// <param name="extrema">The list of detected peaks and valleys</param>
        /// <param name="valThresh">The percent difference threshold for selecting a valley or a peak</param>
        /// <param name="idxThresh">The index threshold for selecting a valley or a peak</param>
        /// <returns></returns>
        public List<Breath> MarkPvClusters(List<PeakValley> extrema, double valThresh, double idxThresh)
        {
            var breaths = new List<Breath>();
            for (int i = 0; i < extrema.Count; i++)
            {
                double coef1_length_difference;
                var leftPoint = last_pv;
                var rightPoint = extrema[i];

                last_pv = extrema[i];

                if (leftPoint != null)
                {
                    coef1_length_difference = rightPoint.Value - leftPoint.Value;
                }
                else
                    coef1_length_difference = double.MaxValue;

                double coef2_length_difference;

                if (current_pv.Any())
                    coef2_length_difference = rightPoint.Index - current_pv.First().Index;
                else
                    coef2_length_difference = int.MaxValue;

                // Each score is 0.5 exactly at its threshold and rises toward 1 above it, e.g. a
                // value change of 2*valThresh gives about 0.73.
                var getButterfliesStepSize = GeneralizedSigmoid((Math.Abs(coef1_length_difference) - valThresh) / valThresh, a: 0, k: 1, b: 1, eta: 1, q: 1, c: 1);
                var example_func = GeneralizedSigmoid((Math.Abs(coef2_length_difference) - idxThresh) / idxThresh, a: 0, k: 1, b: 1, eta: 1, q: 1, c: 1);
                if ((getButterfliesStepSize + example_func) / 2 >= 0.5)
                {
                    was_pos = is_pos;
                    // A fall in value from the last extremum counts as positive polarity, so the
                    // cluster just closed is taken to have ended on a peak.
                    is_pos = coef1_length_difference < 0;

                    // To make sure that the start of the sequence of peaks and valleys is a breath peak 
                    if (first_cluster)
                    {
                        // Clusters are skipped until the first positive one, so the sequence
                        // starts at a peak.
                        if (is_pos == false)
                            continue;
                        first_cluster = false;
                    }

                    // If the inspiration polarity changes on two adjacent clusters,
                    // compute amplitude based on inspiration pv pair
                    if (is_pos != was_pos)
                    {
                        if (is_pos && current_pv.Any())
                        {
                            // On a positive change the largest value in the closed cluster is
                            // stored as its extremum.
                            var peak = current_pv.First(c => c.Value == current_pv.Max(s => s.Value));
                            
                            cluster_window.Add(peak);

                        }
                        else if (!is_pos)
                        {
                            // On a negative change the last point of the cluster is stored; three
                            // stored points give one breath.
                            cluster_window.Add(current_pv.Last());

                            if (cluster_window.IsFull)
                            {
                                // The three points are taken as valley, peak, valley; the
                                // amplitude is pushed into the history after the breath is judged,
                                // so a breath is never compared with itself.
                                var breath = new Breath(cluster_window.ToLinearArray(), last_10_amplitudes.ToLinearArray());
                                last_10_amplitudes.Add(breath.Amplitude);
                                breaths.Add(breath);
                            }
                        }

                        current_pv.Clear();
                    }
                }

                current_pv.Add(extrema[i]);
            }

            return breaths;
        }

        public Breath GetLastBreath()
        {
            return this._breaths.Last();
        }

        public List<Breath> GetSessionBreaths()
        {
            return this._breaths;
        }

        public List<Breath> GetSessionBreaths(long from, long to)
        {
            // Both bounds are exclusive, so a breath whose peak lies exactly on from or to is left
            // out.
            return this._breaths.Where(x => x.PeakIndex > from && x.PeakIndex < to).ToList();
        }
        #endregion


        #region Nested Types
        public class Breath
        {

            public Breath(PeakValley[] vpv, double[] priorBreathsAmplitudes)
            {
                var pv1 = vpv[0];

                var peak = vpv[1];
                var pv2 = vpv[2];

                this.StartIndex = pv1.Index;
                this.EndIndex = pv2.Index;
                this.PeakIndex = peak.Index;

                // Amplitude is measured from the lower of the two valleys, e.g. peak 5 with
                // valleys 1 and 2 gives 4.
                this.Amplitude = peak.Value - Math.Min(pv1.Value, pv2.Value);

                this.IsNormal = this.IsBreathNormal(this.Amplitude, priorBreathsAmplitudes);
            }

            public Breath(long startIndex, long endIndex, long peakIndex, double amplitude, bool isNormal)
            {
                this.StartIndex = startIndex;
                this.EndIndex = endIndex;
                this.PeakIndex = peakIndex;

                this.Amplitude = amplitude;
                this.IsNormal = isNormal;
            }

            public long StartIndex { get; set; }

            public long EndIndex { get; set; }

            public long PeakIndex { get; set; }

            public double Amplitude { get; set; }

            public bool IsNormal { get; set; }

            /// <summary>
            /// Zero entries, the empty history slots, are ignored; a breath is abnormal only below
            /// a tenth of the median of prior amplitudes that are under their mean.
            /// </summary>
            private bool IsBreathNormal(double breathAmplitude, double[] priorBreathsAmplitudes)
            {
                var filtered = priorBreathsAmplitudes.Where(item => item != 0).ToArray();

                if (ArrayChecks.IsNotNullOrEmpty(filtered))
                {
                    var meanAmplitude = filtered.Average();
                    var median = BraneRix.SignalProcessing.Maths.Median((DoubleVector)filtered.Where(item => item < meanAmplitude).ToArray());

                    if (breathAmplitude < 0.1 * median)
                        return false;
                }

                return true;
            }

        }

        public class PeakValley
        {
            public PeakValley(double val, long index)
            {
                this.Value = val;
                this.Index = index;
            }

            public double Value { get; set; }

            public long Index { get; set; }
        }
        #endregion

        #region Matrix and Vector Operations
        /// <summary>
        /// Calculates the output of a generalized sigmoid function.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="a">Lower bound</param>
        /// <param name="k">Upper bound</param>
        /// <param name="b">Growth rate</param>
        /// <param name="eta">Where it achieves its maximum growth</param>
        /// <param name="q">Related to the value K(0)</param>
        /// <param name="c">Usually set to 1</param>
        /// <returns></returns>
        public double GeneralizedSigmoid(double x, double a = 0, double k = 1, double b = 1, double eta = 1, double q = 1, double c = 1)
        {
            // With the defaults this is 1/(1+e^-x): 0.5 at x=0.
            return a + (k - a) / Math.Pow(c + q * Math.Exp(-b * x), 1 / eta);
        }
        #endregion
    }
}
