using System;
using System.Collections.Generic;

namespace BraneRix.SignalProcessing.Base
{
    /// <summary>
    /// A block line builds up blocks from double values
    /// 
    /// When the accumulation is complete, the block will be available
    /// </summary>
    public class BlockLine
    {
        /// <summary>
        /// vec data
        /// </summary>
        private DoubleVector dataBlock;

        /// <summary>
        /// pointer
        /// </summary>
        private int pointer;

        /// <summary>
        /// a list of completed blocks.
        /// </summary>
        private readonly List<DoubleVector> blocks;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sampleSize">the block size</param>
        public BlockLine(int sampleSize)
        {
            // A block size of zero or less is rejected because AddData checks the fill position
            // against the block length only after each write. A zero-length block could never
            // fill, and the first write would fall outside it.
            if (sampleSize <= 0)
            {
                throw new ArgumentException(Resources.ERR_BAD_ARRAY_LENGTH);
            }
            // The block size is fixed here. Every later block is allocated with this same length.
            this.dataBlock = new DoubleVector(sampleSize);
            this.pointer = 0;
            this.blocks = new List<DoubleVector>();
        }


        /// <summary>
        /// add a vector of data
        /// </summary>
        /// <param name="data"></param>
        public void AddData(DoubleVector data)
        {
            // Values are copied one at a time, so one input vector can finish the current block,
            // fill any number of whole blocks, and leave a remainder in a new partial block. For
            // example, with block size 4, pointer at 3 and 6 input values, the first value
            // completes a block, the next four fill another, and the pointer ends at 1.
            for (var i = 0; i < data.Length; i++)
            {
                this.dataBlock[this.pointer] = data[i];
                this.pointer++;
                if (this.pointer == this.dataBlock.Length)
                {
                    // The filled vector itself is queued and a fresh one is allocated. Later input
                    // therefore never writes into a block that is already queued.
                    this.blocks.Add(this.dataBlock);
                    this.dataBlock = new DoubleVector(this.dataBlock.Length);
                    this.pointer = 0;
                }
            }
        }


        /// <summary>
        /// Gets the number of available blocks
        /// </summary>
        public int AvailableBlocks
        {
            get
            {
                return this.blocks.Count;
            }
        }

        /// <summary>
        /// add a single data item
        /// </summary>
        /// <param name="data"></param>
        public void AddData(double data)
        {
            // Wrapping the value in a one-element vector sends single samples through the same
            // fill and rollover path as vectors.
            this.AddData(new DoubleVector(1, data));
        }

        /// <summary>
        /// Gets the current block length.
        /// 
        /// This is the block size until the block is complete
        /// </summary>
        public int Length
        {
            get
            {
                // This is the number of samples in the partial block, from 0 up to BlockLength
                // minus 1. It returns to 0 each time a block completes.
                return this.pointer;
            }
        }

        /// <summary>
        /// Gets the block length.
        /// </summary>
        /// <value>The the size of the block.</value>
        public int BlockLength
        {
            get
            {
                return this.dataBlock.Length;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the collector is ready
        /// </summary>
        public bool IsBlockReady
        {
            get
            {
                return this.blocks.Count > 0;
            }
        }

        /// <summary>
        /// Get the next block
        /// </summary>
        /// <returns></returns>
        public DoubleVector GetBlock()
        {
            // An empty queue gives null rather than an exception, so callers should check
            // IsBlockReady or AvailableBlocks first.
            if (this.blocks.Count <= 0) return null;
            // Blocks come out in the order they were completed.
            var block = this.blocks[0];
            this.blocks.RemoveAt(0);
            return block;
        }

        /// <summary>
        /// Resets this line.
        /// </summary>
        public void Reset()
        {
            // Queued blocks are discarded and filling restarts at position 0. The partial block
            // keeps its vector, and its old values are overwritten by the next input.
            this.blocks.Clear(); 
            this.pointer = 0;
        }
    }

    /// <summary>
    /// A delay line of data
    /// </summary>
    public class DelayLine
    {
        /// <summary>
        /// The data within the delay line.
        /// </summary>
        private readonly DoubleVector data;

        /// <summary>
        /// current pointer
        /// </summary>
        private int pointer;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="sampleSize">the size of the delay line</param>
        /// <param name="initialValue">the initial value of the data</param>
        public DelayLine(int sampleSize, double initialValue)
        {
            // A length of zero or less is rejected because the write position is taken modulo this
            // length.
            if (sampleSize <= 0)
            {
                throw new ArgumentException(Resources.ERR_BAD_ARRAY_LENGTH);
            }
            this.pointer = 0;
            this.data = new DoubleVector(sampleSize, initialValue);
        }

        /// <summary>
        /// Constructs the delay line
        /// </summary>
        /// <param name="initialValues">The initial values of the delay line</param>
        public DelayLine(DoubleVector initialValues)
        {
            if (initialValues.Length <= 0)
            {
                throw new ArgumentException(Resources.ERR_BAD_SPECTRA_LENGTH);
            }

            // The initial values are cloned so that writes to the delay line do not change the
            // caller's vector.
            this.data = new DoubleVector((DoubleVector)initialValues.Clone());
            this.pointer = 0;
        }

        /// <summary>
        /// Add a new vector of data and shift the
        /// rest of the data
        /// </summary>
        /// <param name="data"></param>
        public DoubleVector AddData(DoubleVector data)
        {
            // Each output element is the value held in the slot being overwritten. That is the
            // input from Length samples earlier, or an initial value while the line is still
            // filling. The output always has the same length as the input.
            var old = new double[data.Length];
            for (var i = 0; i < data.Length; i++)
            {
                // The old value must be read before the write. Swapping the two steps would return
                // the new value instead of the delayed one.
                old[i] = this.data[this.pointer];
                this.data[this.pointer] = data[i];
                this.pointer++;
                // Wrapping keeps the write position in 0..Length-1, so the buffer is reused as a
                // ring.
                this.pointer %= this.data.Length;
            }

            return (DoubleVector)old;

        }

        /// <summary>
        /// add a single data to the data
        /// </summary>
        /// <param name="data"></param>
        public double AddData(double data)
        {
            // This is the single-sample form of the same read-then-write step. With a line of
            // length 3, the value added now is returned by the third call after this one.
            var old = this.data[this.pointer];
            this.data[this.pointer] = data;
            this.pointer++;
            this.pointer %= this.data.Length;

            return old;
        }

        /// <summary>
        /// Gets the data of the delay line
        /// </summary>
        public DoubleVector Data
        {
            get
            {
                // The copy is ordered oldest first. The slot at the pointer is the next to be
                // overwritten, so it holds the oldest value. For example, with length 4, pointer 1
                // and internal [a,b,c,d], the result is [b,c,d,a].
                var clone = new DoubleVector(this.data.Length);
                for (var i = this.pointer; i < this.data.Length; i++)
                {
                    clone[i - this.pointer] = this.data[i];
                }
                // This counts the slots already copied from the pointer to the end. The wrapped
                // part starting at index 0 is placed after them.
                var others = clone.Length - this.pointer;
                for (var i = 0; i < this.pointer; i++)
                {
                    clone[others + i] = this.data[i];
                }
                return clone;
            }
        }

        /// <summary>
        /// Gest the length of the internal data buffer
        /// </summary>
        public int Length
        {
            get
            {
                return this.data.Length;
            }
        }
    }

    /// <summary>
    /// A differentiator function along the double array
    /// x(i) - x(i-1)
    /// </summary>
    public class Differentiator
    {
        /// <summary>
        /// the last value of the x array
        /// </summary>
        private double last;

        /// <summary>
        /// Constructor
        /// </summary>
        public Differentiator()
        {
        }

        /// <summary>
        /// returns the processed array
        /// </summary>
        /// <param name="data">double</param>
        /// <returns>doubles</returns>
        public double[] Process(double[] data)
        {
            // The previous value is kept between calls, so splitting a stream into several arrays
            // gives the same differences as one call on the whole stream. Before the first call
            // the previous value is 0, so the first output equals the first input. For example,
            // [3,5] followed by [4] gives [3,2] and then [-1].
            var result = new double[data.Length];
            for (var i = 0; i < data.Length; i++)
            {
                var val = data[i];
                result[i] = val - this.last;
                // The previous value is updated only after the subtraction, so each difference
                // uses the value from one sample earlier.
                this.last = val;
            }
            return result;
        }
    }

    /// <summary>
    /// Drops the given number of samples from the sample collection
    /// </summary>
    public class SampleDropper
    {
        /// <summary>
        /// counter for the number of samples dropped.
        /// </summary>
        private int numberSamples;

        /// <summary>
        /// Gets the number of samples to drop.
        /// </summary>
        private readonly int samplesToDrop;

        /// <summary>
        /// Constructs the sample dropper for the number of supplied samples
        /// </summary>
        /// <param name="dropCount">number of samples to drop from the start of the collection directive</param>
        public SampleDropper(int dropCount)
        {
            // Zero is allowed. With zero, every Process call returns its input unchanged.
            if (dropCount < 0)
            {
                throw new ArgumentException(Resources.ERR_ILLEGAL_DROP_VALUE);
            }
            this.samplesToDrop = dropCount;
            this.numberSamples = 0;
        }

        /// <summary>
        /// Gets the number of samples to drop.
        /// </summary>
        public int DropCount
        {
            get
            {
                return this.samplesToDrop;
            }
        }

        /// <summary>
        /// Gets the number of samples dropped so far.
        /// 
        /// Once the number of samples to drop has been reached. This will not increment.
        /// </summary>
        public int SamplesDropped
        {
            get
            {
                return this.numberSamples;
            }
        }

        /// <summary>
        /// drops the given number of given samples and returns the newly created collection.
        /// If the droppping number is reached, the supplied collection is returned.
        /// If the collection is smaller than the droppping value, an empty collection is returned
        /// </summary>
        /// <param name="samples">existing sample array</param>
        /// <param name="sampleCount">number of samples in the array</param>
        /// <returns>sample collection</returns>
        public double[] Process(double[] samples, int sampleCount)
        {
            // Once the drop count is reached, the input array itself is returned, not a copy. This
            // holds even when sampleCount is less than the array length.
            if (this.numberSamples >= this.samplesToDrop)
            {
                return samples;
            }
            // This is the number of samples still to drop across calls. For example, with 5 to
            // drop, 3 already dropped and 10 samples in this call, 2 are dropped and 8 are
            // returned.
            var dropping = this.samplesToDrop - this.numberSamples;
            if (sampleCount < dropping)
            {
                // The whole input is consumed by dropping. The counter only moves toward
                // samplesToDrop and never passes it.
                this.numberSamples += sampleCount;
                return new double[0];
            }
            var result = new double[sampleCount - dropping];
            for (var i = dropping; i < sampleCount; i++)
            {
                result[i - dropping] = samples[i];
            }
            // After this the counter equals samplesToDrop, so later calls take the pass-through
            // path.
            this.numberSamples += dropping;
            return result;
        }

        /// <summary>
        /// drops the given number of given samples and returns the newly created collection.
        /// If the droppping number is reached, the supplied collection is returned.
        /// If the collection is smaller than the droppping value, an empty collection is returned
        /// </summary>
        /// <param name="samples">existing sample array</param>            
        /// <returns>sample collection</returns>
        public double[] Process(double[] samples)
        {
            return this.Process(samples, samples.Length);
        }

        /// <summary>
        /// drops the given number of given samples and returns the newly created collection.
        /// If the droppping number is reached, the supplied collection is returned.
        /// If the collection is smaller than the droppping value, an empty collection is returned
        /// </summary>
        /// <param name="samples">existing sample array</param>            
        /// <returns>sample collection</returns>
        public short[] Process(short[] samples)
        {
            return this.Process(samples, samples.Length);


        }

        /// <summary>
        /// drops the given number of given samples and returns the newly created collection.
        /// If the dropping number is reached, the supplied collection is returned.
        /// If the collection is smaller than the dropping value, an empty collection is returned
        /// </summary>
        /// <param name="samples">existing sample array</param>
        /// <param name="length">the new length</param>            
        /// <returns>sample collection</returns>
        public short[] Process(short[] samples, int length)
        {
            if (this.numberSamples >= this.samplesToDrop)
            {
                return samples;
            }
            // This follows the same counting as the double overload, so both overloads share one
            // drop budget.
            var dropping = this.samplesToDrop - this.numberSamples;
            short[] result;
            if (length < dropping)
            {
                this.numberSamples += length;
                return new short[0];
            }

            result = new short[length - dropping];
            // Buffer.BlockCopy works in bytes, so the offset and the count are scaled by the size
            // of a short.
            Buffer.BlockCopy(samples, dropping * sizeof(short), result, 0, result.Length * sizeof(short));
            this.numberSamples += dropping;

            return result;
        }

        /// <summary>
        /// resets this sample dropper
        /// </summary>
        public void Reset()
        {
            // Dropping starts over, as if for a new stream.
            this.numberSamples = 0;
        }
    }
}
