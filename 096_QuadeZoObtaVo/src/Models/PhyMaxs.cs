/*
 * Fixes physical-maximum fields at 8 characters before the text is processed.
 */
namespace QuadeZo.ObtaVo.Models
{
    public class PhyMaxs : Descriptor
    {
        public PhyMaxs(string descriptors)
        {
            fieldLength = 8;
            _process(descriptors);
        }
    }
}
