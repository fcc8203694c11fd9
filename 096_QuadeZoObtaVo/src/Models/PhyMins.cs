/*
 * Fixes physical-minimum fields at 8 characters before the text is processed.
 */
namespace QuadeZo.ObtaVo.Models
{
    public class PhyMins : Descriptor
    {
        public PhyMins(string descriptors)
        {
            fieldLength = 8;
            _process(descriptors);
        }
    }
}
