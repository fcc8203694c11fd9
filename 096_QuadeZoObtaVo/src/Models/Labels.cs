/*
 * Fixes label fields at 16 characters before the descriptor text is processed.
 */
namespace QuadeZo.ObtaVo.Models
{
    public class Labels : Descriptor
    {
        public Labels(string descriptors)
        {
            fieldLength = 16;
            _process(descriptors);
        }
    }
}
