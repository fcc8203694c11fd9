using QuadeZo.ObtaVo.Interfaces;


namespace QuadeZo.ObtaVo.Models
{
    /// <summary>
    /// Pre-filters can be entered differently in different contexts, so this can take either a 
    /// 24 or 80 character width as a format enum input to determine how to print
    /// </summary>
    public class Prefilters : Descriptor
    {
        public Prefilters(string descriptors, HeaderFormat format)
        {
            // Trackit uses 24-character prefilter fields, and Default or any other value uses 80,
            // matching the widths ToString writes.
            switch (format)
            {
                case HeaderFormat.Trackit:
                    fieldLength = 24;
                    break;
                case HeaderFormat.Default:
                default:
                    fieldLength = 80;
                    break;
            }

            _process(descriptors);
        }
    }
}
