namespace BraneRix.SignalProcessing.Modeling
{
    /// <summary>
    /// Container for ARMA parameter
    /// Usually returned by an estimator implementing an AR,
    /// MA or ARMA model.
    /// </summary>
    public class ARMAParameters
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="numerator">Numerator of the transfer function</param>
        /// <param name="denumerator">Denumerator of the transfer function</param>
        /// <param name="sigma">Power scaling factor</param>
        public ARMAParameters(double[] numerator, double[] denumerator, double sigma)
            : this(numerator, denumerator)
        {
            this._sigma = sigma;
        }
        /// <summary>
        /// Sigma defaults to 1.0 when no power scaling is given.
        /// </summary>
        public ARMAParameters(double[] numerator, double[] denumerator)
        {
            // The arrays are stored by reference, so later changes by the caller show through the
            // properties.
            this._numerator = numerator;
            this._denumerator = denumerator;
            this._sigma = 1.0;
        }

        private double[] _numerator;
        private double[] _denumerator;
        private double _sigma;

        /// <summary>
        /// Numerator of the model transfer function
        /// </summary>
        public double[] Numerator
        {
            get { return this._numerator; }
        }
       
        /// <summary>
        /// Denumerator of the model transfer function
        /// </summary>
        public double[] Denumerator
        {
            get { return this._denumerator; }
        }
       
        /// <summary>
        /// Power scaling factor
        /// </summary>
        public double PowerScale
        {
            get { return this._sigma; }
        }
    }
}
