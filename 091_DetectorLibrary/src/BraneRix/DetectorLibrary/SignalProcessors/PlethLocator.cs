/*
 * Finds pulse troughs and peaks in a streamed signal and returns, for each pulse, the fractional
 * absolute sample positions where its rising edge crosses a set fraction of its amplitude. Process
 * pushes each sample through a 20-sample window, where ProcessSignalValue counts rising and
 * falling runs of the window's middle step and records trough and peak markers with a snapshot of
 * the window. Refine then pairs each trough with the peak that follows it, works out the level
 * between them and scans the samples for the crossing, reading earlier blocks from a kept history
 * buffer. Blocks must be fed in stream order, since rangeStartIndex, the window, the markers and
 * the history all carry over between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Interpolation;

namespace BraneRix.DetectorLibrary.SignalProcessors
{
    public class PlethLocator
    {
        /// <summary>
        /// Uses run lengths of 5, an amplitude ratio of 0.3 and 10,000 samples of history;
        /// precision selects spline-refined levels.
        /// </summary>
        public PlethLocator(double markRatio, int startIndex, bool precision)
            : this(markRatio, startIndex, 5, 5, 0.3, 10 * 1000, precision)
        {
        }
        #region Private Variables

        /// <summary>
        /// Fraction of each pulse's trough-to-peak range at which the crossing is taken; for
        /// example 0.5 places it halfway up the rise.
        /// </summary>
        private readonly double markingRatio;
        /// <summary>
        /// A peak or trough marker needs a run longer than these counts of rising or falling steps,
        /// so the default of 5 needs at least 6 steps.
        /// </summary>
        private readonly int minimumUpCount;
        private readonly int minimumDownCount;
        private readonly double minimumAmplitudeRatio;
        /// <summary>
        /// lastSlopeValue holds the step seen for the previous sample; a marker is made only when
        /// the sign of the step turns.
        /// </summary>
        private double previousValue, lastSlopeValue;
        private int upCount;
        private int downCount;
        /// <summary>
        /// Absolute index of data[0] in the current block; it is advanced by the block length only
        /// after Refine has run.
        /// </summary>
        private int rangeStartIndex;
        /// <summary>
        /// Samples from earlier blocks, up to maximumInputDataSize of them, which GetValue reads
        /// for negative block-relative indices.
        /// </summary>
        private CircularBuffer<double> lastValueBuffer;                
        /// <summary>
        /// When true, trough and peak levels come from a cubic spline through the marker's samples
        /// instead of their raw minimum and maximum.
        /// </summary>
        private bool altMethode = true;
        /// <summary>
        /// Markers not yet paired, kept across calls so a pulse that spans two blocks can still be
        /// completed.
        /// </summary>
        private readonly List<PlethMarker> markersBuffer = new List<PlethMarker>();
        /// <summary>
        /// Sliding window of the latest 20 samples; its middle step drives marker detection, so
        /// markers lag the input by about 11 samples.
        /// </summary>
        private readonly CircularBuffer<double> buffer = new CircularBuffer<double>(20);
        /// <summary>
        /// Ranges of the last 10 pulses; their mean gates which pulses yield crossings.
        /// </summary>
        private readonly CircularBuffer<double> amplitudeBuffer = new CircularBuffer<double>(10);

        #endregion

        #region Constructor & Destructor

        public PlethLocator(double markRatio, int startIndex, int minimumUpCount, int minimumDownCount, double minimumAmplitudeRatio, int maximumInputDataSize, bool precision)
        {
            altMethode = precision;
            rangeStartIndex = startIndex;
            markingRatio = markRatio;
            this.minimumUpCount = minimumUpCount;
            this.minimumDownCount = minimumDownCount;
            this.minimumAmplitudeRatio = minimumAmplitudeRatio;
            lastValueBuffer = new CircularBuffer<double>(maximumInputDataSize);
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Runs marker detection over the block, then refines the markers into crossing positions.
        /// It returns an empty array while fewer than 3 markers are held and the history is not yet
        /// full, since a pulse needs a trough, a peak and a following trough.
        /// </summary>
        public double[] Process(double[] data)
        {
            //processing
            for (int index = 0; index < data.Length; index++)
            {
                // Detection starts only once 20 samples are held, so the first 20 samples of the
                // stream yield no markers; each sample is judged before it enters the window.
                if (buffer.IsFull)
                {
                    ProcessSignalValue(index, data[index]);
                }

                buffer.Add(data[index]);
            }
            double[] plethArray;
            if (markersBuffer.Count < 3 && !lastValueBuffer.IsFull)
            {
                plethArray= new double[0];
            }
            else
            {
                plethArray = Refine(data);
            }
            // Advancing the index and storing the block after Refine keeps rangeStartIndex at
            // data[0] and the history ending just before it while Refine runs.
            rangeStartIndex += data.Length;
            lastValueBuffer.AddRange(data);
            return plethArray;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Examines the step between window slots 9 and 10. A turn from a long enough rise to a
        /// non-rising step makes a peak marker (Kind 1), and a turn from a long enough fall to a
        /// rising step makes a trough marker (Kind -1), both at level buffer[9].
        /// </summary>
        private void ProcessSignalValue(int index, double value)
        {
            double diff = buffer[10] - buffer[9];
            if (upCount > minimumUpCount && lastSlopeValue > 0 && diff <= 0)
            {
                PlethMarker pleth = new PlethMarker();
                pleth.Kind = 1;
                // The offset of 11 from the incoming sample matches slot 9 when the window is read
                // oldest first; when index is below 11 the marker lies in the previous block.
                pleth.Index2 = rangeStartIndex + index - 11;
                pleth.Level = buffer[9];
                // A copy of the whole window is kept so Refine can later compute the level without
                // needing the block it came from.
                pleth.Samples = buffer.ToLinearArray();
                markersBuffer.Add(pleth);
                // Both run counts restart so that the next marker needs a fresh run.
                downCount = 0;
                upCount = 0;
            }
            else if (downCount > minimumDownCount && lastSlopeValue <= 0 && diff > 0)
            {
                PlethMarker pleth = new PlethMarker();
                pleth.Kind = -1;
                pleth.Index2 = rangeStartIndex + index - 11;
                pleth.Level = buffer[9];
                pleth.Samples = buffer.ToLinearArray();
                markersBuffer.Add(pleth);
                downCount = 0;
                upCount = 0;
            }

            // A flat step extends whichever run is under way: it counts as falling if a fall is in
            // progress and as rising otherwise. Example: steps +, +, 0 give upCount 3.
            if (diff > 0)
            {
                upCount++;
                downCount = 0;
            }
            else if (diff < 0)
            {
                downCount++;
                upCount = 0;
            }
            else if (downCount > 0)
            {
                downCount++;
            }
            else
            {
                upCount++;
            }
            lastSlopeValue = diff;
            previousValue = value;
        }

        /// <summary>
        /// Kind is 1 for a peak and -1 for a trough; Index2 is the absolute sample position and
        /// Samples the 20-sample window.
        /// </summary>
        private sealed class PlethMarker
        {
            public int Kind;
            public double Level;
            public int Index2;
            public double[] Samples;
        }

        /// <summary>
        /// Walks the held markers in order, keeping the latest trough in startMarker and the latest
        /// peak in peakMarker. Repeated markers of one kind keep only the higher peak or the lower
        /// trough, and a trough arriving after a peak closes the pulse. Used and discarded markers
        /// are collected and removed afterwards, so the unpaired tail stays for the next call.
        /// Returns the crossing positions found in this call.
        /// </summary>
        private double[] Refine(double[] data)
        {
            PlethMarker startMarker = null;
            PlethMarker peakMarker = null;
            PlethMarker previousMarker = null;

            List<double> resultPeakValues = new List<double>();
            List<PlethMarker> markersList = new List<PlethMarker>();
            foreach (PlethMarker marker in this.markersBuffer)
            {
                // Markers from before the start of the history are dropped; this also keeps the
                // search below from reading earlier than the history holds.
                if (marker.Index2 < rangeStartIndex - lastValueBuffer.Length)
                {
                    // Too old marker.
                    markersList.Add(marker);
                    continue;
                }

                bool check = true;

                if (startMarker != null && peakMarker != null)
                {
                    // A change of kind means the signal turned; only a trough that follows a peak
                    // completes a pulse.
                    if (previousMarker.Kind != marker.Kind)
                    {
                        if (marker.Kind == -1 && startMarker != null && peakMarker != null) // Start Marker
                        {
                            double startmValue = 0;
                            double peakValue = 0;
                            if (altMethode)
                            {
                                startmValue = GetStartMarkerLevelAlt(startMarker);
                                peakValue = GetPeakMarkerLevelAlt(peakMarker);
                            }
                            else
                            {
                                startmValue = Maths.Min(startMarker.Samples);
                                peakValue = Maths.Max(peakMarker.Samples);
                            }
                            // Example: trough 1.0, peak 3.0 and markingRatio 0.5 give a range of
                            // 2.0 and a level of 2.0.
                            double range = peakValue - startmValue;
                            double startMarkerLevel = startmValue + (peakValue - startmValue) * markingRatio;
                            // Negative indices reach into the kept history, so a rise starting in
                            // an earlier block is searched from its trough onward.
                            int startIndex = startMarker.Index2 + 1 - rangeStartIndex;
                            int stopIndex = peakMarker.Index2 - rangeStartIndex;
                            // ---samples processing---

                            if (amplitudeBuffer.Length > 1 && Maths.Mean(amplitudeBuffer.ToBuffer()) * minimumAmplitudeRatio < range)
                            {
                                for (int index = startIndex; index < stopIndex; index++)
                                {
                                    double currentValue = GetValue(index - 1, data);
                                    double nextValue = GetValue(index, data);

                                    // Each upward crossing of the level between samples index-1
                                    // and index is placed by linear interpolation; a noisy rise
                                    // can add more than one.
                                    if (currentValue <= startMarkerLevel && nextValue >= startMarkerLevel)
                                    {
                                        // Example: 1.8 then 2.2 around a level of 2.0 gives deltaY
                                        // 0.5, so the result is half a sample after index-1, as an
                                        // absolute position.
                                        double deltaY = (startMarkerLevel - currentValue) / (nextValue - currentValue);
                                        resultPeakValues.Add(rangeStartIndex + index - 1 + deltaY);
                                    }
                                }
                            }

                            // --- End of samples processing---

                            if (this.PlethFound != null)
                            {
                                // The event reports the peak position and the pulse range for
                                // every completed pulse, whether or not it passed the amplitude
                                // gate.
                                this.PlethFound(this, new PlethLocatorEventArgs(peakMarker.Index2, range));
                            }
                            // The range is stored even for gated-out pulses, so small pulses still
                            // pull the mean down.
                            amplitudeBuffer.Add(range);

                            // Both markers of the finished pulse are scheduled for removal; the
                            // trough that closed it becomes the new startMarker below.
                            markersList.Add(peakMarker);
                            markersList.Add(startMarker);
                        }
                        else
                        {
                            // A peak that follows a trough replaces the earlier peak, which is
                            // scheduled for removal.
                            markersList.Add(peakMarker);
                        }
                    }
                    else
                    {
                        if (marker.Kind == 1)
                        {
                            if (marker.Level > peakMarker.Level)
                            {
                                markersList.Add(peakMarker);
                                peakMarker = marker;
                                check = false;
                            }
                            else
                            {
                                // closer peak value found, so add this marker to the list for removal
                                markersList.Add(marker);
                                check = false;
                            }
                        }
                        else
                        {
                            if (marker.Level < startMarker.Level)
                            {
                                markersList.Add(startMarker);
                                startMarker = marker;
                                check = false;
                            }
                            else
                            {
                                // closer start value found, so add this marker to the list for removal
                                markersList.Add(marker);
                                check = false;
                            }
                        }
                    }
                }

                // Markers not consumed above become the current trough or peak.
                if (check == true)
                {
                    if (marker.Kind == 1)
                    {
                        peakMarker = marker;
                        previousMarker = marker;
                    }
                    else
                    {
                        startMarker = marker;
                        previousMarker = marker;
                    }
                }
            }

            // Clear markerlist
            foreach (PlethMarker marker in markersList)
            {
                // List.Remove drops the first matching marker; an entry listed twice is removed
                // once, and the second call finds nothing.
                this.markersBuffer.Remove(marker);
            }

            return resultPeakValues.ToArray();
        }

        /// <summary>
        /// Maps a block-relative index to a sample: negative values read the history from its end,
        /// so -1 is the last sample of the previous block, and other values read data.
        /// </summary>
        private double GetValue(int j, double[] data)
        {
            if (j < 0 && lastValueBuffer.Length >= Math.Abs(j))
            {
                return lastValueBuffer[lastValueBuffer.Length + j];
            }

            return data[j];
        }

        private double GetPeakMarkerLevelAlt(PlethMarker marker)
        {
            return Maths.Max(Cubic(marker, 1000));
        }

        private double GetStartMarkerLevelAlt(PlethMarker marker)
        {
            return Maths.Min(Cubic(marker, 1000));
        }

        /// <summary>
        /// Fits a cubic spline through the marker's 20 samples, placed at consecutive positions
        /// starting at Index2 - 10. It then samples the spline at numberofsamples points from the
        /// first position in steps of Samples.Length / numberofsamples, which is 0.02 for 20
        /// samples and 1000 points. The minimum or maximum of these gives a level that falls
        /// between sample instants.
        /// </summary>
        private double[] Cubic(PlethMarker marker, int numberofsamples)
        {
            double[] xvalue;

            // Prepare the x values
            xvalue = new double[marker.Samples.Length];
            for (int i = 0; i < xvalue.Length; i++)
            {
                xvalue[i] = marker.Index2 - xvalue.Length / 2 + i;
            }

            // Calculate the coefficients
            double[] coefficients = CubicSpline.CreateCoefficients(xvalue, marker.Samples);

            double[] newy = new double[numberofsamples];
            double deltaT = (xvalue.Length - 0.00d) / (numberofsamples);
            double t;
            for (int i = 0; i < numberofsamples; i++)
            {
                t = xvalue[0] + i * deltaT;
                newy[i] = InterpolationUtilities.SplineInterpolation(coefficients, t);
            }
            return newy;
        }

        #endregion



        #region Public Events

        /// <summary>
        /// Index carries the peak's absolute position and Value the pulse's trough-to-peak range.
        /// </summary>
        public class PlethLocatorEventArgs : EventArgs
        {
            private long index;
            private double value;

            public PlethLocatorEventArgs(long index, double value)
            {
                Index = index;
                Value = value;
            }

            public long Index
            {
                get
                {
                    return this.index;
                }

                private set
                {
                    this.index = value;
                }
            }

            public double Value
            {
                get
                {
                    return this.value;
                }

                private set
                {
                    this.value = value;
                }
            }
        }

        public event EventHandler<PlethLocatorEventArgs> PlethFound;
        #endregion
    }
}
