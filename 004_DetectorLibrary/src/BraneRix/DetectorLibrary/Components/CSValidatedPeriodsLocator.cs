/*
 * Cuts the envelope of a signal into fixed blocks, counts how often each block crosses its own
 * mean, and reports runs of low-count blocks as valid periods. Process feeds CSMacroPreProcessor
 * output into a BlockLine of 60 × samplingRate samples. Each full block raises BasePeriodFound
 * with its crossing count and is then passed to BreathRangeFound. BreathRangeFound collects
 * consecutive blocks with at most 4 crossings and tolerates a single block of 5 or 6.
 * BreathPeriodFound closes the run and raises ValidPeriodFound over its span with the highest
 * count. Finalize closes whatever run is still collecting.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DetectorLibrary.Components
{
    public class CSValidatedPeriodsLocator : ISamplesProcessor
    {
        private CSMacroPreProcessor csMacroPreProcessor;
        private BlockLine blockLine;
        private int startIndex;
        private List<DataIndexRange<double>> dataPoints;
        public event EventHandler<EventArgs<DataIndexRange<double>>> BasePeriodFound;
        public event EventHandler<EventArgs<DataIndexRange<double>>> ValidPeriodFound;

        public CSValidatedPeriodsLocator(double samplingRate, int offset = 0)
        {
            csMacroPreProcessor = new CSMacroPreProcessor(samplingRate);
            // Block length is 60 × samplingRate truncated, e.g. 600 samples at 10 per second;
            // startIndex advances by one block length for each block.
            blockLine = new BlockLine((int)(60.0f * samplingRate));
            this.startIndex = offset;
            dataPoints = new List<DataIndexRange<double>>();
        }

        public void Process(double[] samples)
        {
            blockLine.AddData(csMacroPreProcessor.Process(samples));
            while (blockLine.IsBlockReady)
            {
                var vector = blockLine.GetBlock();
                var mean = Maths.Mean(vector);
                var crossingZeroCount = GetCrossingZeroCount(vector, mean);

                var dataIndexRange = new DataIndexRange<double>(crossingZeroCount, startIndex, startIndex + vector.Length - 1);

                if (BasePeriodFound != null)
                {
                    BasePeriodFound(this, new EventArgs<DataIndexRange<double>>(dataIndexRange));
                }

                BreathRangeFound(dataIndexRange);

                startIndex += vector.Length;
            }
        }

        private void BreathRangeFound(DataIndexRange<double> dataIndexRange)
        {
            const int maxFrequency = 4;
            var countPerMinute = (int)dataIndexRange.Value;

            // The first block of a run must have at most 4 crossings; otherwise it is dropped and
            // no run starts.
            if (dataPoints.Count == 0)
            {
                if (countPerMinute <= maxFrequency)
                {
                    dataPoints.Add(dataIndexRange);
                }
            }
            else
            {
                if (countPerMinute <= maxFrequency)
                {
                    dataPoints.Add(dataIndexRange);
                    return;
                }
                // A block with 5 or 6 crossings is kept only if the previous kept block had at
                // most 4; a second such block in a row ends the run. Trace: counts 3, 5, 6 keep 3
                // and 5. The 6 then calls BreathPeriodFound, which trims the 5 and leaves a single
                // block, so nothing is raised.
                if (countPerMinute < 7)
                {
                    var countLast = (int)dataPoints.Last().Value;
                    if (countLast > maxFrequency)
                    {
                        BreathPeriodFound();
                    }
                    else
                    {
                        dataPoints.Add(dataIndexRange);
                    }
                    return;
                }
                // A block with 7 or more crossings ends the run and is discarded rather than
                // starting the next run.
                BreathPeriodFound();
            }
        }

        private void BreathPeriodFound()
        {
            const int maxFrequency = 4;
            // Trailing blocks above 4 are trimmed, so a period never ends on a tolerated block.
            while (dataPoints.Count > 0 && (int)dataPoints.Last().Value > maxFrequency)
            {
                dataPoints.RemoveAt(dataPoints.Count - 1);
            }
            // A period needs at least two blocks; a lone block is cleared without raising an
            // event.
            if (dataPoints.Count > 1)
            {
                var countMax = (int)dataPoints[0].Value;
                for (var i = 1; i < dataPoints.Count; i++)
                {
                    if ((int)dataPoints[i].Value > countMax)
                    {
                        countMax = (int)dataPoints[i].Value;
                    }
                }
                if (ValidPeriodFound != null)
                {
                    var period = new DataIndexRange<double>(countMax, dataPoints.First().FirstIndex, dataPoints.Last().LastIndex);
                    ValidPeriodFound(this, new EventArgs<DataIndexRange<double>>(period));
                }
            }
            dataPoints.Clear();
        }

        public void Finalize(int stopIndex)
        {
            BreathPeriodFound();
        }

        private static int GetCrossingZeroCount(DoubleVector data, double mean)
        {
            var countZeroCrossing = 0;
            var sampleValuePrev = double.NaN;
            foreach (var sampleValueOrigional in data)
            {
                var sampleValue = sampleValueOrigional - mean;
                // Crossings are counted on mean-centred values, and a step onto exactly 0 is not
                // counted. So 1, 0, −1 gives 0, while 1, −1, 2 gives 2.
                if (!double.IsNaN(sampleValuePrev) && sampleValue != 0 && sampleValuePrev * sampleValue < 0)
                {
                    countZeroCrossing++;
                }
                sampleValuePrev = sampleValue;
            }
            return countZeroCrossing;
        }
    }
}
