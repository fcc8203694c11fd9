/*
 * Descriptor that hands its input to _process with eight-character fields.
 */
namespace QuadeZo.ObtaVo.Models
{
    public class SamplesPerDataRecords : Descriptor
    {
        public SamplesPerDataRecords(string descriptors)
        {
            fieldLength = 8;
            _process(descriptors);
        }
    }
}
