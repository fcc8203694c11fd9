namespace Lorvitor.DataManagementFW.EventTypes
{
    /// <summary>
    /// Represents values in HSL color table.
    /// </summary>
    public class HSL
    {
        /// <summary>
        /// All three components stay within 0 to 1, and a new instance starts at 0, 0, 0.
        /// </summary>
        private double _hValue;
        private double _lValue;
        private double _sValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="HSL"/> class.
        /// </summary>
        public HSL()
        {
            _hValue = 0.0;
            _sValue = 0.0;
            _lValue = 0.0;
        }

        /// <summary>
        /// Gets or sets the hue.
        /// </summary>
        /// <value>The hue.</value>
        public double H
        {
            get => _hValue;
            set
            {
                _hValue = value;

                // Normalize
                _hValue = _hValue > 1 ? 1 : _hValue < 0 ? 0 : _hValue;
            }
        }

        /// <summary>
        /// Gets or sets the saturation.
        /// </summary>
        /// <value>The saturation.</value>
        public double S
        {
            get => _sValue;
            set
            {
                _sValue = value;

                // Normalize
                _sValue = _sValue > 1 ? 1 : _sValue < 0 ? 0 : _sValue;
            }
        }

        /// <summary>
        /// Gets or sets the luminance.
        /// </summary>
        /// <value>The luminance.</value>
        public double L
        {
            get => _lValue;
            set
            {
                _lValue = value;

                // Normalize
                _lValue = _lValue > 1 ? 1 : _lValue < 0 ? 0 : _lValue;
            }
        }
    }
}
