/*
 * Descriptor whose field width follows the header format: 24 characters for Trackit, 80 for
 * Standard and for any other value.
 */
using QuadeZo.ObtaVo.Models;

namespace QuadeZo.ObtaVo.Models
{
    public class TransducerTypes : Descriptor
    {
        public TransducerTypes(string descriptors, HeaderFormat format)
        {
            switch (format)
            {
                case HeaderFormat.Standard:
                    fieldLength = 80;
                    break;
                case HeaderFormat.Trackit:
                    fieldLength = 24;
                    break;
                // Out-of-range format values fall back to the Standard width of 80.
                default:
                    fieldLength = 80;
                    break;
            }

            _process(descriptors);
        }
    }
}
