namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents a period with associated data
    /// </summary>
    /// <typeparam name="T">The type of the data</typeparam>
    public class DataPeriod<T> : Period
    {
    private T _data;


        /// <summary>
        /// Initializes a new instance of the <see cref="DataPeriod{T}"/> class
        /// </summary>
        /// <param name="data">The data</param>
        /// <param name="period">The period to which <paramref name="data"/> is associated</param>
        public DataPeriod(T data, Period period) : base(period)
        {                
            // The base copies the period bounds, and the data is held by reference as given.
            SetData(data);
        }



        /// <summary>
        /// Gets the data
        /// </summary>
        public T Data
        {
            get { return _data; }
        }
        private void SetData(T value)
        {
            _data = value;
        }
    }
}
