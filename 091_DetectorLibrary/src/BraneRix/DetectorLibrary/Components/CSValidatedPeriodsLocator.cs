using BraneRix.SignalProcessing;
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.Base;
using Lorvitor.SystemUtilities;

namespace BraneRix.DetectorLibrary.Components
{
    public class CSValidatedPeriodsLocator : ISamplesProcessor
    {
        private const double QualitySize = 60;
        private CSMacroPreProcessor m_PreProc;
        private BlockLine m_BlockLine;
        int m_Offset = 0;
        private List<DataIndexRange<double>> m_BasePeriods;

        // events for base periods
        public event EventHandler<Lorvitor.SystemUtilities.EventArgs<DataIndexRange<double>>> BasePeriodFound;
        public event EventHandler<Lorvitor.SystemUtilities.EventArgs<DataIndexRange<double>>> ValidPeriodFound;
        
        public CSValidatedPeriodsLocator(double samplingRate, int offset = 0)
        {
            m_PreProc = new CSMacroPreProcessor(samplingRate);
            // Blocks are one minute of samples; a shorter tail stays unprocessed.
            m_BlockLine = new BlockLine((int) (QualitySize * samplingRate));
            m_Offset = offset;
            m_BasePeriods = new List<DataIndexRange<double>>();
        }

        public void Process(double[] samples)
        {
            m_BlockLine.AddData(m_PreProc.Process(samples));

            while (m_BlockLine.IsBlockReady)
            {
                DoubleVector block = m_BlockLine.GetBlock();
                double mean = Maths.Mean(block);
                // A block's value is the number of mean crossings in it and its indices run from
                // the offset to the end of the block.
                var basePeriod = new DataIndexRange<double>(GetNumberOfSeqs(block, mean), m_Offset, m_Offset + block.Length - 1);

                if (BasePeriodFound != null)
                {
                    BasePeriodFound(this, new Lorvitor.SystemUtilities.EventArgs<DataIndexRange<double>>(basePeriod));
                }

                ProcessNewBasePeriods(basePeriod);

                m_Offset += block.Length;
            }
        }

        /// <summary>
        /// A count of 4 or less is valid; from 5 to 6 one invalid block is held in a run, but a
        /// second, or any count of 7 or more, ends the run.
        /// </summary>
        private void ProcessNewBasePeriods(DataIndexRange<double> basePeriod)
        {
            int int_val = (int) basePeriod.Value;
            // (a) this is the first base period -- no matter whether is valid or invalid; wait for other intervals
            if (m_BasePeriods.Count == 0)
            {
                // the first valid base period; store it and wait
                if (int_val <= 4)
                    m_BasePeriods.Add(basePeriod);
            }
                // now we already have some base periods that we processed
            else
            {
                // this is valid base period...
                if (int_val <= 4)
                {
                    m_BasePeriods.Add(basePeriod);
                }
                else if (int_val < 7)
                {
                    // the previous base period was already invalid; finish the collected ones
                    if ((int) m_BasePeriods.Last().Value > 4)
                        FinalizeProcessing();
                    else
                        m_BasePeriods.Add(basePeriod);
                }
                else
                    FinalizeProcessing();
            }
        }
        
        /// <summary>
        /// Trailing invalid blocks are removed first; a run is reported only when more than one
        /// block remains, with the run's largest count as its value.
        /// </summary>
        private void FinalizeProcessing()
        {
            // ensure that there are no old invalid base intervals; remove them...
            while (m_BasePeriods.Count > 0 && (int) m_BasePeriods.Last().Value > 4)
                m_BasePeriods.RemoveAt(m_BasePeriods.Count - 1);

            if (m_BasePeriods.Count > 1)
            {
                // find the max
                var max = (int) m_BasePeriods[0].Value;

                for (int i = 1; i < m_BasePeriods.Count; i++)
                {
                    if ((int) m_BasePeriods[i].Value > max)
                        max = (int) m_BasePeriods[i].Value;
                }

                if (ValidPeriodFound != null)
                {
                    var basePeriod = new DataIndexRange<double>(max, m_BasePeriods.First().FirstIndex,
                        m_BasePeriods.Last().LastIndex);
                    ValidPeriodFound(this, new Lorvitor.SystemUtilities.EventArgs<DataIndexRange<double>>(basePeriod));
                }
            }

            m_BasePeriods.Clear();
        }
        
        public void Finalize(int stopIndex)
        {
            FinalizeProcessing();
        }

        private static int GetNumberOfSeqs(DoubleVector block, double mean)
        {
            int numOfSeqs = 0;
            var prevVal = double.NaN;

            // A mean crossing needs the previous and current values on opposite sides; a value
            // equal to the mean still becomes the previous value, so a crossing through it is not
            // counted.
            foreach (object value in block)
            {
                var diff = (double) value - mean;

                // 1) a) if prev != NaN --> we have history so far, b) this and previous values should be in opposite
                // side of mean
                if (!double.IsNaN(prevVal) && diff != 0 && prevVal * diff < 0)
                    numOfSeqs++;

                prevVal = diff;
            }

            return numOfSeqs;
        }
    }
}
