namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Item.
    /// </summary>
    public class IndexValue
    {
        /// <summary>
        /// The index and value pair is fixed at construction; there are no setters.
        /// </summary>
        private long index;
        private double indexValue;

        /// <summary>
        /// Initializes a new instance of the IndexValue class.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="value">Value.</param>
        public IndexValue(long index, double value)
        {
            this.index = index;
            this.indexValue = value;
        }

        /// <summary>
        /// Gets the index.
        /// </summary>
        public long Index
        {
            get
            {
                return this.index;
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public double Value
        {
            get
            {
                return this.indexValue;
            }
        }
    }
}
