using System;

namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>
    /// Each component is pinned to 0..1 when set; out-of-range values are clamped, not rejected.
    /// </summary>
    public class HSL
    {
        private Double _h;
        private Double _s;
        private Double _l;

        /// <summary>
        /// Constructor
        /// </summary>
        public HSL()
        {
            _h = 0;
            _s = 0;
            _l = 0;
        }

        /// <summary>
        /// Gets or sets the Hue, 0 to 1
        /// </summary>
        public Double H
        {
            get { return _h; }
            set
            {
                _h = value;
                // 1.3 stores 1.0 and -0.2 stores 0.0. NaN fails both comparisons and is stored as
                // it is.
                _h = _h > 1.0 ? 1.0 : (_h < 0.0 ? 0.0 : _h);
            }
        }

        /// <summary>
        /// Gets or sets the Sat, 0 to 1
        /// </summary>
        public Double S
        {
            get { return _s; }
            set
            {
                _s = value;
                _s = _s > 1.0 ? 1.0 : (_s < 0.0 ? 0.0 : _s);
            }
        }

        /// <summary>
        /// Gets or sets the Luma, 0 to 1
        /// </summary>
        public Double L
        {
            get { return _l; }
            set 
            { 
                _l = value;
                _l = _l > 1.0 ? 1.0 : (_l < 0.0 ? 0.0 : _l);
            }
        }
    }
}
