/*
 * Holds a color as hue, saturation and lightness, each a fraction of 1; ColorHelper fills hue as
 * degrees divided by 360.
 */
namespace BraneRix.UI.Core
{
    public class HSL
    {
        double _h; // Values are between 0.0 and 1.0
        double _s; // Values are between 0.0 and 1.0
        double _l; // Values are between 0.0 and 1.0

        public HSL()
        {
            _h = 0.0;
            _s = 0.0;
            _l = 0.0;
        }

        public double H
        {
            get
            {
                return _h;
            }
            set
            {
                _h = value;
                // Out-of-range values are clamped, not rejected: 1.3 stores 1.0 and -0.2 stores
                // 0.0. S and L behave the same way.
                _h = _h > 1.0 ? 1.0 : _h < 0.0 ? 0.0 : _h;
            }
        }
        public double S
        {
            get
            {
                return _s;
            }
            set
            {
                _s = value;
                _s = _s > 1.0 ? 1.0 : _s < 0.0 ? 0.0 : _s;
            }
        }
        public double L
        {
            get
            {
                return _l;
            }
            set
            {
                _l = value;
                _l = _l > 1.0 ? 1.0 : _l < 0.0 ? 0.0 : _l;
            }
        }
    }
}
