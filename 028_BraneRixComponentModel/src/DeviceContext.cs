/*
 * Declares an empty device context type.
 */
namespace BraneRix.ComponentModel
{
    public class DeviceContext
    {
        public DeviceContext()
        {
        }
    }
}
