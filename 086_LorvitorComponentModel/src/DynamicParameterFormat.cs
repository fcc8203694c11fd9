/*
 * Two formats by declaration order: Default is 0 and HoursAndMinutes is 1.
 */
namespace Lorvitor.ComponentModel
{
    public enum DynamicParameterFormat
    {
        Default,
        HoursAndMinutes
    }
}
