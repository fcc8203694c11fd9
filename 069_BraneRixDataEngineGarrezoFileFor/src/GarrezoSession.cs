using System;
using System.Collections.Generic;
using log4net;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// Represents a session wihin a Garrezo EVRALIX/PC view capture.
    /// </summary>
    public class GarrezoSession : Session, IDisposable
    {
        /// <summary>
        /// Represents the reader object.
        /// </summary>
        private GarrezoReader reader;

        /// <summary>
        /// Represents the view reader object.
        /// </summary>
        private DataBlockCollection view;

        /// <summary>
        /// Represents the channel.
        /// </summary>
        private int channel;

        /// <summary>
        /// Represents the channel of the selected lead II's.
        /// </summary>
        private int[] leads;

        /// <summary>
        /// Represents the slope.
        /// </summary>
        private double slope;

        /// <summary>
        /// Represents the intercept.
        /// </summary>
        private double intercept;

        /// <summary>
        /// Represents the digits count.
        /// </summary>
        private int digits;

        /// <summary>
        /// Represents the number of samples available in this session.
        /// </summary>
        private long numberOfSamples;

        /// <summary>
        /// Represents the divider to reduce the sampling rate.
        /// </summary>
        private int samplingRateDivider;
        
        /// <summary>
        /// Initializes a new instance of the GarrezoSession class.
        /// </summary>
        internal GarrezoSession(GarrezoReader reader, DataBlockCollection view, int channel, double scaleFactor)
            : base(view.StartTime, new TimeSpan(0), reader.Header.BlockSamples / reader.Header.Channels[channel].SamplingRateDivider, false)
        {
            this.reader = reader;
            this.view = view;
            this.channel = channel;
            samplingRateDivider = this.reader.Header.Channels[channel].SamplingRateDivider;
            // The count is divided by the divider. Example: 10000 raw samples with a divider of 4
            // give 2500 samples.
            numberOfSamples = view.FilesTotalLength / samplingRateDivider;

            // This assumes at least one block; an empty view throws here.
            digits = view.Blocks[0].NumberOfSamples / this.reader.Header.Channels[channel].SamplingRateDivider;

            var leadsSelected = new List<int>();
            for (var i = 0; i < this.reader.Header.ChannelToAcqChannel.Count; i++)
                if (this.reader.Header.ChannelToAcqChannel[i] == this.channel)
                    leadsSelected.Add(i);

            leads = leadsSelected.ToArray();
            // The slope combines the channel scale with the decimal factor; ND must have an entry
            // for each Decimal value.
            slope = (reader.Header.AcqChannels[channel].Scale * GarrezoConstants.divis[reader.Header.Channels[channel].Decimal]);

            // The low AD value is used only for extended files; otherwise the intercept is the low
            // calibration value alone.
            var lowAD = GarrezoUtilities.IsExtendedFile(reader.Header.Version) ? reader.Header.AcqChannels[channel].LowAD : 0;

            intercept = reader.Header.Channels[channel].LowCalibrationValue - (slope * lowAD);
            slope *= scaleFactor;
            // The scale factor is applied after the intercept is worked out, so it multiplies
            // both.
            intercept *= scaleFactor;
        }

        /// <summary>
        /// Gets the end time of the session.
        /// </summary>
        public override DateTime StopTime
        {
            get { return StartTime.AddSeconds((double)((double)numberOfSamples / SamplingRate)); }
        }

        /// <summary>
        /// Gets the number of samples in the database.
        /// </summary>
        public override long NumberOfSamples
        {
            get { return numberOfSamples; }
        }

        /// <summary>
        /// Reads samples from this session.
        /// </summary>
        /// <param name="index">The zero-based sample index on where to begin the reading.</param>
        /// <param name="length">The zero-based index on where to end the reading.</param>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Reads are clamped to [0, NumberOfSamples], so an index past the end gives an array
            // of zeros.
            index = Math.Max(0, Math.Min(index, NumberOfSamples));
            var indexStop = Math.Min(NumberOfSamples, index + length);
            var modifiedLength = Math.Max(0, (int)(indexStop - index));
            
            var t = (double)(digits);
            var data = new double[modifiedLength];
            // ReadViews takes raw sample positions, so both index and length are multiplied back
            // by the divider.
            var blocks = ReadViews(index * samplingRateDivider, (long)(modifiedLength * samplingRateDivider), t * samplingRateDivider);
            
            if (blocks.Count == 0)
                return new double[0];
            
            var samples = new List<double>();
            foreach (var block in blocks)
                samples.AddRange(reader.ReadData(block, leads, slope, intercept, this.channel));

            // we have to cut the offset that have been brought from the step interpolation.
            var firstIndex = (int)(index - blocks[0].Offset / samplingRateDivider);
            // When fewer samples came back than asked for, the rest of the array stays zero.
            samples.CopyTo(firstIndex, data, 0, Math.Min(modifiedLength, samples.Count - firstIndex));

            return data;
        }

        /// <summary>
        /// Query samples.
        /// </summary>
        private List<DataBlock> ReadViews(long index, long length, double t)
        {
            var blocks = new List<DataBlock>();
            // The starting block is guessed from a fixed block size, then checked against the real
            // offsets.
            var i = ViewIndex(index, t);

            if (i < 0 || i >= view.Blocks.Count)
                return blocks;

            do
            {
                var block = view.Blocks[i++];
                // Blocks are taken until one starts at or past the end of the range.
                if (block.Offset >= index + length)
                    break;
                blocks.Add(block);
            } while (i < view.Blocks.Count);

            return blocks;
        }

        /// <summary>
        /// Query view index.
        /// </summary>
        private int ViewIndex(long index, double t)
        {
            // Example: an index of 2500 with a block size of 1000 gives block 2.
            var indexOfBlock = (int)Math.Floor(index / t);

            if (indexOfBlock < 0 || indexOfBlock >= view.Blocks.Count)
                return -1;

            var block1 = view.Blocks[indexOfBlock];

            // Blocks may not be evenly sized, so the search walks backward or forward from the
            // guess.
            if (index < block1.Offset)
            {
                for (var i = indexOfBlock; i >= 0; i--)
                {
                    if (ViewContains(view.Blocks[i], index))
                        return i;
                }
            }
            else if (index >= block1.Offset + (block1.NumberOfSamples))
            {
                for (var i = indexOfBlock; i < view.Blocks.Count; i++)
                {
                    if (ViewContains(view.Blocks[i], index))
                        return i;
                }
            }
            else return indexOfBlock;

            return -1;
        }

        /// <summary>
        /// Query if a view block contains index.
        /// </summary>
        private bool ViewContains(DataBlock block, long index)
        {
            return index >= block.Offset && index < block.Offset + block.NumberOfSamples;
        }

        void IDisposable.Dispose()
        {
            // The reader is closed here, but the field is not cleared.
            if (reader != null)
                reader.Close();
        }
    }
}
