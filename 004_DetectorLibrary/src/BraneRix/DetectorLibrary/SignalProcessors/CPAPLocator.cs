/*
 * Splits a signal into spans of steady level and reports each span longer than MinimumDuration
 * through PeriodFound. Initialize must be called first, because until then Process ignores
 * incoming data. Process cuts samples into blocks of BlockSize, rounds each block to a level in
 * multiples of Step and closes the current span when the level changes. CPAP mode tracks one level
 * from the block mean, and BiPAP mode tracks a high and a low level from the top and bottom five
 * percent of each block. Automatic picks between them by how many blocks so far varied by more
 * than 4. EndSession closes the last open span.
 */
using System;
using System.Linq;

using Sig = BraneRix.SignalProcessing;
using SPB = BraneRix.SignalProcessing.Base;
using BraneRix.SignalProcessing;

namespace BraneRix.DetectorLibrary.SignalProcessors
{
    public class CPAPLocator
    {
        #region Initialization
        /// <summary>
        /// By default, levels are rounded to whole units and a single CPAP level is tracked.
        /// </summary>
        public CPAPLocator()
        {
            Step = 1.0;
            Mode = LocatorMode.CPAP;
        }
        #endregion

        #region PeriodFound
        public event EventHandler<CPAPPeriodEventArgs> PeriodFound;
        #endregion
        
        #region Step
        private double step;
        public double Step
        {
            get { return step; }
            set { step = value; }
        }
        #endregion
        
        #region Mode
        private LocatorMode mode;
        public LocatorMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        #endregion

        #region BlockSize
        /// <summary>
        /// Set this before Initialize, which builds the block buffer from it; later changes take
        /// effect only at the next Initialize.
        /// </summary>
        private int blockSize = 100;
        public int BlockSize
        {
            get { return blockSize; }
            set { blockSize = value; }
        }
        #endregion

        #region MinimumDuration
        /// <summary>
        /// A span must be strictly longer than this to be reported, so a span of exactly 60 s is
        /// dropped.
        /// </summary>
        private TimeSpan minimumDuration = TimeSpan.FromSeconds(60.0);
        public TimeSpan MinimumDuration
        {
            get { return minimumDuration; }
            set { minimumDuration = value; }
        }
        #endregion

        /// <summary>
        /// samplingInterval is the number of seconds per sample and turns sample counts into times.
        /// All counters and the current level are reset here, so Initialize also starts a fresh
        /// Automatic vote.
        /// </summary>
        public void Initialize(DateTime startTime, double samplingInterval)
        {
            sessionStart = startTime;
            position = 0;
            sampleInterval = samplingInterval;
            blockLine = new SPB.BlockLine(blockSize);
            periodStart = 0;
            blockCount = 0;
            variableBlockCount = 0;
            highIndex = Int32.MinValue;
            lowIndex = Int32.MinValue;
        }

        /// <summary>
        /// Samples that do not yet fill a block wait in the buffer. Each full block advances
        /// position before it is classified, so a span closed by a changed block includes that
        /// block.
        /// </summary>
        public void Process(double [] data)
        {
            if (sessionStart == DateTime.MinValue)
                return;

            blockLine.AddData(data);
            while (blockLine.IsBlockReady)
            {
                DoubleVector block = blockLine.GetBlock();
                position += block.Length;

                double min = Maths.Min(block);
                double max = Maths.Max(block);
                // A block counts as variable when its range exceeds 4 units, and only this count
                // drives the Automatic choice.
                if (max - min > 4)
                    variableBlockCount++;

                blockCount++;
                // The mode is checked again for every block, so in Automatic mode successive
                // blocks can go to different handlers.
                if (CurrentMode() == LocatorMode.CPAP)
                    ProcessCPAPBlock(block);
                else
                    ProcessBiPAPBlock(block);
            }
        }

        private void ProcessBiPAPBlock(DoubleVector vector)
        {
            vector.Sort();

            // For a 100-sample block, the high level averages the sorted values from index 95 on
            // and the low level averages the first 5. Single spikes therefore pull less than a
            // plain max or min would.
            double highest_5pct = Maths.Mean(vector.SubVector((int)(0.95*vector.Length), vector.Length));
            double lowest_5pct = Maths.Mean(vector.SubVector(0, (int)(0.05*vector.Length)));

            if (highIndex < 0)
            {
                highIndex = ValueToIndex(highest_5pct);
                lowIndex = ValueToIndex(lowest_5pct);
            }
            else
            {
                int new_high = ValueToIndex(highest_5pct);
                int new_low = ValueToIndex(lowest_5pct);

                // The new levels are adopted even when the span is too short to report. The
                // unreported time then stays in a span that carries the new levels.
                if (highIndex != new_high || lowIndex != new_low)
                {
                    if (RaisePeriodFound())
                        periodStart = position;
                    highIndex = new_high;
                    lowIndex = new_low;
                }
            }
        }

        private void ProcessCPAPBlock(DoubleVector vector)
        {
            double mean = Maths.Mean(vector);

            if (highIndex < 0)
            {
                highIndex = ValueToIndex(mean);
                lowIndex = highIndex;
            }
            else
            {
                int new_mode = ValueToIndex(mean);

                // Unlike in BiPAP mode, the new level is adopted only when the old span was
                // reported. With Step 1, a running level of 8 and a block mean of 9.6 give 10; if
                // the span is still under MinimumDuration, the level stays 8 and the check repeats
                // on the next block.
                if (new_mode != highIndex)
                {
                    if (RaisePeriodFound())
                    {
                        periodStart = position;
                        highIndex = new_mode;
                        lowIndex = highIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when a listener exists and the span is long enough, and callers move
        /// periodStart only on true. With BlockSize 100 and a 0.04 s interval, each block lasts 4
        /// s. Against the default 60 s a span needs 16 blocks (64 s), because 15 blocks make
        /// exactly 60 s.
        /// </summary>
        private bool RaisePeriodFound()
        {
            if (PeriodFound != null)
            {
                CPAPPeriod period = new CPAPPeriod(CurrentMode(), IndexToValue(highIndex), IndexToValue(lowIndex), sessionStart.AddSeconds((double)periodStart * sampleInterval), sessionStart.AddSeconds((double)position * sampleInterval));
                if (period.Duration > minimumDuration)
                {
                    CPAPPeriodEventArgs e = new CPAPPeriodEventArgs(period);
                    PeriodFound(this, e);
                    return true;
                }
            }
            return false;
        }

        private LocatorMode CurrentMode()
        {
            if (mode == LocatorMode.Automatic)
            {
                // Process increments blockCount before this runs, and EndSession gets here only
                // after at least one block, so the divisor is never zero. For example, 3 variable
                // blocks out of 5 give 0.6 and select BiPAP, while exactly half stays CPAP.
                double ratio = (double)variableBlockCount / (double)blockCount;

                if (ratio > 0.5)
                    return LocatorMode.BiPAP;
                else
                    return LocatorMode.CPAP;
            }
            else
                return mode;
        }

        private int ValueToIndex(double val)
        {
            // Math.Round sends midpoints to the even neighbour, so with Step 1 a value of 7.5 maps
            // to 8 and 6.5 maps to 6.
            return (int)Math.Round(val / step);
        }

        private double IndexToValue(int idx)
        {
            return (double)idx * step;
        }

        /// <summary>
        /// Does nothing if no block has been seen since Initialize or the last EndSession.
        /// Otherwise it reports the open span if it is long enough and clears the level so the next
        /// block starts a new one.
        /// </summary>
        public void EndSession()
        {
            if (highIndex >= 0)
            {
                RaisePeriodFound();
                periodStart = 0;
                highIndex = Int32.MinValue;
                lowIndex = Int32.MinValue;
            }
        }
        
        #region CPAPPeriod
        public class CPAPPeriod : BraneRix.ComponentModel.Period, IComparable<CPAPPeriod>
        {
            public CPAPPeriod(LocatorMode mode, double cpapValue, DateTime from, DateTime to)
                : base(from,to)
            {
                // For a CPAP value the low level equals the high level, so BiPAPLow returns the
                // same number and comparisons break ties on it.
                this.locatorMode = mode;
                this.high = cpapValue;
                this.low = this.high;
            }
            public CPAPPeriod(LocatorMode mode, double bipapHigh, double bipopLow, DateTime from, DateTime to)
                : base(from, to)
            {
                locatorMode = mode;
                high = bipapHigh;
                this.low = bipopLow;
            }
            private LocatorMode locatorMode;
            private double high;
            private double low;

            public double CPAPValue
            {
                get { return high; }
            }

            public double BiPAPHigh
            {
                get { return high; }
            }

            public double BiPAPLow
            {
                get { return low; }
            }

            public LocatorMode Mode
            {
                get { return locatorMode; }
            }

            /// <summary>
            /// Orders by high level, then by low level, and ignores mode and times.
            /// </summary>
            public int CompareTo(CPAPPeriod other)
            {
                int value = this.high.CompareTo(other.high);
                if (value == 0)
                    return low.CompareTo(other.low);
                return value;
            }
         }
        #endregion
        
        #region CPAPPeriodEventArgs
        public class CPAPPeriodEventArgs : EventArgs
        {
            public CPAPPeriodEventArgs(CPAPPeriod period)
            {
                this.period = period;
            }

            private CPAPPeriod period;

            public CPAPPeriod Period
            {
                get { return period; }
            }
        }
        #endregion

        #region CPAPPeriods
        public class CPAPPeriods : BraneRix.ComponentModel.Periods, IComparable<CPAPPeriod>, IComparable<CPAPPeriods>
        {
            public CPAPPeriods(LocatorMode mode, double cpapValue)
            {
                this.locatorMode = mode;
                this.high = cpapValue;
                this.low = this.high;
            }

            public CPAPPeriods(LocatorMode mode, double bipapHigh, double bipopLow)
            {
                this.locatorMode = mode;
                this.high = bipapHigh;
                this.low = bipopLow;
            }

            private LocatorMode locatorMode;
            private double high;
            private double low;

            public double CPAPValue
            {
                get { return high; }
            }

            public double BiPAPHigh
            {
                get { return high; }
            }

            public double BiPAPLow
            {
                get { return low; }
            }

            public LocatorMode Mode
            {
                get { return locatorMode; }
            }

            public int CompareTo(CPAPPeriods other)
            {
                int value = this.high.CompareTo(other.high);
                if (value == 0)
                    return low.CompareTo(other.low);

                return value;
            }

            /// <summary>
            /// Compares against a single period using its BiPAPHigh and BiPAPLow, which for a CPAP
            /// period both return its one value.
            /// </summary>
            public int CompareTo(CPAPPeriod other)
            {
                int value = this.high.CompareTo(other.BiPAPHigh);
                if (value == 0)
                    return low.CompareTo(other.BiPAPLow);

                return value;
            }
        }
        #endregion

        public enum LocatorMode
        {
            CPAP,
            BiPAP,
            Automatic
        }

        #region Fields
        private DateTime sessionStart = DateTime.MinValue;
        private int position;
        private double sampleInterval = 1.0;
        private SPB.BlockLine blockLine;

        private int periodStart;
        private int highIndex = Int32.MinValue;
        private int lowIndex = Int32.MinValue;
        private int variableBlockCount;
        private int blockCount;
        #endregion
    }
}
